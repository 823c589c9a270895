/*
 * Filter and sort criteria for class searches: list-valued choices, an optional length range in
 * minutes, media-type switches, a favorites-only switch and free-text keywords.
 */
namespace CyleRia.Core.Models.Api
{
    using System.Collections.Generic;

    public class ClassFiltersApiModel
    {
        public List<string> Styles { get; set; }
        public List<string> Teachers { get; set; }
        /// <summary>
        /// Both bounds are nullable, so either end of the length range can be left open.
        /// </summary>
        public int? MinimumLengthMins { get; set; }
        public int? MaximumLengthMins { get; set; }
        public List<string> Levels { get; set; }
        public List<string> Intensities { get; set; }
        public List<string> Focuses { get; set; }
        public bool IncludeAudio { get; set; }
        public bool IncludeAudioWithSlides { get; set; }
        public bool IncludeVideo { get; set; }
        public string SortType { get; set; }
        public bool FavoritesOnly { get; set; }
        public string KeywordSearch { get; set; }
    }
}
