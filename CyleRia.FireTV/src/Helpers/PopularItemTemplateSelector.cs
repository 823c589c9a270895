/*
 * Chooses row layouts for the popular list, showing classes and programs with different item
 * layouts.
 */
using MvvmCross;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using CyleRia.Core.Models.Views;
using Resource = CyleRia.FireTV.Resource;

namespace CyleRia.FireTV.Helpers
{
    public class PopularItemTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        /// <summary>
        /// Only view type 2 gets the program layout; type 1, the -1 returned for unknown items and
        /// any other value use the class layout.
        /// </summary>
        public int GetItemLayoutId(int fromViewType)
        {
            if (fromViewType == 1)
                return Resource.Layout.itempopularclass;
            else if (fromViewType == 2)
                return Resource.Layout.itempopularprogram;
            else
                return Resource.Layout.itempopularclass;
        }

        /// <summary>
        /// ItemTemplateId plays no part in the choice.
        /// </summary>
        public int GetItemViewType(object forItemObject)
        {
            if (forItemObject is ClassModel)
                return 1;
            else if( forItemObject is ProgramModel)
                return 2;
            else return -1;
        }
    }
}
