/*
 * Builds the home screen in the menu host's content frame as a vertical Leanback grid fed by
 * HomePageRecyclerAdapter, with HomeListTemplateSelector choosing each row's layout. The adapter
 * takes the view model's Items at creation. It is given the collection again whenever the view
 * model raises a change for Items, so the grid reflects a replaced collection.
 */
using Android.App;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using AndroidX.Leanback.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.Helpers.Adapters;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.content_frame, false)]

    public class HomeFragment : Common.FragmentBase<HomePageViewModel>
    {
        public HomeFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var context = this.Context;
            var view = this.BindingInflate(Resource.Layout.fragmentHomePage, null);
            VerticalGridView verticalGrid = (VerticalGridView)view.FindViewById(Resource.Id.homeMainList);

            var adapter = new HomePageRecyclerAdapter((IMvxAndroidBindingContext)BindingContext, context);
            adapter.ItemTemplateSelector = new HomeListTemplateSelector();
            adapter.ItemsSource = ViewModel?.Items;

            verticalGrid.SetAdapter(adapter);
            // Keyline alignment with 0 percent and 0 pixel offsets puts the keyline at the grid's
            // top edge, and item offset 0 percent aligns each focused row's top to it. As a
            // result, the focused row scrolls to the top.
            verticalGrid.WindowAlignment = BaseGridView.WindowAlignmentPreferKeyline;
            verticalGrid.WindowAlignmentOffsetPercent = 0;
            verticalGrid.WindowAlignmentOffset = 0;
            verticalGrid.ItemAlignmentOffsetPercent = 0;

            this.ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.Items))
                {
                    adapter.ItemsSource = ViewModel?.Items;
                }
            };
            return view;
        }
    }
}
