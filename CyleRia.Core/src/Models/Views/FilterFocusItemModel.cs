/*
 * A filter option that also records a parent id and an expansion state.
 */
namespace CyleRia.Core.Models.Views
{
    public class FilterFocusItemModel : FilterOptionItemModel
    {
        public string ParentId { get; set; }

        public bool IsExpanded { get; set; }
    }
}
