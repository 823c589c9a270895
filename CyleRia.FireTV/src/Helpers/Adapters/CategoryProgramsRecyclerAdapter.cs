/*
 * Binds category rows, each holding a horizontal Leanback grid of program cards. Each new row
 * holder gets its own ProgramsRecyclerAdapter with the TvShowCardPartialView template, sharing
 * this adapter's binding context. On every bind, the grid's selection returns to its first card.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.Leanback.Widgets;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CyleRia.FireTV.Helpers.Adapters
{
    public class CategoryProgramsRecyclerAdapter : MvxRecyclerAdapter
    {
        private readonly Context _context;

        public CategoryProgramsRecyclerAdapter(IMvxAndroidBindingContext bindingContext, Context context)
            : base(bindingContext)
        {

            _context = context;
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = base.OnCreateViewHolder(parent, viewType);
            var horizontalGridView = holder.ItemView.FindViewById<MvxHorizontalGridView>(Resource.Id.ProgramsHorizontalGridView);

            // This is done at creation rather than at bind time, so each holder keeps one inner
            // adapter across reuse.
            var adapter = new ProgramsRecyclerAdapter(BindingContext);
            adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.TvShowCardPartialView);

            horizontalGridView.Adapter = adapter;

            horizontalGridView.SetItemSpacing(5);

            // No-edge alignment with a zero percent offset plus the fixed horizontal margin keeps
            // the focused card at that margin from the left edge instead of centring it.
            horizontalGridView.WindowAlignment = AndroidX.Leanback.Widget.BaseGridView.WindowAlignNoEdge;
            horizontalGridView.WindowAlignmentOffsetPercent = 0f;
            horizontalGridView.WindowAlignmentOffset = FireTVConstants.HorizontalMargin;
            horizontalGridView.ItemAlignmentOffsetPercent = 0f;

            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var horizontalGridView = holder.ItemView.FindViewById<MvxHorizontalGridView>(Resource.Id.ProgramsHorizontalGridView);

            // A recycled row starts at its first program rather than at the position left by the
            // previous category.
            horizontalGridView.SelectedPosition = 0;
        }
    }
}
