/*
 * Holds a list of content models together with a title, an item type and an optional media filter,
 * so that a whole group of items can be handled as one observable collection.
 */
using MvvmHelpers;
using MvvmHelpers.Interfaces;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Extensions
{
    // Normal Item Group that includes full item which are in Item List
    public class BaseItemsGroup : ObservableRangeCollection<BaseContentModel>
    {
        /// <summary>
        /// The items come from the given collection through the base constructor. The media filter
        /// is optional and stays null when omitted.
        /// </summary>
        public BaseItemsGroup(ObservableRangeCollection<BaseContentModel> collection, string title, BaseItemType type,
            MediaFilterModel mediaFilterCategory = null) : base(collection)
        {
            Title = title;
            Type = type;
            MediaFilterCategory = mediaFilterCategory;
        }
        public string Title { get; set; }
        public BaseItemType Type { get; set; }
        public MediaFilterModel MediaFilterCategory { get; set; }

        /// <summary>
        /// The constructor never sets this command, so it stays null until a caller assigns it.
        /// </summary>
        public IAsyncCommand<BaseContentModel> NavigateCommand { get; set; }
    }

}
