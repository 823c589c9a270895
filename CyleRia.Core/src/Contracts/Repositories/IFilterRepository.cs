/*
 * Persists sort options plus filter parameters, options and saved state. Every filter call and the
 * sort-option state update take a FilterTargetTypeEnum, while InsertOrUpdateFilterOptions takes a
 * FilterSetApiModel alone.
 */
using System.Collections.Generic;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Contracts.Repositories
{
    public interface IFilterRepository
    {
        /// <summary>
        /// Reading and inserting sort options takes no target type, unlike
        /// UpdateSortingOptionState.
        /// </summary>
        List<SortOptionDbModel> GetSortingOptions();

        void InsertOrUpdateSortingOptions(List<SortOptionDbModel> sortOptions);

        FilterParametersDbModel GetFilterParameters(FilterTargetTypeEnum targetType);

        List<FilterOptionItemDbModel> GetFilterOptions(FilterTargetTypeEnum targetType, bool selectedOnly = false);

        void SaveFilterState(FilterModel filter, FilterTargetTypeEnum targetType);

        void InsertOrUpdateFilterOptions(FilterSetApiModel filterSet);

        void UpdateSortingOptionState(SortOptionModel sortOption, FilterTargetTypeEnum targetType);
    }
}
