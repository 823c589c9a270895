/*
 * Observable filter group holding its type, label and list of selectable options. Replacing the
 * options list or changing the show-options flag raises change notifications, while Type and
 * FilterText are plain properties. TriggerPropertyChanged lets callers raise a notification for
 * any property name.
 */
using MvvmHelpers;
using CyleRia.Core.Models.Enums;
using System.Collections.Generic;

namespace CyleRia.Core.Models.Views
{
    public class FilterItemModel : ObservableObject
    {
        #region Members

        private List<FilterOptionItemModel> _filterOptions;

        private bool _shouldDisplayOptions;

        #endregion

        #region Properties

        public FilterType Type { get; set; }

        public string FilterText { get; set; }

        public List<FilterOptionItemModel> FilterOptions {
            get {
                return _filterOptions;
            }
            set {
                // SetProperty compares list references, so only assigning a different list
                // notifies; toggling IsSelected on items inside the current list does not raise
                // FilterOptions.
                SetProperty(ref _filterOptions, value);
            }
        }

        public bool ShouldDisplayOptions {
            get {
                return _shouldDisplayOptions;
            }
            set {
                SetProperty(ref _shouldDisplayOptions, value);
            }
        }

        #endregion

        #region Public Methods

        public void TriggerPropertyChanged(string name)
        {
            OnPropertyChanged(name);
        }

        #endregion
    }
}
