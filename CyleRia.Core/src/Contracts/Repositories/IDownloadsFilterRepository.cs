/*
 * Stores the downloads filter: parameters, option items optionally limited to selected ones,
 * saving a FilterModel's state, and inserting or updating options from a FilterSetApiModel.
 */
using System.Collections.Generic;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Contracts.Repositories
{
    public interface IDownloadsFilterRepository
    {
        DownloadsFilterParametersDbModel GetFilterParameters();

        List<DownloadsFilterOptionItemDbModel> GetFilterOptions(bool selectedOnly = false);

        void SaveFilterState(FilterModel filter);

        void InsertOrUpdateFilterOptions(FilterSetApiModel filterSet);
    }
}
