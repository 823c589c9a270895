/*
 * Realm-persisted record of a file, tracking its name, total and read data lengths and a
 * downloaded flag.
 */
using Realms;

namespace CyleRia.Core.Models.Database
{
    [Preserve(AllMembers = true)]
    public class FileDbModel : RealmObject
    {
        /// <summary>
        /// Primary key, so there is at most one record per Url.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string Url { get; set; }

        [Preserve]
        public string Name { get; set; }

        [Preserve]
        public long TotalDataLength { get; set; }

        [Preserve]
        public long ReadDataLength { get; set; }

        [Preserve]
        public bool Downloded { get; set; }
    }
}
