/*
 * Observable navigation menu entry: title, item state and selection flag notify on change, while
 * target view model type, image name, offline flag and navigation parameters are plain. Selecting
 * the item, or calling NavigateWithParameters, routes to NavigateCommand with the item itself as
 * argument, so the handler reads ViewModelType and NavigationParams from it.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MvvmHelpers;
using CyleRia.Core.Extensions;
using CyleRia.Core.Models.Enums;

namespace CyleRia.Core.Models.Views
{
    public class MenuItemModel : ObservableObject
    {
        #region Properties

        private bool _isItemSelected;

		private MenuStateEnum _menuStateEnum;

		private string _title;

		public System.Type ViewModelType { get; set; }

        public IDictionary<string, object> NavigationParams { get; set; }

		public string ImageName { get; set; }

        public string Title {
            get {
                return _title;
            }
            set {
                SetProperty(ref _title, value);
            }
        }

        public bool IsAvailableOfflie { get; set; }

		public MenuStateEnum ItemState {
			get {
				return _menuStateEnum;
			}
			set {
                SetProperty(ref _menuStateEnum, value);
			}
		}

		public bool IsItemSelected {
			get {
				return _isItemSelected;
			}
			set {
                SetProperty(ref _isItemSelected, value);
			}
		}

        /// <summary>
        /// Expression-bodied, so every read of ItemSelectedCommand builds a fresh command instance.
        /// The body does nothing when NavigateCommand is unset.
        /// </summary>
        public ICommand ItemSelectedCommand => new SingleExecutionCommand(() => {
                if (NavigateCommand != null)
                {
                    NavigateCommand.Execute(this);
                }
            });

        public ICommand NavigateCommand { get; set; }

        #endregion

        #region Public Methods

        internal void NavigateWithParameters(IDictionary<string, object> parameters)
        {
	        // Parameters are stored before executing because the navigation handler receives this
	        // item and reads NavigationParams from it; they stay stored even when no
	        // NavigateCommand is set.
	        NavigationParams = parameters;
            if (NavigateCommand != null)
            {
                NavigateCommand.Execute(this);
            }
        }

        #endregion
    }
}
