/*
 * Every filter option the user can pick from: focuses are grouped into named categories while
 * styles, teachers, levels and intensities are flat lists, alongside the available sort options.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class FilterSetApiModel
    {
        public List<FilterItemApiModel> Styles { get; set; }
        public List<FilterItemApiModel> Teachers { get; set; }
        public List<FilterItemApiModel> Levels { get; set; }
        public List<FilterItemApiModel> Intensities { get; set; }
        public List<FilterCategoryApiModel> Focuses { get; set; }
        public List<SortOptionApiModel> SortOptions { get; set; }

        /// <summary>
        /// Debug summary of list counts only; a null list leaves its count blank after the label.
        /// </summary>
        public override string ToString()
        {
            return $"Styles: {Styles?.Count}, " +
                $"Teachers: {Teachers?.Count}, Levels: {Levels?.Count}, " +
                $"Intensities: {Intensities?.Count}, Focuses: {Focuses?.Count}, " +
                $"SortOptions: {SortOptions?.Count}";
        }
    }
}
