/*
 * Shared view-model logic for a paged grid of classes, used for both the all-classes and favorites
 * screens. Initialize fetches the filter (through FilterDataCallback) and the sort options, picks
 * a default sort and loads the first page. LoadData replaces the grid and LoadMoreClasses appends
 * later pages. Two filter objects are kept: _filter, which is pruned to selected options and sent
 * with every query, and _originalFilter, which keeps full option lists, feeds the bound option
 * lists and is what gets persisted. Filter-screen navigation subscribes to a static FilterChanged
 * event, and OnFilter_Changed adopts the result, saves it and reloads; keyword search and filter
 * selection are exclusive modes tracked by CurrentSearchMode.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmHelpers;
using Xamarin.Essentials;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class BaseClassesFragmentViewModel : ViewModelBase
    {
        /// <summary>
        /// Never pruned by DeleteDisabledFromFilter, so its option lists keep unselected entries;
        /// the bound Levels/Styles/etc. lists and the filter-screen parameters are built from it,
        /// and it is the object written by the Save*FilterState calls.
        /// </summary>
        protected FilterModel _originalFilter;
        /// <summary>
        /// Re-entrancy guard so overlapping LoadMoreClasses calls, e.g. repeated scroll-end
        /// triggers, do not request the same page twice.
        /// </summary>
        protected bool _isLoadingMoreClasses;
        /// <summary>
        /// Re-entrancy guard in ItemSelected that drops further selections while a details
        /// navigation is still awaited.
        /// </summary>
        protected bool _isSelectingClassesItem;
        protected SearchMode CurrentSearchMode;
        /// <summary>
        /// Reset at the start of Initialize and set when filter or sort data could not be obtained,
        /// in which case no classes are loaded.
        /// </summary>
        protected bool _hadErrorsInInit;

        /// <summary>
        /// Matched against SortOptionModel.SortType to locate the two sort options this class knows
        /// about; "Rating" is also the fallback sort when none is active.
        /// </summary>
        protected const string MostPopularSortType = "Rating";
        protected const string MostRecentSortType = "NewtoOld";

        /// <summary>
        /// Keys passed as the string argument of NavigateToFilterCommand; each one maps to one
        /// filter view model in that command's switch.
        /// </summary>
        protected const string LengthFilterType = "LengthFilterType";
        protected const string LevelsFilterType = "LevelsFilterType";
        protected const string StylesFilterType = "StylesFilterType";
        protected const string IntensitiesFilterType = "IntensitiesFilterType";
        protected const string FocusesFilterType = "FocusesFilterType";
        protected const string TeachersFilterType = "TeachersFilterType";

        /// <summary>
        /// Zero-based: LoadData requests page 0, LoadMoreClasses requests _currentPage + 1, and
        /// both overwrite these fields with what the data layer returns.
        /// </summary>
        protected int _currentPage;
        protected int _numberPerPage;
        protected int _totalPages;
        /// <summary>
        /// Stays -1 until the first successful LoadData replaces it with the reported total.
        /// </summary>
        protected int _totalClasses = -1;
        protected bool _isFavorites;
        protected FilterModel _filter;
        protected string _keywordSearch;
        protected List<SortOptionModel> _sortOptionList;
        private IMvxAsyncCommand<string> _selectSortItem;
        /// <summary>
        /// Each inner list is one row of up to four classes, produced by Batch(4) over each page of
        /// results.
        /// </summary>
        protected ObservableRangeCollection<List<ClassModel>> _yogaClasses;
        protected IMvxAsyncCommand<ClassModel> _selectClassItemCommand;
        protected IMvxAsyncCommand<string> _navigateToFilterCommand;
        protected IMvxAsyncCommand _clearAllFiltersCommand;
        private IMvxAsyncCommand _searchByKeywordCommand;
        #region Properties
        public BaseClassesFragmentViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }
        public bool IsFavorites { get => _isFavorites; set => SetProperty(ref _isFavorites, value); }
        public FilterModel Filter { get => _filter; set => SetProperty(ref _filter, value); }
        /// <summary>
        /// Levels, Styles, Intensities and Teachers take the first category of the matching type
        /// from _originalFilter and return null while that filter, its categories or the category
        /// is missing.
        /// </summary>
        public List<FilterOptionItemModel> Levels { get => _originalFilter?.FilterCategories?.FirstOrDefault(i => i.Type == FilterType.Level)?.FilterOptions; }
        public List<FilterOptionItemModel> Styles { get => _originalFilter?.FilterCategories?.FirstOrDefault(i => i.Type == FilterType.Style)?.FilterOptions; }
        public List<FilterOptionItemModel> Intensities { get => _originalFilter?.FilterCategories?.FirstOrDefault(i => i.Type == FilterType.Intensity)?.FilterOptions; }
        /// <summary>
        /// Flattens every focus group's options into one list, so options from different groups
        /// appear together; a new list is built on every read.
        /// </summary>
        public List<FilterOptionItemModel> Focuses { get => _originalFilter?.FilterFocuseGroups?.SelectMany(i => i.FilterOptions)?.ToList(); }
        public List<FilterOptionItemModel> Teachers { get => _originalFilter?.FilterCategories?.FirstOrDefault(i => i.Type == FilterType.Teacher)?.FilterOptions; }
        /// <summary>
        /// Shows " —" when there is no filter object at all; otherwise the filter's own
        /// LengthString is used.
        /// </summary>
        public string LengthString { get => Filter?.LengthString ?? " —"; }
        public string KeywordSearch { get => _keywordSearch; set => SetProperty(ref _keywordSearch, value); }
        public SortOptionModel MostPopular { get => _sortOptionList?.FirstOrDefault(i => i.SortType == MostPopularSortType); }
        public SortOptionModel MostRecent { get => _sortOptionList?.FirstOrDefault(i => i.SortType == MostRecentSortType); }
        /// <summary>
        /// The first active option wins; its SortType goes to GetClasses, and when none is active a
        /// null sort type is sent.
        /// </summary>
        public SortOptionModel SelectedSortItem { get => _sortOptionList?.FirstOrDefault(i => i.IsActive); }
        /// <summary>
        /// Lazily created once. A sort is applied only when the requested option exists and is not
        /// already active, so choosing the current sort or an unknown string does nothing and
        /// causes no reload.
        /// </summary>
        public IMvxAsyncCommand<string> SelectSortItem
        {
            get
            {
                if (_selectSortItem == null)
                    _selectSortItem = new MvxAsyncCommand<string>(async sortType =>
                    {
                        if (sortType == MostPopularSortType && MostPopular != null && !MostPopular.IsActive)
                        {
                            try
                            {
                                IsLoading = true;
                                // The new option is activated and saved before the old one is
                                // cleared; LoadData runs only after both flags are set, so
                                // SelectedSortItem then sees a single active option. Example:
                                // MostRecent active, user picks "Rating": MostPopular becomes
                                // active and is saved, MostRecent is cleared, then the grid
                                // reloads sorted by "Rating".
                                MostPopular.IsActive = true;
                                await RaisePropertyChanged(nameof(MostPopular));
                                SaveSelectedSortOption(MostPopular);

                                if (MostRecent != null && MostRecent.IsActive)
                                {
                                    MostRecent.IsActive = false;
                                    await RaisePropertyChanged(nameof(MostRecent));
                                }

                                await LoadData();
                            }
                            catch (Exception ex)
                            {
                                LogHelper.Error(ex);
                            }
                            finally
                            {
                                IsLoading = false;
                            }
                            return;
                        }
                        if (sortType == MostRecentSortType && MostRecent != null && !MostRecent.IsActive)
                        {
                            try
                            {
                                IsLoading = true;
                                // Mirror of the "Rating" branch: activate and persist the recent
                                // sort, clear the popular one, then reload.
                                MostRecent.IsActive = true;
                                await RaisePropertyChanged(nameof(MostRecent));
                                SaveSelectedSortOption(MostRecent);

                                if (MostPopular != null && MostPopular.IsActive)
                                {
                                    MostPopular.IsActive = false;
                                    await RaisePropertyChanged(nameof(MostPopular));
                                }

                                await LoadData();
                            }
                            catch (Exception ex)
                            {
                                LogHelper.Error(ex);
                            }
                            finally
                            {
                                IsLoading = false;
                            }
                            return;
                        }

                    });
                return _selectSortItem;
            }
        }
        public ObservableRangeCollection<List<ClassModel>> YogaClasses { get => _yogaClasses; set => SetProperty(ref _yogaClasses, value); }
        /// <summary>
        /// Lazily created once and routed to ItemSelected, which derived classes may override.
        /// </summary>
        public IMvxAsyncCommand<ClassModel> SelectClassItemCommand
        {
            get
            {
                if (_selectClassItemCommand == null)
                    _selectClassItemCommand = new MvxAsyncCommand<ClassModel>(ItemSelected);
                return _selectClassItemCommand;
            }
        }
        public int TotalClasses { get => _totalClasses; set => SetProperty(ref _totalClasses, value); }
        /// <summary>
        /// Lazily created once. Nothing happens before _originalFilter is loaded or when the key is
        /// not one of the six filter-type constants.
        /// </summary>
        public IMvxAsyncCommand<string> NavigateToFilterCommand
        {
            get
            {
                if (_navigateToFilterCommand == null)
                    _navigateToFilterCommand = new MvxAsyncCommand<string>(async filterType =>
                    {
                        if (_originalFilter == null)
                            return;

                        Type destinationViewModel = null;
                        switch (filterType)
                        {
                            case LengthFilterType:
                                destinationViewModel = typeof(AllClasses.LengthFilterFragmentViewModel);
                                break;

                            case LevelsFilterType:
                                destinationViewModel = typeof(AllClasses.LevelFilterFragmentViewModel);
                                break;

                            case StylesFilterType:
                                destinationViewModel = typeof(AllClasses.StylesFilterPageViewModel);
                                break;

                            case IntensitiesFilterType:
                                destinationViewModel = typeof(AllClasses.IntensitiesFilterFragmentViewModel);
                                break;

                            case FocusesFilterType:
                                destinationViewModel = typeof(AllClasses.FocusFilterFragmentViewModel);
                                break;

                            case TeachersFilterType:
                                destinationViewModel = typeof(AllClasses.TeacherFilterFragmentViewModel);
                                break;

                            default:
                                return;
                        }

                        // Removing first keeps this handler subscribed at most once even if the
                        // command runs repeatedly; removing a delegate that is not attached is a
                        // no-op. Because the event is static, the subscription keeps this view
                        // model referenced until OnFilter_Changed removes it.
                        AllClasses.BaseFilterFragmentViewModel.FilterChanged -= OnFilter_Changed;
                        AllClasses.BaseFilterFragmentViewModel.FilterChanged += OnFilter_Changed;
                        // The filter screen receives the untouched original plus a deep clone to
                        // edit, so edits do not reach this view model until the event hands them
                        // back.
                        var filterParameters = GenerateFilterParameters();
                        await _navigationService.Navigate(destinationViewModel, filterParameters);
                    });
                return _navigateToFilterCommand;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Favorites mode is chosen by exact runtime type; any other derived type keeps the field's
        /// default of false. This must run before Initialize, which picks the data target from
        /// _isFavorites.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();
            var vmType = this.GetType();
            if (vmType == typeof(AllClasses.AllClassesFragmentViewModel))
            {
                IsFavorites = false;
                return;
            }
            if (vmType == typeof(FavoritesFragmentViewModel))
            {
                IsFavorites = true;
            }
        }

        /// <summary>
        /// Order matters: the filter fetch runs first so FilterDataCallback can populate _filter,
        /// then sort options are fetched, and LoadData needs both.
        /// </summary>
        public override async Task Initialize()
        {
            _hadErrorsInInit = false;
            await base.Initialize();
            LogHelper.Setup();
            // The filter target matches the screen: favorites get their own saved filter state,
            // all classes get theirs.
            await DataManager.GetFiltersAsync(FilterDataCallback, (!_isFavorites ? FilterTargetTypeEnum.AllClasses : FilterTargetTypeEnum.Favorites), true);

            _sortOptionList = await DataManager.GetSortingOptions(_isFavorites ? FilterTargetTypeEnum.Favorites : FilterTargetTypeEnum.AllClasses);
            // Any missing piece marks the init as failed and skips keyword restoration, default
            // sorting and the first data load.
            if (Filter == null || _originalFilter == null || _sortOptionList == null)
            {
                _hadErrorsInInit = true;
                return;
            }

            // A saved keyword puts the screen back into keyword mode and copies it into the bound
            // search text; an empty or null keyword means filter mode.
            if (string.IsNullOrEmpty(_originalFilter.KeywordSearch))
                CurrentSearchMode = SearchMode.FilterMode;
            else
            {
                CurrentSearchMode = SearchMode.KeywordsMode;
                KeywordSearch = string.Copy(_originalFilter.KeywordSearch);
            }

            // Guarantees a default sort: if no option is active, "Rating" is activated when
            // present; if it is absent, none is active and SelectedSortItem stays null.
            var isAnyEnabled = false;
            foreach (var sortItem in _sortOptionList)
            {
                if (sortItem.IsActive)
                {
                    isAnyEnabled = true;
                    break;
                }
            }

            if (!isAnyEnabled)
            {
                var defaultSort = _sortOptionList.FirstOrDefault(i => i.SortType == MostPopularSortType);
                if (defaultSort != null)
                    defaultSort.IsActive = true;
            }

            // Raised so the sort buttons reflect an IsActive flag that may have been set by the
            // default-sort step above.
            await RaisePropertyChanged(nameof(MostPopular));      //update item to show active
            await RaisePropertyChanged(nameof(MostRecent));       //update item to show active
            await LoadData();
        }

        /// <summary>
        /// async void because it is an event handler, so every exception is caught and logged here
        /// instead of reaching the raiser. The tuple carries the full original filter and the
        /// edited one from the filter screen.
        /// </summary>
        protected async void OnFilter_Changed(object sender, (FilterModel original, FilterModel filter) filters)
        {
            try
            {
                IsLoading = true;
                // Fields are assigned directly rather than through the Filter setter, so no Filter
                // change notification is raised here.
                _filter = filters.filter;
                _originalFilter = filters.original;

                // Only _filter is pruned to selected options before it is saved and queried.
                DeleteDisabledFromFilter();

                // Applying any filter leaves keyword mode, clearing the keyword on the bound text
                // and on both filter objects so the saved state and the next query agree.
                if (CurrentSearchMode == SearchMode.KeywordsMode)
                {
                    KeywordSearch = string.Empty;
                    _originalFilter.KeywordSearch = string.Empty;
                    _filter.KeywordSearch = string.Empty;
                    CurrentSearchMode = SearchMode.FilterMode;
                }

                if (_isFavorites)
                    DataManager.SaveFavoritesFilterState(_originalFilter);
                else DataManager.SaveAllClassesFilterState(_originalFilter);

                // One-shot subscription: after handling a change the handler detaches, and
                // NavigateToFilterCommand reattaches it on the next navigation.
                AllClasses.BaseFilterFragmentViewModel.FilterChanged -= OnFilter_Changed;

                // update values on current view
                var sourceView = sender.GetType();
                // The sender's type decides which single bound list is refreshed; an unrecognized
                // sender refreshes none but still triggers a reload.
                if (sourceView == typeof(AllClasses.LengthFilterFragmentViewModel))
                {
                    await RaisePropertyChanged(nameof(LengthString));
                }
                else if (sourceView == typeof(AllClasses.StylesFilterPageViewModel))
                {
                    await RaisePropertyChanged(nameof(Styles));
                }
                else if (sourceView == typeof(AllClasses.IntensitiesFilterFragmentViewModel))
                {
                    await RaisePropertyChanged(nameof(Intensities));
                }
                else if (sourceView == typeof(AllClasses.FocusFilterFragmentViewModel))
                {
                    await RaisePropertyChanged(nameof(Focuses));
                }
                else if (sourceView == typeof(AllClasses.TeacherFilterFragmentViewModel))
                {
                    await RaisePropertyChanged(nameof(Teachers));
                }
                else if (sourceView == typeof(AllClasses.LevelFilterFragmentViewModel))
                {
                    await RaisePropertyChanged(nameof(Levels));
                }

                // Reload with the new filter first, then report the applied selection.
                await LoadData();
                TrackAppliedFilter();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
            finally
            {
                IsLoading = false;
            }
        }
        /// <summary>
        /// A new command object is created on every read, unlike the other commands; nothing runs
        /// while offline.
        /// </summary>
        public IMvxAsyncCommand LoadMoreClassesCommand
        {
            get => new MvxAsyncCommand(async () =>
            {
                if (IsInternetConnection)
                    try
                    {
                        IsLoading = true;
                        await LoadMoreClasses();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(ex);
                    }
                    finally
                    {
                        IsLoading = false;
                    }
            });
        }

        /// <summary>
        /// Skips offline. The busy flag is set before the awaited navigation and cleared after it,
        /// so repeated clicks during navigation are ignored; a null item only toggles the flag
        /// without navigating.
        /// </summary>
        protected virtual async Task ItemSelected(ClassModel value)
        {
            if (!IsInternetConnection)
                return;

            if (_isSelectingClassesItem)
                return;
            _isSelectingClassesItem = true;

            if (value != null)
            {
                // The class is passed to the details page under ConstantHelper.ClassParameter.
                await _navigationService.Navigate<ClassDetailsPageViewModel, Dictionary<string, object>>(new Dictionary<string, object>
                {
                    { ConstantHelper.ClassParameter, value }
                });
            }

            _isSelectingClassesItem = false;
        }

        /// <summary>
        /// Appends the next page of up to 20 classes to the grid. It returns early when offline,
        /// when a load is already running or when the last page is loaded, and logs instead of
        /// throwing on errors.
        /// </summary>
        protected async Task LoadMoreClasses()
        {
            if (!IsInternetConnection)
                return;

            if (_isLoadingMoreClasses)
                return;

            // Detect no more data to load
            if (_currentPage >= _totalPages - 1)
                return;

            try
            {
                _isLoadingMoreClasses = true;

                (List<ClassModel> classes, int currentPage, int numberPerPage,
                    int totalPages, _) = await DataManager.GetClasses(_filter, SelectedSortItem?.SortType, _isFavorites, _currentPage + 1, 20);

                _currentPage = currentPage;
                _numberPerPage = numberPerPage;
                _totalPages = totalPages;

                // Paging fields are updated at once, while the append is posted to the main thread
                // because YogaClasses is bound to the UI.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Each page is batched on its own, so a short final row is not topped up.
                    // Example: a page of 18 adds rows of 4, 4, 4, 4 and 2 classes.
                    YogaClasses.AddRange(classes.Batch(4, i => i.ToList()), NotifyCollectionChangedAction.Add);
                });
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
            finally
            {
                _isLoadingMoreClasses = false;
            }
        }

        /// <summary>
        /// Reloads from page 0 with the current filter and sort. It has no try/catch of its own, so
        /// callers handle failures; offline it returns and leaves the current grid and counters
        /// unchanged.
        /// </summary>
        protected async Task LoadData()
        {
            if (!IsInternetConnection)
                return;

            (List<ClassModel> classes, int currentPage, int numberPerPage,
                int totalPages, int totalClasses) = await DataManager.GetClasses(_filter, SelectedSortItem?.SortType, _isFavorites, 0, 20);

            _currentPage = currentPage;
            _numberPerPage = numberPerPage;
            _totalPages = totalPages;

            // A new collection instance replaces the old one, raising a YogaClasses change instead
            // of clearing and refilling.
            YogaClasses = new ObservableRangeCollection<List<ClassModel>>(classes.Batch(4, i => i.ToList()));

            TotalClasses = totalClasses;
        }

        /// <summary>
        /// Removes unselected options from _filter's lists in place, so afterwards _filter contains
        /// selections only; a null _filter or null option lists are skipped.
        /// </summary>
        protected void DeleteDisabledFromFilter()
        {
            if (_filter == null)
                return;

            if (_filter.FilterFocuseGroups != null)
                foreach (var category in _filter.FilterFocuseGroups)
                    category.FilterOptions?.RemoveAll(item => !item.IsSelected);

            if (_filter.FilterCategories != null)
                foreach (var category in _filter.FilterCategories)
                    category.FilterOptions?.RemoveAll(item => !item.IsSelected);
        }

        /// <summary>
        /// Receives filter data from DataManager.GetFiltersAsync. The first call, while _filter is
        /// null, builds _filter; later calls merge selections into it and refresh every bound
        /// property.
        /// </summary>
        protected async Task FilterDataCallback(FilterModel filter)
        {
            if (_filter == null)
            {
                // A null payload becomes an empty filter with an empty category list, so the
                // synthetic categories below can always be added.
                if (filter == null)
                    filter = new FilterModel();
                if (filter.FilterCategories == null)
                    filter.FilterCategories = new ObservableRangeCollection<FilterItemModel>();
                FilterItemModel lengthItem = new FilterItemModel()
                {
                    Type = FilterType.Length
                };
                // Length goes in at index 2, or at the end when there are fewer than three
                // categories. Example: [Style, Level, Teacher] becomes [Style, Level, Length,
                // Teacher], then IncludeVideo and IncludeAudio are appended.
                if (filter.FilterCategories.Count < 3)
                    filter.FilterCategories.Add(lengthItem);
                else
                    filter.FilterCategories.Insert(2, lengthItem);

                filter.FilterCategories.Add(new FilterItemModel()
                {
                    Type = FilterType.IncludeVideo
                });

                filter.FilterCategories.Add(new FilterItemModel()
                {
                    Type = FilterType.IncludeAudio
                });

                // This first-call branch neither sets _originalFilter nor raises any property
                // change.
                _filter = filter;
            }
            else
            {
                // Merge first, then prune; UpdateFilterOptions clones _originalFilter from _filter
                // before pruning, so the bound lists keep every option.
                UpdateFilterOptions(filter);

                DeleteDisabledFromFilter();

                await RaisePropertyChanged(nameof(Filter));
                await RaisePropertyChanged(nameof(LengthString));
                await RaisePropertyChanged(nameof(Styles));
                await RaisePropertyChanged(nameof(Intensities));
                await RaisePropertyChanged(nameof(Focuses));
                await RaisePropertyChanged(nameof(Teachers));
                await RaisePropertyChanged(nameof(Levels));
            }
        }

        /// <summary>
        /// Copies length bounds, keyword and each option's IsSelected from newFilter into the
        /// matching options of _filter. Categories are matched by Type, focus groups by Title and
        /// options by Id; options only found in newFilter are not added and unmatched ones keep
        /// their state.
        /// </summary>
        protected void UpdateFilterOptions(FilterModel newFilter)
        {
            if (newFilter == null) return;

            if (_filter.MinLength != newFilter.MinLength)
            {
                _filter.MinLength = newFilter.MinLength;
            }

            if (_filter.MaxLength != newFilter.MaxLength)
            {
                _filter.MaxLength = newFilter.MaxLength;
            }

            if (_filter.KeywordSearch != newFilter.KeywordSearch)
            {
                _filter.KeywordSearch = newFilter.KeywordSearch;
            }

            foreach (var category in _filter.FilterCategories)
            {
                var newCategory = newFilter.FilterCategories.FirstOrDefault(i => i.Type == category.Type);

                if (newCategory != null)
                {
                    foreach (var option in category.FilterOptions)
                    {
                        var newOption = newCategory.FilterOptions.FirstOrDefault(i => i.Id == option.Id);

                        if (newOption != null)
                        {
                            if (option.IsSelected != newOption.IsSelected)
                            {
                                option.IsSelected = newOption.IsSelected;
                            }
                        }
                    }
                }
            }

            foreach (var focuseGroup in _filter.FilterFocuseGroups)
            {
                var newFocuseGroup = newFilter.FilterFocuseGroups.FirstOrDefault(i => i.Title == focuseGroup.Title);
                if (newFocuseGroup != null)
                {
                    foreach (var filterOption in focuseGroup.FilterOptions)
                    {
                        var newFilterOption = newFocuseGroup.FilterOptions.FirstOrDefault(i => i.Id == filterOption.Id);

                        if (newFilterOption != null && filterOption.IsSelected != newFilterOption.IsSelected)
                        {
                            filterOption.IsSelected = newFilterOption.IsSelected;
                        }
                    }
                }
            }

            // Rebuilt as a deep clone of the merged filter, so later pruning of _filter does not
            // touch these lists.
            _originalFilter = CloneFilter(_filter);
        }

        protected Dictionary<string, object> GenerateFilterParameters()
        {
            // Keyed by FireTVConstants values; the current entry is an independent clone, so edits
            // to it leave the original object unchanged.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { FireTVConstants.OriginalFilter, _originalFilter },
                { FireTVConstants.CurrentFilter,  CloneFilter(_originalFilter) }
            };
            return parameters;
        }

        /// <summary>
        /// Lazily created once. In filter mode it unselects everything and resets lengths on both
        /// filter objects; in keyword mode it only clears the keyword and returns to filter mode.
        /// Either way the state is saved and the grid reloads.
        /// </summary>
        public IMvxAsyncCommand ClearAllFiltersCommand
        {
            get
            {
                if (_clearAllFiltersCommand == null)
                {
                    _clearAllFiltersCommand = new MvxAsyncCommand(async () =>
                    {
                        try
                        {
                            IsLoading = true;
                            if (CurrentSearchMode == SearchMode.FilterMode)
                            {
                                ClearFilter(_filter);
                                ClearFilter(_originalFilter);

                                // After ClearFilter every option in _filter is unselected, so this
                                // pruning leaves _filter's option lists empty.
                                DeleteDisabledFromFilter();

                                await RaisePropertyChanged(nameof(LengthString));
                                await RaisePropertyChanged(nameof(Styles));
                                await RaisePropertyChanged(nameof(Intensities));
                                await RaisePropertyChanged(nameof(Focuses));
                                await RaisePropertyChanged(nameof(Teachers));
                                await RaisePropertyChanged(nameof(Levels));

                            }
                            else if (CurrentSearchMode == SearchMode.KeywordsMode)
                            {
                                KeywordSearch = string.Empty;
                                _originalFilter.KeywordSearch = string.Empty;
                                _filter.KeywordSearch = string.Empty;
                                CurrentSearchMode = SearchMode.FilterMode;
                            }
                            if (_isFavorites)
                                DataManager.SaveFavoritesFilterState(_originalFilter);
                            else DataManager.SaveAllClassesFilterState(_originalFilter);

                            await LoadData();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Error(ex);
                        }
                        finally
                        {
                            IsLoading = false;
                        }
                    });
                }
                return _clearAllFiltersCommand;
            }
        }
        /// <summary>
        /// Resets both length bounds to -1 and unselects every option in categories and focus
        /// groups; null or empty lists are skipped, and a null filter is ignored.
        /// </summary>
        protected void ClearFilter(FilterModel filter)
        {
            if (filter == null)
                return;

            filter.MinLength = -1;
            filter.MaxLength = -1;
            if (filter.FilterCategories != null && filter.FilterCategories.Count > 0)
                foreach (FilterItemModel category in filter.FilterCategories)
                    if (category.FilterOptions != null && category.FilterOptions.Count > 0)
                        foreach (FilterOptionItemModel option in category.FilterOptions)
                        {
                            option.IsSelected = false;
                        }
            if (filter.FilterFocuseGroups != null && filter.FilterFocuseGroups.Count > 0)
                foreach (FilterCategoryModel focuseGroup in filter.FilterFocuseGroups)
                    if (focuseGroup.FilterOptions != null && focuseGroup.FilterOptions.Count > 0)
                        foreach (FilterOptionItemModel filterOption in focuseGroup.FilterOptions)
                        {
                            filterOption.IsSelected = false;
                        }
        }

        #region Filter

        /// <summary>
        /// Deep-copies the filter so option IsSelected changes on the copy do not affect the
        /// source. Only the Intensity, Teacher, Level and Style categories are copied, so the
        /// Length, IncludeVideo and IncludeAudio category items are dropped, while length and media
        /// values carry over as plain fields; null lists become empty ones.
        /// </summary>
        private FilterModel CloneFilter(FilterModel filterToClone)
        {
            if (filterToClone == null)
                return null;

            return new FilterModel()
            {
                IncludeAudio = filterToClone.IncludeAudio,
                IncludeVideo = filterToClone.IncludeVideo,
                IncludeAudioWithSlides = filterToClone.IncludeAudioWithSlides,
                MaxLength = filterToClone.MaxLength,
                MinLength = filterToClone.MinLength,
                KeywordSearch = filterToClone.KeywordSearch == null ? null : string.Copy(filterToClone.KeywordSearch),
                FilterFocuseGroups = filterToClone.FilterFocuseGroups == null ? new List<FilterCategoryModel>() : filterToClone.FilterFocuseGroups.Select(c => new FilterCategoryModel()
                {
                    Title = c.Title,
                    FilterOptions = c.FilterOptions.Select(d => new FilterOptionItemModel()
                    {
                        Id = d.Id,
                        ImageUrl = d.ImageUrl,
                        IsSelected = d.IsSelected,
                        Title = d.Title
                    }).ToList()
                }).ToList(),
                FilterCategories = filterToClone.FilterCategories == null ? new ObservableRangeCollection<FilterItemModel>() : new ObservableRangeCollection<FilterItemModel>(filterToClone.FilterCategories.Where(c => c.Type == FilterType.Intensity || c.Type == FilterType.Teacher || c.Type == FilterType.Level || c.Type == FilterType.Style).Select(c =>
                   new FilterItemModel()
                   {
                       Type = c.Type,
                       FilterOptions = c.FilterOptions.Select(d => new FilterOptionItemModel()
                       {
                           Id = d.Id,
                           ImageUrl = d.ImageUrl,
                           IsSelected = d.IsSelected,
                           Title = d.Title
                       }).ToList()
                   }))
            };
        }
        /// <summary>
        /// Persists the chosen sort under the favorites or all-classes key, depending on the
        /// screen; null is ignored.
        /// </summary>
        private void SaveSelectedSortOption(SortOptionModel sortOption)
        {
            if (sortOption == null)
                return;

            if (_isFavorites)
                DataManager.SaveFavoritesSelectedSortOption(sortOption);
            else
                DataManager.SaveAllClassesSelectedSortOption(sortOption);
        }
        /// <summary>
        /// Lazily created once. Switching from filter mode first clears all filters, since keywords
        /// and filters are exclusive. The keyword is copied into both filter objects, saved and
        /// used for the reload.
        /// </summary>
        public IMvxAsyncCommand SearchByKeywordCommand
        {
            get
            {
                if (_searchByKeywordCommand == null)
                {
                    _searchByKeywordCommand = new MvxAsyncCommand(async () =>
                    {
                        try
                        {
                            IsLoading = true;
                            if (CurrentSearchMode == SearchMode.FilterMode)
                            {
                                ClearFilter(_filter);
                                ClearFilter(_originalFilter);

                                DeleteDisabledFromFilter();
                                CurrentSearchMode = SearchMode.KeywordsMode;

                                await RaisePropertyChanged(nameof(LengthString));
                                await RaisePropertyChanged(nameof(Styles));
                                await RaisePropertyChanged(nameof(Intensities));
                                await RaisePropertyChanged(nameof(Focuses));
                                await RaisePropertyChanged(nameof(Teachers));
                                await RaisePropertyChanged(nameof(Levels));
                            }

                            // Whitespace-only text counts as empty, so "   " is stored as an empty
                            // keyword; the screen still stays in keyword mode.
                            bool isEmptyKeywordSearch = false;
                            if (string.IsNullOrEmpty(KeywordSearch) || string.IsNullOrWhiteSpace(KeywordSearch))
                                isEmptyKeywordSearch = true;

                            _filter.KeywordSearch = !isEmptyKeywordSearch ? string.Copy(KeywordSearch) : string.Empty;
                            _originalFilter.KeywordSearch = !isEmptyKeywordSearch ? string.Copy(KeywordSearch) : string.Empty;
                            if (_isFavorites)
                                DataManager.SaveFavoritesFilterState(_originalFilter);
                            else DataManager.SaveAllClassesFilterState(_originalFilter);

                            await LoadData();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Error(ex);
                        }
                        finally
                        {
                            IsLoading = false;
                        }
                    });
                }
                return _searchByKeywordCommand;
            }
        }

        /// <summary>
        /// Sends one tracking event describing the applied filter. Each category value has the form
        /// "Type : title, title", built from selected option titles.
        /// </summary>
        private void TrackAppliedFilter()
        {
            var selectedStyles = $"{FilterType.Style.ToString()} : {string.Join(", ", _filter?.FilterCategories?.FirstOrDefault(d => d.Type == FilterType.Style)?.FilterOptions?.Where(d => d.IsSelected)?.Select(d => d.Title))}";
            // One "Title : a, b" entry per focus group joined with "; ". Example: groups Hips with
            // Hips selected and Back with nothing selected give "Hips : Hips; Back : ".
            var selectedFoci = string.Join("; ", _filter?.FilterFocuseGroups?.Select(data => $"{data.Title} : {string.Join(", ", data.FilterOptions?.Where(d => d.IsSelected)?.Select(d => d.Title))}"));

            // Teacher, Level and Intensity are formatted the same way and looked up below by type.
            var filters = new List<FilterType> { FilterType.Teacher, FilterType.Level, FilterType.Intensity };
            Dictionary<FilterType, string> values = new Dictionary<FilterType, string>();
            foreach (var filterType in filters)
            {
                values.Add(filterType, $"{filterType.ToString()} : {string.Join(", ", _filter?.FilterCategories?.FirstOrDefault(d => d.Type == filterType)?.FilterOptions?.Where(d => d.IsSelected)?.Select(d => d.Title))}");
            }
            var eventParams = new Dictionary<string, string>
            {
                { ConstantHelper.TrackerEvents.Parameters.LENGTH, _filter.LengthString },
                 { ConstantHelper.TrackerEvents.Parameters.MEDIA, _filter.MediaString },
                { ConstantHelper.TrackerEvents.Parameters.FOCUS, selectedFoci },
                { ConstantHelper.TrackerEvents.Parameters.STYLE, selectedStyles },
                { ConstantHelper.TrackerEvents.Parameters.TEACHER, values[FilterType.Teacher] },
                  { ConstantHelper.TrackerEvents.Parameters.LEVEL, values[FilterType.Level] },
                  { ConstantHelper.TrackerEvents.Parameters.INTENSITY, values[FilterType.Intensity] },

            };

            // Length and media text come straight from the filter's own LengthString and
            // MediaString.
            _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_CLASSES_FILTER, eventParams);
        }
        #endregion
        #endregion
    }
}
