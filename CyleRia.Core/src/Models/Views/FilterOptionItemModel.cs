/*
 * Observable choice within a filter list. Title, IsSelected and ImageUrl raise change
 * notifications when they change, while Id is a plain property. Clone gives a separate instance
 * whose selection can change without touching the source item.
 */
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    public class FilterOptionItemModel : ObservableObject
    {
        #region Properties

        public string Id { get; set; }

        private string _title;

        public string Title {
            get {
                return _title;
            }
            set {
                SetProperty(ref _title, value);
            }
        }

        private bool _isSelected;

        public bool IsSelected {
            get {
                return _isSelected;
            }
            set {
                SetProperty(ref _isSelected, value);
            }
        }

   		private string _imageUrl;

        public string ImageUrl {
            get {
                return _imageUrl;
            }
			set {
				SetProperty(ref _imageUrl, value);
			}
        }

        #endregion

        #region Public Methods

        public FilterOptionItemModel Clone()
        {
            // Shallow copy: the clone gets its own backing fields, so setting IsSelected on it
            // leaves the original untouched; string values are shared but immutable.
            return MemberwiseClone() as FilterOptionItemModel;
        }

        #endregion
    }
}
