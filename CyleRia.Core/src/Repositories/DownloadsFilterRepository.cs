/*
 * Stores the filter state of the downloads list in Realm as one parameters record and a flat list
 * of option items. SaveFilterState writes both from a FilterModel through FilterMapper.
 * InsertOrUpdateFilterOptions rebuilds the option list from server data and keeps each option's
 * IsSelected from the stored option with the same Id.
 */
using Realms;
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
    public class DownloadsFilterRepository : RepositoryBase, IDownloadsFilterRepository
    {
        public DownloadsFilterParametersDbModel GetFilterParameters()
        {
            // Returns null when nothing has been saved. SaveFilterState keeps at most one record.
            return DbInstanse.All<DownloadsFilterParametersDbModel>().FirstOrDefault();
        }

        public List<DownloadsFilterOptionItemDbModel> GetFilterOptions(bool selectedOnly = false)
        {
            LogHelper.Debug("Started");
            if (selectedOnly)
            {
                // This returns early, so the closing debug log is skipped on this path.
                return DbInstanse.All<DownloadsFilterOptionItemDbModel>().Where(o => o.IsSelected == true).ToList();
            }
            var list = DbInstanse.All<DownloadsFilterOptionItemDbModel>().ToList();
            LogHelper.Debug("Finished");

            return list;
        }

        public void SaveFilterState(FilterModel filter)
        {
            LogHelper.Debug("Started");
            if (filter == null)
            {
                // A null filter leaves the stored state unchanged.
                return;
            }

            // update Parameters
            DbInstanse.Write(() =>
            {
                // Clearing the table before adding keeps exactly one parameters record.
                DbInstanse.RemoveAll<DownloadsFilterParametersDbModel>();
                DbInstanse.Add(FilterMapper.FilterModelToDownloadsFilterParametersDbModel(filter));
            });

            // Update Items
            var allOptions = FilterMapper.FilterModelToDownloadsFilterOptionsItemDbModel(filter);
            // This is a separate transaction, so the parameters above are already committed if
            // this one fails.
            DbInstanse.Write(() =>
            {
                foreach (var i in allOptions)
                {
                    // These are upserts, so stored options missing from the filter remain.
                    DbInstanse.Add(i, update: true);
                }
            });
            LogHelper.Debug("Finished");
        }

        public void InsertOrUpdateFilterOptions(FilterSetApiModel filterSet)
        {
            LogHelper.Debug("Started");
            if (filterSet == null)
                return;

            // Get all selected old
            var allOptionsOld = DbInstanse.All<DownloadsFilterOptionItemDbModel>().ToList();
            // Populate current data with new server data
            var allOptionsNew = new List<DownloadsFilterOptionItemDbModel>();
            // The order of these calls sets the order of the rebuilt list: styles, teachers,
            // levels, intensities, then focuses.
            AddOptions(allOptionsOld, allOptionsNew, FilterType.Style, filterSet.Styles);
            AddOptions(allOptionsOld, allOptionsNew, FilterType.Teacher, filterSet.Teachers);
            AddOptions(allOptionsOld, allOptionsNew, FilterType.Level, filterSet.Levels);
            AddOptions(allOptionsOld, allOptionsNew, FilterType.Intensity, filterSet.Intensities);
            // Focus options come in groups. Each item is stored flat, with its group's
            // CategoryName.
            foreach (var f in filterSet.Focuses)
            {
                AddOptions(allOptionsOld, allOptionsNew, FilterType.Focus, f.FilterItems, category: f.CategoryName);
            }

            DbInstanse.Write(() =>
            {
                // Clearing first drops options the server no longer sends. Selections survive
                // because allOptionsOld was read before this transaction.
                DbInstanse.RemoveAll<DownloadsFilterOptionItemDbModel>();
                foreach (var i in allOptionsNew)
                {
                    DbInstanse.Add(i, update: true);
                }
            });
            LogHelper.Debug("Finished");

        }

        private void AddOptions(List<DownloadsFilterOptionItemDbModel> allOptionsOld, List<DownloadsFilterOptionItemDbModel> allOptionsNew, FilterType filterType, List<FilterItemApiModel> items, string category = null)
        {
            LogHelper.Debug("Started");
            foreach (var option in items)
            {
                // The match uses Id alone, and the first stored match wins. For example, a stored
                // selected option with Id 5 makes the new option with Id 5 selected.
                var filterItemFounded = allOptionsOld.FirstOrDefault(i => i.Id == option.ID);
                allOptionsNew.Add(new DownloadsFilterOptionItemDbModel
                {
                    Type = (int)filterType,
                    Id = option.ID,
                    Category = category,
                    FilterItemName = option.FilterItemName,
                    IsSelected = filterItemFounded != null && filterItemFounded.IsSelected
                });
            }
            LogHelper.Debug("Finished");
        }
    }
}
