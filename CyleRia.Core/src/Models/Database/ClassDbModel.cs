/*
 * Holds one class record as a Realm object, keyed by an integer Id, with display text, rating,
 * media links and favorite and download flags.
 */
using System.Collections.Generic;
using Realms;

namespace CyleRia.Core.Models.Database
{
    public class ClassDbModel : RealmObject
    {
        /// <summary>
        /// Id is the Realm primary key, so each stored record needs a distinct value.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public string Name { get; set; }
        public string ImageUrlThumb { get; set; }
        public string ImageUrl { get; set; }
        public string Authour { get; set; }
        public double RatedStars { get; set; }
        public string Description { get; set; }
        public bool IsFavorite { get; set; }
        public string Level { get; set; }
        public string Intensity { get; set; }
        public string MainCategory { get; set; }
        public int MediaType { get; set; }
        public bool IsEnabled { get; set; }
        public string StreamUrl { get; set; }
        public string DownloadUrl { get; set; }
        public string PreviewStreamURL { get; set; }
        public string Props { get; set; }
        public string ShareUrl { get; set; }
        public string SupportingMediaUrl { get; set; }
        public string Duration { get; set; }
        public int DownloadState { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Realm skips this list, so categories are not saved with the record and exist only on the
        /// in-memory object.
        /// </summary>
        [Ignored]
        public List<ClassCategoryDbModel> ClassCatetories { get; set;}
    }
}
