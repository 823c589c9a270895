/*
 * Groups a list of classes under one category title, id and media filter for display.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Views
{
    public class ClassCategoryModel
    {
        public List<ClassModel> Classes { get; set; }
        public string CategoryTitle { get; set; }
        public int CategoryId { get; set; }
        public MediaFilterModel MediaFilter { get; set; }
    }
}
