/*
 * Activity for program details that sets up two lists after inflating its layout. Equipment goes
 * in a three-column vertical grid, and programs use OnlyFullyVisibleItemsLayoutManager.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.Views.Common;
using CyleRia.FireTV.Helpers;

namespace CyleRia.FireTV.Views
{
    [Activity(Label = "ProgramDetailsPage")]
    [MvxActivityPresentation()]
    public class ProgramDetailsPage : ActivityBase<ProgramDetailsPageViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // SetContentView must come before the FindViewById calls below, which find nothing
            // without the inflated layout.
            SetContentView(Resource.Layout.programDetailsPage);

            var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.equipmentsList);
            // Span count 3, so seven equipment items take three rows holding 3, 3 and 1.
            MvxGuardedGridLayoutManager layoutManagerEquipments = new MvxGuardedGridLayoutManager(this, 3)
            {
                Orientation = LinearLayoutManager.Vertical
            };
            recyclerView.SetLayoutManager(layoutManagerEquipments);

            var recyclerViewProgram = FindViewById<MvxRecyclerView>(Resource.Id.programsList);
            OnlyFullyVisibleItemsLayoutManager layoutManagerProgram = new OnlyFullyVisibleItemsLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Vertical
            };
            recyclerViewProgram.SetLayoutManager(layoutManagerProgram);
        }
    }
}
