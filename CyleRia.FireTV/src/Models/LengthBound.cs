/*
 * Selectable option pairing display text with an integer bound; only IsSelected raises change
 * notifications, so bound views update when the selection toggles.
 */
using MvvmHelpers;

namespace CyleRia.FireTV.Models
{
    public class LengthBound: ObservableObject
    {
        private bool _isSelected;

        public string Text { get; set; }

        public int Bound { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
