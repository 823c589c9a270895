/*
 * Maps home list items to row layouts, giving time filters, goal filters and collections of item
 * groups each their own layout.
 */
using MvvmCross;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmHelpers;
using CyleRia.Core.Extensions;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Models;
using Resource = CyleRia.FireTV.Resource;

namespace CyleRia.FireTV.Helpers
{
    public class HomeListTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        /// <summary>
        /// View types come from GetItemViewType; 3, the unmatched -1 and any other value all fall
        /// back to the category layout.
        /// </summary>
        public int GetItemLayoutId(int fromViewType)
        {
            if (fromViewType == 1)
                return Resource.Layout.itemhometimefilter;
            else if (fromViewType == 2)
                return Resource.Layout.itemhomegoalfilter;
            else
                return Resource.Layout.itemhomecategory;
        }

        /// <summary>
        /// ItemTemplateId is not consulted. The type checks run in order, so an item that matches
        /// none returns -1.
        /// </summary>
        public int GetItemViewType(object forItemObject)
        {
            if (forItemObject is TimeFilter timeFilter)
                return 1;
            else if (forItemObject is GoalItemsFilter goalFilter)
                return 2;
            else if (forItemObject is ObservableRangeCollection<BaseItemsGroup>)
                return 3;
            else return -1;
        }
    }
}
