/*
 * Realm-persisted filter settings for one target type: length bounds, three nullable media flags
 * and a keyword search string.
 */
using Realms;

namespace CyleRia.Core.Models.Database
{
    [Preserve(AllMembers = true)]
    public class FilterParametersDbModel : RealmObject
    {
        /// <summary>
        /// Integer primary key, so at most one parameter set is stored per target type.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public int FilterTargetType { get; set; }

        [Preserve]
        public int MinimumLength { get; set; }

        [Preserve]
        public int MaximumLength { get; set; }

        [Preserve]
        public bool? IncludedAudio { get; set; }

        [Preserve]
        public bool? IncludeAudioWithSlides { get; set; }

        [Preserve]
        public bool? IncludeVideo { get; set; }

        [Preserve]
        public string KeywordSearch { get; set; }
    }
}
