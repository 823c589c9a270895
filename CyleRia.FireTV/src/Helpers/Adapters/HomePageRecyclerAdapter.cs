/*
 * Creates the home page's vertical list of rows, where each view type is compared with layout
 * resource ids and each row holds one horizontal grid. Banner and temporary banner rows keep the
 * adapter already on their grid and only set its item layout. The popular row gets a new
 * HomeClassesRecyclerAdapter with PopularItemTemplateSelector. Each grid found this way is then
 * aligned to the same left offset.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using AndroidX.Leanback.Widget;
using MvvmCross.DroidX.Leanback.Widgets;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CyleRia.FireTV.ViewModels;

namespace CyleRia.FireTV.Helpers.Adapters
{
    public class HomePageRecyclerAdapter : MvxRecyclerAdapter
    {
        private readonly Context _context;
        public HomePageRecyclerAdapter(IMvxAndroidBindingContext bindingContext, Context context) :
        base(bindingContext)
        {
            _context = context;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = base.OnCreateViewHolder(parent, viewType);
            MvxHorizontalGridView horizontalGridView = null;
            // Any other view type leaves horizontalGridView null, so its holder is returned with
            // no grid setup.
            if (viewType == Resource.Layout.grid_item_banner)
            {
                horizontalGridView = vh.ItemView.FindViewById<MvxHorizontalGridView>(Resource.Id.bannersGridView);
                horizontalGridView.Adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.item_banner_image);
            }
            else if (viewType == Resource.Layout.grid_item_temporary_banner)
            {
                horizontalGridView = vh.ItemView.FindViewById<MvxHorizontalGridView>(Resource.Id.temporaryBannersGridView);
                horizontalGridView.Adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.item_banner_image_temporary);
            }
            else if (viewType == Resource.Layout.grid_item_popular)
            {
                horizontalGridView = vh.ItemView.FindViewById<MvxHorizontalGridView>(Resource.Id.popularClassesGridView);
                var popularClassesAdapter = new HomeClassesRecyclerAdapter(BindingContext);
                popularClassesAdapter.ItemTemplateSelector = new PopularItemTemplateSelector();
                horizontalGridView.Adapter = popularClassesAdapter;
                // A spacing of 5 is passed unscaled, unlike the density-scaled spacing used for
                // class rows.
                horizontalGridView.SetItemSpacing(5);
            }
            if (horizontalGridView != null)
            {
                // Aligns the focused item's left edge at WindowAlignmentOffset from the grid's
                // left, with no special handling at the row's ends, so the selected item stays at
                // the horizontal margin as focus moves.
                horizontalGridView.WindowAlignment = BaseGridView.WindowAlignNoEdge;
                horizontalGridView.WindowAlignmentOffsetPercent = 0;
                horizontalGridView.WindowAlignmentOffset = FireTVConstants.HorizontalMargin;
                horizontalGridView.ItemAlignmentOffsetPercent = 0;
            }
            return vh;
        }
    }
}
