/*
 * Realm-persisted record of a class category, keyed by a string UniqueId, that pairs a numeric
 * ClassId and a display name with a flag marking the main category.
 */
using Realms;

namespace CyleRia.Core.Models.Database
{
    [Realms.Preserve(AllMembers = true)]
    public class ClassCategoryDbModel : RealmObject
    {
        #region Properties

        [PrimaryKey, Preserve]
        public string UniqueId { get; set; }

        [Preserve]
        public int ClassId { get; set; }

        [Preserve]
        public string Name { get; set; }

        [Preserve]
        public bool IsMainCategory { get; set; }
        #endregion
    }
}
