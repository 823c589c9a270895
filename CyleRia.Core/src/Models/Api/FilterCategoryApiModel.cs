/*
 * Named group of filter items; FilterSetApiModel uses these to group its focus options.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class FilterCategoryApiModel
    {
        public string CategoryName { get; set; }
        public List<FilterItemApiModel> FilterItems { get; set; }
    }
}
