/*
 * Tab descriptor with title and index; only IsSelected raises a change notification, so a bound
 * tab strip updates when selection moves.
 */
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    public class TabItem : ObservableObject
    {
        #region Members

        private bool _isSelected;

        #endregion

        #region Properties

        public string Title { get; set; }

        public int TabIndex { get; set; }

        public bool IsSelected {
            get {
                return _isSelected;
            }
            set {
                SetProperty(ref _isSelected, value);
            }
        }

        #endregion
    }
}
