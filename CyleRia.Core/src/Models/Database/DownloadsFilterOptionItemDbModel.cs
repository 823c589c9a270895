/*
 * Persists one download filter option as a Realm object, keyed by a string Id, along with whether
 * it is selected.
 */
using Realms;

namespace CyleRia.Core.Models.Database
{
    public class DownloadsFilterOptionItemDbModel : RealmObject
	{
        [PrimaryKey]
        public string Id { get; set; }
        public int Type { get; set; }
        public string Category { get; set; }
        public string FilterItemName { get; set; }
        public string Description { get; set; }
        public bool IsSelected { get; set; }
    }
}
