/*
 * Holds the fields of a contact message form: name, email, subject, message text and a debug-info
 * opt-in. Each setter goes through SetProperty, so bound views update whenever a value changes.
 */
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    public class ContactMessageModel : ObservableObject
    {
        private string _name;
        private string _email;
        private string _subject;
        private string _message;
        /// <summary>
        /// Only records the user's choice; nothing in this model attaches debug information.
        /// </summary>
        private bool _isIncludeDebugInfo;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string Subject
        {
            get => _subject;
            set => SetProperty(ref _subject, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public bool IsIncludeDebugInfo
        {
            get => _isIncludeDebugInfo;
            set => SetProperty(ref _isIncludeDebugInfo, value);
        }
    }
}
