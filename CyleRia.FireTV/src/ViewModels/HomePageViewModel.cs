/*
 * Builds the home dashboard. Initialize loads trial days when relevant and loads the class and
 * program categories, wrapping each category in a BaseItemsGroup. It then assembles Items, the
 * flat list the screen binds to, in the order time filter, goal filter, class groups, program
 * groups, and gives each group NavigateCommand, which opens program or class details. The time
 * filter and goal items both reach the all-classes screen by saving a filter state through
 * DataManager and only then navigating. Errors are logged rather than thrown, and
 * _initializedWithoutErrors is set only when every load succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmHelpers.Commands;
using MvvmHelpers.Interfaces;
using CyleRia.Core.Extensions;
using CyleRia.Core.Helpers;
using CyleRia.FireTV.Helpers;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.ViewModels.AllClasses;
using MvvmHelpers;
using CyleRia.FireTV.ViewModels.Common;
using CyleRia.FireTV.Models;

namespace CyleRia.FireTV.ViewModels
{
    public class HomePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing list for Items, rebuilt in Initialize; it holds TimeFilter, GoalItemsFilter and
        /// BaseItemsGroup entries side by side.
        /// </summary>
        private List<object> _items;
        private ObservableRangeCollection<BaseItemsGroup> _classesGroup;
        private ObservableRangeCollection<BaseItemsGroup> _programsGroup;

        private TimeFilter _timeFilter;

        public HomePageViewModel(IMvxNavigationService navigationService)
            : base(navigationService)
        {
        }
        public List<object> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        /// <summary>
        /// Plain auto-property with no change notification; Initialize sets it before building
        /// Items, and it reaches the view as an entry of Items.
        /// </summary>
        public GoalItemsFilter GoalItemsFilter { get; set; }

        public ObservableRangeCollection<BaseItemsGroup> ClassesGroup
        {
            get => _classesGroup;
            set => SetProperty(ref _classesGroup, value);
        }

        public ObservableRangeCollection<BaseItemsGroup> ProgramsGroup
        {
            get => _programsGroup;
            set => SetProperty(ref _programsGroup, value);
        }

        public TimeFilter TimeFilter
        {
            get => _timeFilter;
            set => SetProperty(ref _timeFilter, value);
        }

        public override async Task Initialize()
        {
            try
            {
                // Collects soft failures, meaning null results from DataManager rather than
                // exceptions; it only decides whether _initializedWithoutErrors is set at the end.
                bool hadErrors = false;
                IsLoading = true;
                await base.Initialize();

                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_VIEW_DASHBOARD);

                // Trial days are fetched only for device-registered trial states, active or
                // expired; other access states skip the call.
                if (AccessMode != null && (AccessMode.AccessState == AccessStateEnum.DeviceRegisteredTrial || AccessMode.AccessState == AccessStateEnum.DeviceRegisteredTrialExpired))
                {
                    TrialDaysApiModel trialDaysModel = await DataManager.GetRegistrationTrialDays();
                    if (trialDaysModel != null)
                    {
                        AccessMode.TrialDays = trialDaysModel;
                        // AccessMode is changed in place, so the change has to be announced by
                        // hand.
                        await RaisePropertyChanged(nameof(AccessMode));
                    }
                    else
                        hadErrors = true;
                }

                ObservableRangeCollection<BaseItemsGroup> classesGroup = new ObservableRangeCollection<BaseItemsGroup>();
                (List<ClassCategoryModel> classCategories, List<ProgramCategoryModel> programCategories) = await DataManager.GetHomePageData();
                // A missing list marks the load as failed, but the other list is still shown; for
                // example, class categories with null programs give a page with class rows and no
                // program rows.
                if (classCategories == null || programCategories == null)
                    hadErrors = true;

                if (classCategories != null)
                {
                    foreach (ClassCategoryModel classCategory in classCategories)
                    {
                        classesGroup.Add(new BaseItemsGroup(new ObservableRangeCollection<BaseContentModel>(classCategory.Classes), classCategory.CategoryTitle, BaseItemType.Class, classCategory.MediaFilter));
                    }
                    // When class categories are null, ClassesGroup keeps its previous value; the
                    // second loop below runs under the same null check, so it only reads
                    // ClassesGroup after it was set here.
                    ClassesGroup = classesGroup;
                }

                if (programCategories != null)
                {
                    ObservableRangeCollection<BaseItemsGroup> programsGroup = new ObservableRangeCollection<BaseItemsGroup>();
                    foreach (ProgramCategoryModel programCategory in programCategories)
                    {
                        // Program groups carry no media filter, unlike class groups, which keep
                        // their category's MediaFilter.
                        programsGroup.Add(new BaseItemsGroup(new ObservableRangeCollection<BaseContentModel>(programCategory.Programs), programCategory.CategoryName, BaseItemType.Program, null));
                    }
                    ProgramsGroup = programsGroup;
                }

                // A value of -1 in MinLength or MaxLength means that end of the range is open;
                // SelectTimeFilterCommand leaves the matching FilterModel field unset for it.
                List<TimeFilterOption> timeFilterOptions = new List<TimeFilterOption>()
                {
                    new TimeFilterOption()
                    {
                        Title = "5 mins",
                        MaxLength = 10,
                        MinLength = -1
                    },

                    new TimeFilterOption()
                    {
                        Title = "20-30 mins",
                        MaxLength = 30,
                        MinLength = 20
                    },
                    new TimeFilterOption()
                    {
                        Title = "30-45 mins",
                        MaxLength = 45,
                        MinLength = 30
                    },
                    new TimeFilterOption()
                    {
                        Title = "45-60 mins",
                        MaxLength = 60,
                        MinLength = 45
                    },
                    new TimeFilterOption()
                    {
                        Title = "<1 hour",
                        MaxLength = -1,
                        MinLength = 60
                    }
                };

                TimeFilter = new TimeFilter()
                {
                    SelectTimeFilterCommand = SelectTimeFilterCommand,
                    TimeFilterOptions = timeFilterOptions
                };

                GoalItemsFilter = new GoalItemsFilter()
                {
                    GoalItems = GoalItemsHelper.Items,
                    NavigateToGoalCommand = new MvxAsyncCommand<GoalItemModel>(async (item) => await NavigateToAllClassesWithCategoryId(categoryId: item.CategoryId, categoryTitle: item.CategoryName))
                };

                // Written to the field rather than the Items setter, so no notification fires
                // while the list is half built; RaisePropertyChanged below announces the finished
                // list.
                _items = new List<object>();
                if (TimeFilter != null)
					_items.Add(TimeFilter);

				if (GoalItemsFilter != null)
					_items.Add(GoalItemsFilter);
				
                if (classCategories != null)
                {
					foreach (ClassCategoryModel classCategory in classCategories)
					{
						// Groups are looked up again by title so Items follows the server's
						// category order; categories that share a title both resolve to the first
						// group with that title.
						BaseItemsGroup classesGroupResult = ClassesGroup.FirstOrDefault(i => i.Title == classCategory.CategoryTitle);
						if (classesGroupResult != null)
							_items.Add(classesGroupResult);
					}
				}
                if (programCategories != null)
                {
					foreach (ProgramCategoryModel programCategory in programCategories)
					{
						BaseItemsGroup programsGroupResult = ProgramsGroup.FirstOrDefault(i => i.Title == programCategory.CategoryName);
						if (programsGroupResult != null)
							_items.Add(programsGroupResult);
					}
				}

                // The type test is exact, so only entries whose runtime type is BaseItemsGroup
                // receive the shared NavigateCommand.
                foreach (var item in _items.Where(i => i.GetType() == typeof(BaseItemsGroup)).Cast<BaseItemsGroup>())
                {
                    item.NavigateCommand = NavigateCommand;
                }

                await RaisePropertyChanged(nameof(Items));

                // Reached only when no exception occurred, so either an exception or a soft
                // failure leaves the flag as it was.
                if (!hadErrors)
                    _initializedWithoutErrors = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                // Runs on success and failure alike, keeping the loading state up about 300 ms
                // longer before clearing it.
                await Task.Delay(300);
                IsLoading = false;
            }
        }

        private IAsyncCommand<BaseContentModel> _navigateCommand;
        public IAsyncCommand<BaseContentModel> NavigateCommand => _navigateCommand ?? (_navigateCommand = new AsyncCommand<BaseContentModel>(async (item) =>
        {
            // Programs are passed as the navigation parameter itself, classes inside a dictionary
            // under ConstantHelper.ClassParameter; any other content type is ignored.
            if (item is ProgramModel program)
            {
                await _navigationService.Navigate<ProgramDetailsPageViewModel, ProgramModel>(program);
            }
            else if (item is ClassModel _class)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();

                parameters.Add(ConstantHelper.ClassParameter, _class);

                await _navigationService.Navigate<ClassDetailsPageViewModel, Dictionary<string, object>>(parameters);
            }
        }));

        private IMvxAsyncCommand<TimeFilterOption> _selectTimeFilterCommand;
        public IMvxAsyncCommand<TimeFilterOption> SelectTimeFilterCommand => _selectTimeFilterCommand ?? (_selectTimeFilterCommand = new MvxAsyncCommand<TimeFilterOption>(async (item) =>
        {
            // Example: "20-30 mins" gives MinLength 20 and MaxLength 30, "<1 hour" gives MinLength
            // 60 with MaxLength unset, and "5 mins" sets only MaxLength 10.
            FilterModel filter = new FilterModel();

            if (item.MinLength != -1)
            {
                filter.MinLength = item.MinLength;
            }

            if (item.MaxLength != -1)
            {
                filter.MaxLength = item.MaxLength;
            }

            // Clearing before saving makes the new time range replace any earlier all-classes
            // filter rather than add to it.
            DataManager.ClearClassesFilter();
            DataManager.SaveAllClassesFilterState(filter);

            await _navigationService.NavigateFromMenuAsync<AllClassesFragmentViewModel>();
        }));

        private async Task NavigateToAllClassesWithCategoryId(int categoryId = -1, string categoryTitle = null, MediaFilterModel mediaFilter = null)
        {
            // A category id of 0 or more with a non-empty title goes through the server's filter
            // lists; otherwise the filter is cleared and only the optional media switches are
            // saved. The goal command passes the goal's id and name, so goals take this first
            // branch when both are valid.
            if (categoryId > -1 && !string.IsNullOrEmpty(categoryTitle))
            {
                bool navigated = false;
                // The callback can run more than once; navigated lets only the first complete
                // filter result save state and navigate, while incomplete results only show
                // loading until a complete one arrives.
                DataManager.GetFilters(async (filter) =>
                {
                    if (!navigated)
                    {
                        if (filter != null && filter.FilterFocuseGroups != null && filter.FilterCategories != null)
                        {
                            navigated = true;
                            // Option ids are strings, so the id is formatted for comparison; id 7
                            // matches an option whose Id is "7".
                            string keyCategoryId = $"{categoryId}";

                            DataManager.ClearClassesFilter();
                            FilterOptionItemModel filterOption = null;
                            FilterModel filterModel = new FilterModel();
                            foreach (var filterCategory in filter.FilterCategories)
                            {
                                // Categories are searched first and the first match wins; focus
                                // groups are searched only when no category holds the id.
                                filterOption = filterCategory.FilterOptions.FirstOrDefault(item => item.Id == keyCategoryId);
                                if (filterOption != null)
                                {
                                    filterModel.FilterCategories = new ObservableRangeCollection<FilterItemModel>()
                                    {
                                        new FilterItemModel()
                                        {
                                            Type = filterCategory.Type,
                                            FilterText = filterCategory.FilterText,
                                            FilterOptions = new List<FilterOptionItemModel>()
                                            {
                                                filterOption
                                            }
                                        }
                                    };
                                    break;
                                }
                            }

                            if (filterOption == null)
                            {
                                foreach (var filterCategory in filter.FilterFocuseGroups)
                                {
                                    filterOption = filterCategory.FilterOptions.FirstOrDefault(item => item.Id == keyCategoryId);
                                    if (filterOption != null)
                                    {
                                        filterModel.FilterFocuseGroups = new List<FilterCategoryModel>()
                                        {
                                            new FilterCategoryModel()
                                            {
                                                Title = filterCategory.Title,
                                                FilterOptions = new List<FilterOptionItemModel>()
                                                {
                                                    filterOption
                                                }
                                            }
                                        };
                                        break;
                                    }
                                }
                            }

                            if (filterOption != null)
                                filterOption.IsSelected = true;
                            else
                            {
                                // When neither list contains the id, a focus-group entry with no
                                // title is built from the given id and title, so the all-classes
                                // screen still filters by it.
                                filterModel.FilterFocuseGroups = new List<FilterCategoryModel>() { new FilterCategoryModel() { FilterOptions = new List<FilterOptionItemModel>() { new FilterOptionItemModel() { Id = keyCategoryId, Title = categoryTitle, IsSelected = true } } } };
                            }


                            DataManager.SaveAllClassesFilterState(filterModel);
                            
                            // Loading is cleared here because an earlier incomplete result may
                            // have set it.
                            IsLoading = false;

                            await _navigationService.NavigateFromMenuAsync<AllClassesFragmentViewModel>();
                        }
                        else if (!navigated)
                        {
                            IsLoading = true;
                        }
                    }
                }, targetType: Core.Models.Enums.FilterTargetTypeEnum.AllClasses);
            }
            else
            {
                // This branch clears the filter even when no media filter is given, so all-classes
                // then opens unfiltered.
                DataManager.ClearClassesFilter();
                if (mediaFilter != null)
                {
                    FilterModel filter = new FilterModel()
                    {
                        IncludeAudioWithSlides = mediaFilter.FilterIncludeAudioWithSlides,
                        IncludeAudio = mediaFilter.FilterIncludeAudio,
                        IncludeVideo = mediaFilter.FilterIncludeVideo
                    };

                    DataManager.SaveAllClassesFilterState(filter);
                }

                await _navigationService.NavigateFromMenuAsync<AllClassesFragmentViewModel>();
            }
        }

    }
}
