/*
 * Shows the programs screen in the menu host's content frame as a vertical grid of categories.
 * CategoryProgramsRecyclerAdapter lays out each row from item_category_programs. The adapter
 * starts with the view model's ProgramCategories and receives the collection again whenever the
 * view model reports that property changed, so the grid refreshes when the list is replaced.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Leanback.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.content_frame, false)]
    public class ProgramsFragment : Common.FragmentBase<ProgramsFragmentViewModel>
    {
        public ProgramsFragment()
        {

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragmentPrograms, null);

            VerticalGridView verticalGrid = (VerticalGridView)view.FindViewById(Resource.Id.categoryProgramList);

            // The keyline at the grid top with zero offsets keeps the focused category row aligned
            // to the top edge, as on the home screen.
            verticalGrid.WindowAlignment = BaseGridView.WindowAlignmentPreferKeyline;
            verticalGrid.WindowAlignmentOffsetPercent = 0;
            verticalGrid.WindowAlignmentOffset = 0;
            verticalGrid.ItemAlignmentOffsetPercent = 0;

            var categoriesAdapter = new Helpers.Adapters.CategoryProgramsRecyclerAdapter((IMvxAndroidBindingContext)BindingContext, Context);
            categoriesAdapter.ItemsSource = ViewModel.ProgramCategories;
            categoriesAdapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.item_category_programs);

            // ViewModel is used here without a null check, so it must be set before the view is
            // created.
            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.ProgramCategories))
                {
                    categoriesAdapter.ItemsSource = ViewModel.ProgramCategories;
                }
            };


            verticalGrid.SetAdapter(categoriesAdapter);

            return view;
        }
    }
}
