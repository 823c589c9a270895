/*
 * Base for filter screens that receive two filters through the navigation parameter dictionary:
 * the one being edited and the one it started from. Prepare stores both and the view binds to
 * Filter. When the screen goes away, ViewDisappearing asks CompareFilters whether anything
 * differs. If it does, UpdateOriginal copies the edited length bounds and option selections onto
 * the original objects in place, and the static FilterChanged event announces the pair. Subclasses
 * supply ClearFilterCommand, and BackButtonCommand closes the screen through the navigation
 * service.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Helpers;


namespace CyleRia.FireTV.ViewModels.AllClasses
{
    public abstract class BaseFilterFragmentViewModel : MvxViewModel<Dictionary<string, object>>
    {
        /// <summary>
        /// This is the filter the screen was opened from. FilterModel is a reference type, so
        /// writes made by UpdateOriginal are seen by anything else holding this same instance.
        /// </summary>
        protected FilterModel _originalFilter;

        protected FilterModel _filter;
        public FilterModel Filter
        {
            get => _filter;

            set => SetProperty(ref _filter, value);
        }

        protected readonly IMvxNavigationService _navigationService;

        public abstract IMvxCommand ClearFilterCommand { get; }

        public BaseFilterFragmentViewModel(IMvxNavigationService mvxNavigationService)
        {
            _navigationService = mvxNavigationService;
        }

        /// <summary>
        /// The event is static, so one subscription hears changes from every instance of every
        /// subclass. The sender is the view model, and the tuple carries the original filter first
        /// and the current filter second.
        /// </summary>
        public static event EventHandler<(FilterModel OriginalFilter, FilterModel CurrentFilter)> FilterChanged;

        /// <summary>
        /// Either key may be missing, which leaves that field unchanged. An entry of another type
        /// becomes null through the as cast, and ViewDisappearing then skips reconciliation.
        /// </summary>
        public override void Prepare(Dictionary<string, object> parameter)
        {
            if (parameter.ContainsKey(FireTVConstants.CurrentFilter))
            {
                Filter = parameter[FireTVConstants.CurrentFilter] as FilterModel;
            }

            if (parameter.ContainsKey(FireTVConstants.OriginalFilter))
            {
                _originalFilter = parameter[FireTVConstants.OriginalFilter] as FilterModel;
            }

            base.Prepare();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        public override void ViewDisappearing()
        {
            // Both filters must be present and must differ. UpdateOriginal runs before the event,
            // so handlers receive an original that already matches the current selections.
            if (_originalFilter != null && Filter != null && CompareFilters(_originalFilter, Filter))
            {
                UpdateOriginal();
                FilterChanged?.Invoke(this, (_originalFilter, Filter));
            }

            base.ViewDisappearing();
        }

        /// <summary>
        /// The expression body builds a new command on every read of this property.
        /// </summary>
        public virtual IMvxAsyncCommand BackButtonCommand => new MvxAsyncCommand(async () =>
                                                                                 {
                                                                                     await _navigationService.Close(this);
                                                                                 }
                                                                                );

        /// <summary>
        /// Returns true when the filters differ, not when they are equal. It stops at the first
        /// difference found. If either filter is null, the result is false, meaning no difference.
        /// </summary>
        protected bool CompareFilters(FilterModel originalFilter, FilterModel currentFilter)
        {
            if (originalFilter == null || currentFilter == null)
            {
                return false;
            }

            if (originalFilter.IncludeAudio != currentFilter.IncludeAudio)
            {
                return true;
            }

            if (originalFilter.IncludeVideo != currentFilter.IncludeVideo)
            {
                return true;
            }

            if (originalFilter.IncludeAudioWithSlides != currentFilter.IncludeAudioWithSlides)
            {
                return true;
            }

            if (originalFilter.MinLength != currentFilter.MinLength)
            {
                return true;
            }

            if (originalFilter.MaxLength != currentFilter.MaxLength)
            {
                return true;
            }

            List<FilterOptionItemModel> selectedOriginalFilterOptions = originalFilter.FilterCategories.SelectMany(c => c.FilterOptions).Where(o => o.IsSelected).ToList();
            // On the current side only Teacher, Style, Level, Intensity and Length categories are
            // gathered. The original side gathers every category.
            var selectedCurrentFilterOptions = currentFilter.FilterCategories.Where(c => c.Type == FilterType.Teacher ||
                                                                                         c.Type == FilterType.Style ||
                                                                                         c.Type == FilterType.Level ||
                                                                                         c.Type == FilterType.Intensity ||
                                                                                         c.Type == FilterType.Length
                                                                                   ).SelectMany(c => c.FilterOptions)?.Where(o => o.IsSelected)?.ToList();

            // A different number of selected options already proves a change, so the set
            // comparison below only runs when the counts are equal.
            if (selectedOriginalFilterOptions.Count != selectedCurrentFilterOptions.Count)
            {
                return true;
            }

            IdFilterOptionItemEqualityComparer comparer = new IdFilterOptionItemEqualityComparer();
            // Except is applied in both directions to catch swaps that keep the count. For
            // example, original {A, B} against current {A, C} passes the count check, yet the two
            // Except calls yield B and C, so the method returns true.
            List<FilterOptionItemModel> selectedOriginalFilterOptionsMedia = selectedOriginalFilterOptions.Except(selectedCurrentFilterOptions, comparer).ToList();
            List<FilterOptionItemModel> selectedCurrentFilterOptionsMedia = selectedCurrentFilterOptions.Except(selectedOriginalFilterOptions, comparer).ToList();
            if (selectedOriginalFilterOptionsMedia.Count > 0 || selectedCurrentFilterOptionsMedia.Count > 0)
            {
                return true;
            }

            var originalFocusFilterOptions = originalFilter.FilterFocuseGroups.SelectMany(c => c.FilterOptions).Where(o => o.IsSelected).ToList();
            var selectedCurrentFilterFocusOptions = currentFilter.FilterFocuseGroups?.SelectMany(c => c.FilterOptions)?.Where(o => o.IsSelected)?.ToList();
            // If the current filter has no focus groups, its list is null. The null count never
            // equals the original's integer count, so the filters are reported as different.
            if (originalFocusFilterOptions?.Count != selectedCurrentFilterFocusOptions?.Count)
            {
                return true;
            }

            List<FilterOptionItemModel> selectedOriginalFocusFilterOptionsMedia = originalFocusFilterOptions.Except(selectedCurrentFilterFocusOptions, comparer).ToList();
            List<FilterOptionItemModel> selectedCurrentFocusFilterOptionsMedia = selectedCurrentFilterFocusOptions.Except(originalFocusFilterOptions, comparer).ToList();
            if (selectedOriginalFocusFilterOptionsMedia.Count > 0 || selectedCurrentFocusFilterOptionsMedia.Count > 0)
            {
                return true;
            }

            // A null keyword and an empty keyword are treated as the same, so switching between
            // them is not counted as a change.
            if (originalFilter.KeywordSearch != currentFilter.KeywordSearch)
            {
                if (string.IsNullOrEmpty(originalFilter.KeywordSearch) && string.IsNullOrEmpty(currentFilter.KeywordSearch))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        # region Update original filter

        /// <summary>
        /// Syncs the original filter in place from Filter. Length bounds are copied. Each original
        /// option takes the selection of its counterpart, or is deselected when no counterpart
        /// exists.
        /// </summary>
        private void UpdateOriginal()
        {
            if (_originalFilter == null || Filter == null)
            {
                return;
            }

            // duratuin
            if (_originalFilter.MinLength != Filter.MinLength)
            {
                _originalFilter.MinLength = Filter.MinLength;
            }

            if (_originalFilter.MaxLength != Filter.MaxLength)
            {
                _originalFilter.MaxLength = Filter.MaxLength;
            }

            // Type, Artist, Style, Level
            foreach (var originalCategory in _originalFilter.FilterCategories)
            {
                // Categories are matched by Type and options by Id. When a category is missing
                // from the current filter, all of its options in the original are deselected.
                var currentCategory = Filter?.FilterCategories?.FirstOrDefault(i => i.Type == originalCategory.Type);
                if (currentCategory != null)
                {
                    foreach (var originalOption in originalCategory.FilterOptions)
                    {
                        var currentOption = currentCategory.FilterOptions.FirstOrDefault(i => i.Id == originalOption.Id);
                        if (currentOption != null)
                        {
                            originalOption.IsSelected = currentOption.IsSelected;
                        }
                        else
                        {
                            originalOption.IsSelected = false;
                        }
                    }
                }
                else
                {
                    foreach (var originalOption in originalCategory.FilterOptions)
                    {
                        originalOption.IsSelected = false;
                    }
                }
            }

            // Focus
            foreach (var originalGroup in _originalFilter.FilterFocuseGroups)
            {
                // Focus groups are matched by Title, and their options again by Id. Groups or
                // options with no match are deselected.
                var currentGroup = Filter.FilterFocuseGroups.FirstOrDefault(i => i.Title == originalGroup.Title);
                if (currentGroup != null)
                {
                    foreach (var originalOption in originalGroup.FilterOptions)
                    {
                        var currentOption = currentGroup.FilterOptions.FirstOrDefault(i => i.Id == originalOption.Id);
                        if (currentOption != null)
                        {
                            originalOption.IsSelected = currentOption.IsSelected;
                        }
                        else
                        {
                            originalOption.IsSelected = false;
                        }
                    }
                }
                else
                {
                    foreach (var originalOption in originalGroup.FilterOptions)
                    {
                        originalOption.IsSelected = false;
                    }
                }
            }
        }

        #endregion

    }
}
