/*
 * Persists sorting options, filter parameters and filter option selections in a Realm database,
 * with separate option tables for the all-classes and favorites views. Server data enters through
 * InsertOrUpdateSortingOptions and InsertOrUpdateFilterOptions, which carry the user's stored
 * selections onto the incoming rows before writing them. User choices are written back through
 * SaveFilterState and UpdateSortingOptionState and read through the Get methods. The target type
 * picks the table or flag: AllClasses uses the plain table or IsActiveForAllClasses, and Favorites
 * uses the favorites table or IsActiveForFavorites.
 */
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRia.Core.Contracts.Repositories;
using CyleRia.Core.Helpers;
using CyleRia.Core.Helpers.Mappers;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Repositories
{
    public class FilterRepository : RepositoryBase, IFilterRepository
    {
        /// <summary>
        /// Upserts server-supplied sort options without losing which option the user had active for
        /// each view.
        /// </summary>
        public void InsertOrUpdateSortingOptions(List<SortOptionDbModel> sortOptions)
        {
            LogHelper.Debug("Started");
            var currentSortings = DbInstanse.All<SortOptionDbModel>();

            if (currentSortings != null)
            {
                // Each stored option copies its two active flags onto the incoming option with the
                // same SortType. Incoming options with no stored match keep their own flags, and
                // stored options absent from the input stay in the database.
                foreach (SortOptionDbModel sortOptionDB in currentSortings)
                {
                    SortOptionDbModel sortOptionSelected = sortOptions.FirstOrDefault(i => i.SortType == sortOptionDB.SortType);

                    if (sortOptionSelected != null)
                    {
                        sortOptionSelected.IsActiveForAllClasses = sortOptionDB.IsActiveForAllClasses;
                        sortOptionSelected.IsActiveForFavorites = sortOptionDB.IsActiveForFavorites;
                    }
                }
            }

            // Add with update set to true overwrites a row that shares the primary key instead of
            // failing on the duplicate.
            DbInstanse.Write(() =>
            {
                foreach (SortOptionDbModel sortOption in sortOptions)
                {
                    DbInstanse.Add(sortOption, true);
                }
            });

            LogHelper.Debug("Finished");
        }

        /// <summary>
        /// Materializes every stored sort option into a list; UpdateSortingOptionState edits these
        /// objects inside a write transaction, which persists the change.
        /// </summary>
        public List<SortOptionDbModel> GetSortingOptions()
        {
            LogHelper.Debug("Started");

            var sortingOptions = DbInstanse.All<SortOptionDbModel>().ToList();

            LogHelper.Debug("Finished");

            return sortingOptions;
        }

        /// <summary>
        /// Target types are stored as their int value. Returns the first row for the target, or
        /// null when none has been saved.
        /// </summary>
        public FilterParametersDbModel GetFilterParameters(FilterTargetTypeEnum targetType)
        {
            LogHelper.Debug("Started");

            var parametersItems = DbInstanse.All<FilterParametersDbModel>()
                                            .FirstOrDefault(p => p.FilterTargetType == (int)targetType);


            LogHelper.Debug("Finished");

            return parametersItems;
        }

        /// <summary>
        /// Any target other than AllClasses reads the favorites table and converts its rows to the
        /// all-classes type, so callers get one return type for both tables.
        /// </summary>
        public List<FilterOptionItemDbModel> GetFilterOptions(FilterTargetTypeEnum targetType, bool selectedOnly = false)
        {
            LogHelper.Debug();

            // With selectedOnly set, only rows whose IsSelected is true are returned.
            if (selectedOnly)
            {
                if (targetType == FilterTargetTypeEnum.AllClasses)
                {
                    return DbInstanse.All<FilterOptionItemDbModel>().Where(o => o.IsSelected == true).ToList();
                }
                else
                {
                    return DbInstanse.All<FavoritesFilterOptionItemDbModel>()
                                    .Where(o => o.IsSelected == true).ToList()
                                    .FavoriteFilterOptionItemsDbModelToFilterOptionItemsDbModel();
                }
            }

            if (targetType == FilterTargetTypeEnum.AllClasses)
            {
                return DbInstanse.All<FilterOptionItemDbModel>().ToList();
            }

            return DbInstanse.All<FavoritesFilterOptionItemDbModel>().ToList().FavoriteFilterOptionItemsDbModelToFilterOptionItemsDbModel();
        }

        /// <summary>
        /// Saves both the filter parameters and the per-option selections for one target; a null
        /// filter writes nothing.
        /// </summary>
        public void SaveFilterState(FilterModel filter, FilterTargetTypeEnum targetType)
        {
            LogHelper.Debug("Started");

            if (filter == null)
            {
                return;
            }

            FilterParametersDbModel parametersItem = filter.FilterModelToFilterParametersDbModel();
            // Set after mapping, so the upserted parameters row carries the target that
            // GetFilterParameters looks it up by.
            parametersItem.FilterTargetType = (int)targetType;

            DbInstanse.Write(() =>
            {
                DbInstanse.Add(parametersItem, true);
            });

            // The options go to the table that matches the target, in a second write transaction
            // after the parameters row.
            if (targetType == FilterTargetTypeEnum.AllClasses)
            {
                SaveFilterState(filter.FilterModelToFilterOptionsItemDbModel());
            }
            else
            {
                SaveFilterState(filter.FilterModelToFavoriteFilterOptionsItemDbModel());
            }

            LogHelper.Debug("Finished");
        }

        /// <summary>
        /// Upserts each option. Rows missing from the list are kept, whereas
        /// InsertOrUpdateFilterOptions clears the table first.
        /// </summary>
        private void SaveFilterState<T>(List<T> allOptions) where T : RealmObject
        {
            LogHelper.Debug("Started");

            DbInstanse.Write(() =>
            {
                foreach (T optionItem in allOptions)
                {
                    DbInstanse.Add(optionItem, true);
                }
            });

            LogHelper.Debug("Finished");
        }

        /// <summary>
        /// Rebuilds both option tables from the same server filter set, and each table keeps its
        /// own selections.
        /// </summary>
        public void InsertOrUpdateFilterOptions(FilterSetApiModel filterSet)
        {
            LogHelper.Debug("Started");
            InsertOrUpdateFilterOptions<FilterOptionItemDbModel>(filterSet);
            InsertOrUpdateFilterOptions<FavoritesFilterOptionItemDbModel>(filterSet);
            LogHelper.Debug("Finished");
        }

        private void InsertOrUpdateFilterOptions<T>(FilterSetApiModel filterSet) where T : RealmObject
        {
            if (filterSet == null)
            {
                return;
            }

            // The snapshot is taken outside the write so old selections can be read. The new rows
            // are built from it before RemoveAll deletes these objects.
            var allOptions = DbInstanse.All<T>().ToList();

            List<T> allOptionsNew = new List<T>();

            // Each call returns a fresh list, so the result must be reassigned. Rows are added in
            // order: styles, teachers, levels, intensities, then each focus category tagged with
            // its category name.
            allOptionsNew = AddOptions(allOptions, allOptionsNew, FilterType.Style, filterSet.Styles);
            allOptionsNew = AddOptions(allOptions, allOptionsNew, FilterType.Teacher, filterSet.Teachers);
            allOptionsNew = AddOptions(allOptions, allOptionsNew, FilterType.Level, filterSet.Levels);
            allOptionsNew = AddOptions(allOptions, allOptionsNew, FilterType.Intensity, filterSet.Intensities);

            foreach (FilterCategoryApiModel category in filterSet.Focuses)
            {
                allOptionsNew = AddOptions(allOptions, allOptionsNew, FilterType.Focus, category.FilterItems, category.CategoryName);
            }

            DbInstanse.Write(() =>
            {
                // Clearing first drops options the server no longer sends. The rebuilt rows
                // already hold the selection carried over by Id.
                DbInstanse.RemoveAll<T>();

                foreach (T optionItem in allOptionsNew)
                {
                    DbInstanse.Add(optionItem, true);
                }
            });
        }

        /// <summary>
        /// Dispatches on T at run time: the favorites type goes to AddFavoritesOptions, and any
        /// other T is cast to the all-classes type. The casts and ToList copy the lists, so the
        /// caller's allOptionsNew is left unchanged and the returned list must be used.
        /// </summary>
        private List<T> AddOptions<T>(List<T> allOptionsOld, List<T> allOptionsNew, FilterType filterType, List<FilterItemApiModel> items, string category = null)
        {
            if (typeof(T) == typeof(FavoritesFilterOptionItemDbModel))
            {
                return AddFavoritesOptions(allOptionsOld.Cast<FavoritesFilterOptionItemDbModel>().ToList(), allOptionsNew.Cast<FavoritesFilterOptionItemDbModel>().ToList(), filterType, items, category).Cast<T>().ToList();
            }

            return AddAllClassesOptions(allOptionsOld.Cast<FilterOptionItemDbModel>().ToList(), allOptionsNew.Cast<FilterOptionItemDbModel>().ToList(), filterType, items, category).Cast<T>().ToList();
        }

        private List<FavoritesFilterOptionItemDbModel> AddFavoritesOptions(List<FavoritesFilterOptionItemDbModel> allOptionsOld, List<FavoritesFilterOptionItemDbModel> allOptionsNew, FilterType filterType, List<FilterItemApiModel> items, string category = null)
        {
            // The old selection is matched by Id alone, across all filter types and categories.
            // For example, a stored selected row with Id 5 makes the new Id 5 row selected, while
            // an Id never seen before starts unselected.
            foreach (FilterItemApiModel option in items)
            {
                FavoritesFilterOptionItemDbModel oldOption = allOptionsOld.FirstOrDefault(i => i.Id == option.ID);

                // Unlike the all-classes rows, favorites rows carry no ImageUrl.
                allOptionsNew.Add(new FavoritesFilterOptionItemDbModel()
                {
                    Type = (int)filterType,
                    Id = option.ID,
                    Category = category,
                    FilterItemName = option.FilterItemName,
                    IsSelected = oldOption != null && oldOption.IsSelected,
                });
            }

            return allOptionsNew;
        }

        private List<FilterOptionItemDbModel> AddAllClassesOptions(List<FilterOptionItemDbModel> allOptionsOld, List<FilterOptionItemDbModel> allOptionsNew, FilterType filterType, List<FilterItemApiModel> items, string category = null)
        {
            foreach (FilterItemApiModel option in items)
            {
                // Uses the same Id-only match as AddFavoritesOptions: the first stored row with
                // that Id decides IsSelected.
                FilterOptionItemDbModel oldOption = allOptionsOld.FirstOrDefault(i => i.Id == option.ID);

                allOptionsNew.Add(new FilterOptionItemDbModel()
                {
                    Type = (int)filterType,
                    Id = option.ID,
                    Category = category,
                    FilterItemName = option.FilterItemName,
                    IsSelected = oldOption != null && oldOption.IsSelected,
                    ImageUrl = option.ImageUrl
                });
            }

            return allOptionsNew;
        }

        /// <summary>
        /// Moves the active sort for one target to the option with the given SortType and leaves
        /// the other target's flag untouched.
        /// </summary>
        public void UpdateSortingOptionState(SortOptionModel sortOption, FilterTargetTypeEnum targetType)
        {
            LogHelper.Debug("Started");

            List<SortOptionDbModel> originalOptions = GetSortingOptions();

            SortOptionDbModel currentSelected = null;

            SortOptionDbModel newSelected = originalOptions.FirstOrDefault(s => s.SortType == sortOption.SortType);

            // The flags change inside Write because these are live database objects. A target that
            // is neither AllClasses nor Favorites changes nothing.
            DbInstanse.Write(() =>
            {
                if (targetType == FilterTargetTypeEnum.AllClasses)
                {
                    // Only the first active option is cleared, which keeps at most one option
                    // active per target as long as that already held. With A active and B chosen,
                    // A becomes false and B true; choosing A again clears A and then sets it back
                    // to true.
                    currentSelected = originalOptions.FirstOrDefault(s => s.IsActiveForAllClasses == true);

                    if (currentSelected != null)
                    {
                        currentSelected.IsActiveForAllClasses = false;
                    }

                    newSelected.IsActiveForAllClasses = true;
                }
                else if (targetType == FilterTargetTypeEnum.Favorites)
                {
                    currentSelected = originalOptions.FirstOrDefault(s => s.IsActiveForFavorites == true);

                    if (currentSelected != null)
                    {
                        currentSelected.IsActiveForFavorites = false;
                    }

                    newSelected.IsActiveForFavorites = true;
                }

            });

            LogHelper.Debug("Finished");
        }
    }
}
