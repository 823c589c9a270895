/*
 * A titled group of filter options with a selection flag. Replacing the option list or toggling
 * selection raises change notifications, but setting Title does not.
 */
using System.Collections.Generic;
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    public class FilterCategoryModel : ObservableObject
    {
        private List<FilterOptionItemModel> _filterOptions;
        private bool _isSelected;

        public string Title { get; set; }

        public List<FilterOptionItemModel> FilterOptions
        {
            get => _filterOptions;
            set => SetProperty(ref _filterOptions, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
