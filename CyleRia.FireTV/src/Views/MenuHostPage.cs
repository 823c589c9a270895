/*
 * Host activity for the menu page: it lays out the tab grid and the content frame where fragments
 * presented for MenuHostPageViewModel are placed. It also sets the layout and spacing of the tab
 * grid's items.
 */
using Android.App;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Views;
using CyleRia.FireTV.ViewModels;
using Android.OS;
using CyleRia.FireTV.Helpers.Adapters;
using Android.Runtime;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Debug = System.Diagnostics.Debug;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.DroidX.Leanback.Widgets;
using CyleRia.FireTV.Helpers;
using AndroidX.Leanback.Widget;

namespace CyleRia.FireTV.Views
{
    [Activity(Label = "MenuHostPage")]
    [MvxActivityPresentation]
    public class MenuHostPage : Common.ActivityBase<MenuHostPageViewModel>
    {
        public MenuHostPage()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.menuHostPage);

            MvxHorizontalGridView gridViewTabs = FindViewById<MvxHorizontalGridView>(Resource.Id.menuGrid);
            gridViewTabs.Adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.menupage_itemtab);
            // Spacing is 30 density-independent pixels converted to pixels, for example 60 at a
            // density of 2.0; the cast drops any fraction.
            gridViewTabs.SetItemSpacing((int)(FireTVConstants.Density * 30));
        }
    }
}
