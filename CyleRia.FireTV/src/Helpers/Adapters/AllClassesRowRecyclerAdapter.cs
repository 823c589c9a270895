/*
 * Builds the outer rows of a class browsing screen: each row holds a horizontal Leanback grid that
 * gets its own AllClassesColumnRecyclerAdapter with the vertical class item layout. When a row's
 * view holder is created, the grid's alignment, item spacing and click command are set from the
 * view model passed to the constructor. When a row is bound, the grid's selection goes back to its
 * first item. The click command is read again whenever the view model reports that
 * SelectClassItemCommand changed.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Leanback.Widget;
using MvvmCross.DroidX.Leanback.Widgets;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CyleRia.FireTV.Contracts;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.ViewModels;

namespace CyleRia.FireTV.Helpers.Adapters
{
    public class AllClassesRowRecyclerAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Decides spacing, alignment offset and click command. It is read only in
        /// OnCreateViewHolder, and a click command is set only when it is one of the two view model
        /// types checked there.
        /// </summary>
        private IViewModelBase _viewModel;
        public AllClassesRowRecyclerAdapter(IMvxAndroidBindingContext context, IViewModelBase viewModel) : base(context)
        {
            _viewModel = viewModel;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = base.OnCreateViewHolder(parent, viewType);
            // The inner adapter takes the binding context's DataContext as its view model, not
            // _viewModel.
            var adapter = new AllClassesColumnRecyclerAdapter
                (BindingContext, BindingContext.DataContext as IViewModelBase);
            adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.item_class_vertical);
            var horizontalGridView = vh.ItemView.FindViewById<MvxHorizontalGridView>(Resource.Id.horizontalGridView);
            horizontalGridView.WindowAlignment = BaseGridView.WindowAlignNoEdge;
            horizontalGridView.WindowAlignmentOffsetPercent = 0;
            horizontalGridView.ItemAlignmentOffsetPercent = 0;
            int itemSpacing;
            // This is an exact type check, so a subclass of ProgramClassesPageViewModel takes the
            // else branch and gets 10.
            if (_viewModel.GetType() == typeof(ProgramClassesPageViewModel))
            {
                itemSpacing = 8;
            }
            else
            {
                itemSpacing = 10;
            }
            // Spacing is scaled by FireTVConstants.Density and truncated; with a density of 1.5, 8
            // becomes 12 and 10 becomes 15.
            int itemSpacingInDp = (int)(FireTVConstants.Density * itemSpacing);
            horizontalGridView.SetItemSpacing(itemSpacingInDp);
            horizontalGridView.Adapter = adapter;
            if (_viewModel is BaseClassesFragmentViewModel baseViewModel)
            {
                horizontalGridView.WindowAlignmentOffset = 0;
                horizontalGridView.ItemClick = baseViewModel.SelectClassItemCommand;
                // Each created row holder adds its own handler, so every row grid follows later
                // replacements of the command.
                baseViewModel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(baseViewModel.SelectClassItemCommand))
                    {
                        horizontalGridView.ItemClick = baseViewModel.SelectClassItemCommand;
                    }
                };
            }
            else if (_viewModel is ProgramClassesPageViewModel programClassesViewModel)
            {
                // Program view models offset the row by the horizontal margin, while the base
                // classes view model above uses an offset of 0.
                horizontalGridView.WindowAlignmentOffset = FireTVConstants.HorizontalMargin;
                horizontalGridView.ItemClick = programClassesViewModel.SelectClassItemCommand;
                programClassesViewModel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(programClassesViewModel.SelectClassItemCommand))
                    {
                        horizontalGridView.ItemClick = programClassesViewModel.SelectClassItemCommand;
                    }
                };
            }
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var horizontalGridView = holder.ItemView.FindViewById<MvxHorizontalGridView>(Resource.Id.horizontalGridView);
            // Resets the grid's selection to its first item each time the row is bound, including
            // when a recycled holder receives new data.
            horizontalGridView.SelectedPosition = 0;
        }
    }
}
