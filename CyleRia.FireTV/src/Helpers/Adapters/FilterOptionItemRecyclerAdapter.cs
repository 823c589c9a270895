/*
 * Shows a compact summary of filter choices in at most three cells. Setting ItemsSource decides
 * the mode. When all options or none are selected, or the source is null, the adapter shows a
 * single "(All)" cell. Otherwise it keeps only the selected options and shows the first two
 * followed by "(and more...)". The setter also replaces the recycler view's layout manager to
 * match, which is why the adapter holds that view.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.Helpers.Adapters
{
    public class FilterOptionItemRecyclerAdapter : MvxRecyclerAdapter
    {
        private MvxRecyclerView _recyclerView;
        private readonly Context _context;
        private bool _allSelected;

        public FilterOptionItemRecyclerAdapter(IMvxAndroidBindingContext mvxAndroidBindingContext, MvxRecyclerView recyclerView, Context context)
            : base(mvxAndroidBindingContext)
        {
            _recyclerView = recyclerView;
            _context = context;
        }

        public override IEnumerable ItemsSource
        {
            get { return base.ItemsSource; }
            set
            {
                if (value == null)
                {
                    // Null marks the all state and returns without passing anything to the base
                    // source.
                    _allSelected = true;
                    return;
                }

                if (value is IEnumerable<FilterOptionItemModel> collection)
                {
                    // Everything selected and nothing selected are both summarised as "(All)", in
                    // a horizontal grid with a span of one.
                    if (collection != null && collection.All(i => i.IsSelected))
                    {
                        _allSelected = true;
                        var layoutManager = new MvvmCross.DroidX.RecyclerView.MvxGuardedGridLayoutManager(_context, 1);
                        layoutManager.Orientation = LinearLayoutManager.Horizontal;
                        _recyclerView.SetLayoutManager(layoutManager);
                    }
                    else if (collection != null && collection.All(i => !i.IsSelected))
                    {
                        _allSelected = true;
                        var layoutManager = new MvvmCross.DroidX.RecyclerView.MvxGuardedGridLayoutManager(_context, 1);
                        layoutManager.Orientation = LinearLayoutManager.Horizontal;
                        _recyclerView.SetLayoutManager(layoutManager);
                    }
                    else
                    {
                        _allSelected = false;
                        // Mixed selections use a span count of three, one per summary cell.
                        var layoutManager = new MvvmCross.DroidX.RecyclerView.MvxGuardedGridLayoutManager(_context, 3);
                        layoutManager.Orientation = LinearLayoutManager.Horizontal;
                        _recyclerView.SetLayoutManager(layoutManager);
                    }

                    // The base stores only the selected options, so base GetItem and ItemCount see
                    // the filtered list.
                    base.ItemsSource = collection.Where(i => i.IsSelected).ToList();
                }
            }
        }

        public override object GetItem(int viewPosition)
        {
            // In the all state, no item backs the single cell.
            if (_allSelected)
                return null;

            return base.GetItem(viewPosition);
        }

        public override int ItemCount
        {
            get
            {
                // Example: with 5 of 8 options selected, the filtered base count is 5, which is
                // capped here to 3.
                if (_allSelected)
                    return 1;

                var count = base.ItemCount;
                if (count >= 3)
                    return 3;
                return count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions 0 and 1 get normal data binding. Position 2 skips binding so its fixed
            // text is not overwritten.
            if (!_allSelected)
            {
                if (position < 2)
                {
                    base.OnBindViewHolder(holder, position);
                    var txt = holder.ItemView.FindViewById<TextView>(Resource.Id.FilterOptionItemTextView);
                    txt.TextAlignment = Android.Views.TextAlignment.TextStart;
                    txt.SetTextColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.mainElementsGrayColor)));
                }
                else if (position == 2)
                {
                    var txt = holder.ItemView.FindViewById<TextView>(Resource.Id.FilterOptionItemTextView);
                    // The third cell never shows its own item, only a hint that more options are
                    // selected.
                    txt.Text = "(and more...)";
                    txt.TextAlignment = Android.Views.TextAlignment.TextEnd;
                    txt.SetTextColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.mainElementsGrayColor)));
                }
            }
            else
            {
                // The all cell is never data-bound; its text and error text colour are set
                // directly.
                var txt = holder.ItemView.FindViewById<TextView>(Resource.Id.FilterOptionItemTextView);
                txt.Text = "(All)";
                txt.TextAlignment = Android.Views.TextAlignment.Gravity;
                txt.Gravity = GravityFlags.CenterVertical;
                txt.SetTextColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.errorTextColor)));
            }
        }
    }
}
