/*
 * Activity that lists yoga classes from ProgramClassesPageViewModel in a vertical grid and keeps
 * the loading and connection dialogs from ActivityBase. The grid adapter starts with the view
 * model's YogaClasses and is rebound, with a scroll back to the top, each time that property
 * changes.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Leanback.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.Helpers.Adapters;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.Views.Common;

namespace CyleRia.FireTV.Views
{
    [Activity(Label = "ProgramClassesPage")]
    [MvxActivityPresentation()]
    public class ProgramClassesPage : ActivityBase<ProgramClassesPageViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // base.OnCreate runs first because it sets up the view model, binding context and
            // dialogs used below.
            SetContentView(Resource.Layout.programClassesPage);


            VerticalGridView verticalGridView = FindViewById<VerticalGridView>(Resource.Id.verticalGridView);
            var allClassesListAdapter = new AllClassesRowRecyclerAdapter((IMvxAndroidBindingContext)BindingContext, BindingContext.DataContext as ProgramClassesPageViewModel);
            allClassesListAdapter.ItemTemplateSelector = (new MvxDefaultTemplateSelector(Resource.Layout.all_classes_card_layout));
            allClassesListAdapter.ItemsSource = ViewModel?.YogaClasses;
            verticalGridView.SetAdapter(allClassesListAdapter);

            // No-edge window alignment with zero offsets keeps the focused row aligned to the
            // grid's top while scrolling.
            verticalGridView.WindowAlignment = BaseGridView.WindowAlignmentNoEdge;
            verticalGridView.WindowAlignmentOffsetPercent = 0;
            verticalGridView.WindowAlignmentOffset = 0;
            verticalGridView.ItemAlignmentOffsetPercent = 0;
            // Item spacing is Density times 8, truncated. For example, a Density of 2 gives 16.
            verticalGridView.SetItemSpacing((int)(FireTVConstants.Density * 8));

            // Only a new YogaClasses value resets the grid to position 0 and rebinds the adapter.
            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "YogaClasses")
                {
                    verticalGridView.ScrollToPosition(0);
                    allClassesListAdapter.ItemsSource = ViewModel?.YogaClasses;
                }
            };
        }
    }
}
