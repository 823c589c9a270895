/*
 * Observable user details: username, email, display, first and last names and password all raise
 * change notifications when changed. Clone creates an independent copy that can be edited without
 * changing the source instance.
 */
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    public class UserModel : ObservableObject
    {
        #region Members

        private string _username;

		private string _displayName;

		private string _firstName;

        private string _lastName;

        private string _password;

        private string _email;

        #endregion

        #region Properties

        public string Username {
            get {
                return _username;
            }
            set {
                SetProperty(ref _username, value);
            }
        }

        public string Email {
            get {
                return _email;
            }
			set {
				SetProperty(ref _email, value);
			}
        }

		public string DisplayName {
			get {
				return _displayName;
			}
			set {
				SetProperty(ref _displayName, value);
			}
		}

        public string FirstName {
            get {
                return _firstName;
            }
            set {
                SetProperty(ref _firstName, value);
            }
        }

		public string LastName {
			get {
				return _lastName;
			}
			set {
				SetProperty(ref _lastName, value);
			}
		}

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                SetProperty(ref _password, value);
            }
        }

		#endregion

		#region Public Methods

		public UserModel Clone()
        {
            // MemberwiseClone copies each backing field; all are immutable strings, so setting a
            // property on the clone never alters the original.
            return MemberwiseClone() as UserModel;
        }

		#endregion
	}
}
