/*
 * Realm-persisted sort option keyed by its SortType string, with a name and flags for the
 * all-classes and favorites lists.
 */
using Realms;

namespace CyleRia.Core.Models.Database
{
    [Preserve(AllMembers = true)]
    public class SortOptionDbModel : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public string SortType { get; set; }

        [Preserve]
        public string SortName { get; set; }

        [Preserve]
        public bool IsActiveForAllClasses { get; set; }

        [Preserve]
        public bool IsActiveForFavorites { get; set; }
    }
}
