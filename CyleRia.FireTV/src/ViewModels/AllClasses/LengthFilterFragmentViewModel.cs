/*
 * Lets the user pick a minimum and a maximum class length from fixed minute steps, writing the
 * choices into Filter.MinLength and Filter.MaxLength, where -1 means no limit. Two separate lists
 * of identical steps back the two pickers, so each keeps its own selection. Initialize marks the
 * items that match the filter's current limits. The select commands keep at most one item selected
 * per list and refuse a choice that would cross the other limit. ClearFilterCommand resets both
 * limits and both lists.
 */
using Acr.UserDialogs;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using CyleRia.Core.Helpers;
using CyleRia.FireTV.Models;

namespace CyleRia.FireTV.ViewModels.AllClasses
{
    public class LengthFilterFragmentViewModel : BaseFilterFragmentViewModel
    {

        private MvxObservableCollection<LengthBound> _upperBoundItems;
        private MvxObservableCollection<LengthBound> _lowerBoundItems;

        public LengthFilterFragmentViewModel(IMvxNavigationService mvxNavigationService) : base(mvxNavigationService)
        {
            // Each list gets its own LengthBound instances, so IsSelected on an upper item never
            // affects the lower list. Bound is in minutes; for example, "1 hour" is 60.
            UpperBoundItems = new MvxObservableCollection<LengthBound>
            {
                new LengthBound { Text = "5 mins", Bound = 5 },
                new LengthBound { Text = "10 mins", Bound = 10 },
                new LengthBound { Text = "15 mins", Bound = 15 },
                new LengthBound { Text = "20 mins", Bound = 20 },
                new LengthBound { Text = "30 mins", Bound = 30 },
                new LengthBound { Text = "45 mins", Bound = 45 },
                new LengthBound { Text = "1 hour", Bound = 60 },
                new LengthBound { Text = "2 hours", Bound = 120 }
            };
            LowerBoundItems = new MvxObservableCollection<LengthBound>
            {
                new LengthBound { Text = "5 mins", Bound = 5 },
                new LengthBound { Text = "10 mins", Bound = 10 },
                new LengthBound { Text = "15 mins", Bound = 15 },
                new LengthBound { Text = "20 mins", Bound = 20 },
                new LengthBound { Text = "30 mins", Bound = 30 },
                new LengthBound { Text = "45 mins", Bound = 45 },
                new LengthBound { Text = "1 hour", Bound = 60 },
                new LengthBound { Text = "2 hours", Bound = 120 }
            };
        }

        public IMvxCommand<LengthBound> SelectUpperBoundCommand
        {
            get
            {
                return new MvxCommand<LengthBound>((bound) =>
                {
                    // An unselected step becomes the new maximum. Tapping the step that is already
                    // selected removes the limit by setting it to -1.
                    if (!bound.IsSelected)
                    {
                        // A maximum below the current minimum is refused. With MinLength 15,
                        // tapping 10 shows the toast and changes nothing. Tapping 15 or more is
                        // accepted, since equal bounds pass.
                        if (Filter.MinLength != -1 && Filter.MinLength > bound.Bound)
                        {
                            UserDialogs.Instance.Toast("Maximum length can't be lower than minimum", TimeSpan.FromSeconds(1));
                            return;
                        }
                        Filter.MaxLength = bound.Bound;
                        // Only the upper list is cleared before marking, so exactly one maximum
                        // stays selected.
                        foreach (LengthBound l in UpperBoundItems)
                            l.IsSelected = false;
                        bound.IsSelected = true;
                    }
                    else
                    {
                        Filter.MaxLength = -1;
                        bound.IsSelected = false;
                    }
                });
            }
        }
        public IMvxCommand<LengthBound> SelectLowerBoundCommand
        {
            get
            {
                return new MvxCommand<LengthBound>((bound) =>
                {
                    if (!bound.IsSelected)
                    {
                        // This mirrors the upper check. With MaxLength 30, choosing 45 is refused,
                        // while choosing 30 is allowed.
                        if (Filter.MaxLength != -1 && Filter.MaxLength < bound.Bound)
                        {
                            UserDialogs.Instance.Toast("Minimum length can't be greater than maximum", TimeSpan.FromSeconds(1));
                            return;
                        }

                        Filter.MinLength = bound.Bound;
                        foreach (LengthBound l in LowerBoundItems)
                            l.IsSelected = false;
                        bound.IsSelected = true;
                    }
                    else
                    {
                        Filter.MinLength = -1;
                        bound.IsSelected = false;
                    }
                });
            }
        }

        public MvxObservableCollection<LengthBound> UpperBoundItems
        {
            get => _upperBoundItems;
            set => SetProperty(ref _upperBoundItems, value);
        }

        public MvxObservableCollection<LengthBound> LowerBoundItems
        {
            get => _lowerBoundItems;
            set => SetProperty(ref _lowerBoundItems, value);
        }

        public override async Task Initialize()
        {
            try
            {
                // Restores selection from the filter's current limits. A limit of -1, or a value
                // that is not one of the steps, such as 25, leaves that list with nothing
                // selected. If an exception is thrown here, it is logged and base.Initialize is
                // then not reached.
                LengthBound lower = LowerBoundItems?.FirstOrDefault(item => item.Bound == Filter.MinLength);
                if (lower != null)
                    lower.IsSelected = true;
                LengthBound upper = UpperBoundItems?.FirstOrDefault(item => item.Bound == Filter.MaxLength);
                if (upper != null)
                    upper.IsSelected = true;
                await base.Initialize();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
        }

        public override IMvxCommand ClearFilterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (Filter == null || UpperBoundItems == null || LowerBoundItems == null) return;
                    // Both limits are reset before the items are deselected. If Filter or either
                    // list is null, the command does nothing at all.
                    Filter.MinLength = Filter.MaxLength = -1;
                    foreach (LengthBound l in UpperBoundItems)
                        l.IsSelected = false;
                    foreach (LengthBound l in LowerBoundItems)
                        l.IsSelected = false;
                });
            }
        }
    }
}
