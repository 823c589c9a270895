/*
 * Describes one content section as a heading, a button label with its command, a collection of
 * items and an item-selection command. All properties are plain, so reassigning one raises no
 * notification.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmHelpers;
using CyleRia.Core.Models.Database;

namespace CyleRia.Core.Models.Views
{
    public class HomeContentSectionModel : ObservableObject
    {
        #region Properties

        public string SectionName { get; set; }

        public string ButtonText { get; set; }

        public ICommand ButtonClickCommand { get; set; }

        public ObservableCollection<BaseContentModel> Items { get; set; }

		public ICommand ItemSelectedCommand { get; set; }

		#endregion
	}
}
