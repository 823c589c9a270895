/*
 * Checks FilterModel's length bounds and how the mapper turns a model into the class filter
 * request body. The first test steps MinLength and MaxLength through unset, one-sided, two-sided
 * and crossing values, reading LengthString after each step. The second builds a model that mixes
 * chosen and unchosen options across its categories and focus groups, then checks which ids land
 * in each list of the body. It also maps a null model to see what defaults the body carries.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRia.Core.Helpers.Mappers;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using MvvmHelpers;
using Xunit;

namespace CyleRia.Tests.Rules
{
    // The class filter rules All classes rests on: Core's FilterModel length bounds and FilterMapper's request body.
    public class ClassFilterRuleTests
    {
        /// <summary>
        /// Builds a category of the given kind whose options are all selected, so any id added
        /// later without IsSelected stands out as unchosen.
        /// </summary>
        static FilterItemModel Category(FilterType type, params string[] ids) => new FilterItemModel
        {
            Type = type,
            FilterOptions = ids.Select(id => new FilterOptionItemModel { Id = id, IsSelected = true }).ToList()
        };

        [Fact]
        public void LengthBounds_KeepMinNotAboveMax_AndTellTheSummary()
        {
            // A fresh model has both bounds unset (the later asserts read unset as -1), and its
            // summary is just the dash.
            var filter = new FilterModel();
            Assert.Equal(" —", filter.LengthString);
            filter.MinLength = 10;
            Assert.Equal("At least 10 min", filter.LengthString);
            filter.MaxLength = 30;
            Assert.Equal("from 10 min — till 30 min", filter.LengthString);
            filter.MinLength = 45;                       // a lower bound above the upper one drops the upper one
            Assert.Equal((45, -1), (filter.MinLength, filter.MaxLength));
            filter.MaxLength = 20;                       // and an upper bound below the lower one drops the lower one
            Assert.Equal((-1, 20), (filter.MinLength, filter.MaxLength));
            // With only the upper bound left, at 20, the summary switches to the "Up to" form.
            Assert.Equal("Up to 20 min", filter.LengthString);
        }

        [Fact]
        public void RequestBody_PutsEachKindsChosenIdsInItsList_AndOnlySetBounds()
        {
            // Style carries two chosen ids and the other three kinds one each; the two focus
            // groups have separate titles but both feed the single Focuses list.
            var filter = new FilterModel
            {
                FilterCategories = new ObservableRangeCollection<FilterItemModel>
                {
                    Category(FilterType.Style, "6", "23"), Category(FilterType.Teacher, "301"),
                    Category(FilterType.Level, "401"), Category(FilterType.Intensity, "501")
                },
                FilterFocuseGroups = new List<FilterCategoryModel>
                {
                    new FilterCategoryModel { Title = "Goals", FilterOptions = Category(FilterType.Focus, "118").FilterOptions },
                    new FilterCategoryModel { Title = "Body Areas", FilterOptions = Category(FilterType.Focus, "137").FilterOptions }
                },
                MaxLength = 30,
                KeywordSearch = "hatha"
            };

            filter.FilterCategories[0].FilterOptions.Add(new FilterOptionItemModel { Id = "7" });           // shown, not chosen
            // The second focus group gets an unselected 140 that must not reach the body.
            filter.FilterFocuseGroups[1].FilterOptions.Add(new FilterOptionItemModel { Id = "140" });

            var body = filter.FilterModelToClassFiltersApiModel(favoritesOnly: false);

            Assert.Equal(new[] { "6", "23" }, body.Styles);
            Assert.Equal(new[] { "301" }, body.Teachers);
            Assert.Equal(new[] { "401" }, body.Levels);
            Assert.Equal(new[] { "501" }, body.Intensities);
            // Focus ids from both groups are merged in group order, 118 then 137, and the
            // unselected 140 is left out.
            Assert.Equal(new[] { "118", "137" }, body.Focuses);
            // Only MaxLength was set, so the minimum comes out null in the body rather than -1.
            Assert.Null(body.MinimumLengthMins);
            Assert.Equal(30, body.MaximumLengthMins);
            Assert.Equal("hatha", body.KeywordSearch);
            Assert.True(body.IncludeAudio && body.IncludeVideo && body.IncludeAudioWithSlides);

            // A null model still maps to a body with empty lists, FavoritesOnly taken from the
            // argument, and all three media kinds included.
            var none = ((FilterModel)null).FilterModelToClassFiltersApiModel(favoritesOnly: true);
            Assert.Empty(none.Styles);
            Assert.True(none.FavoritesOnly && none.IncludeAudio && none.IncludeVideo && none.IncludeAudioWithSlides);
        }
    }
}
