/*
 * Converts filter state between four shapes: the API filter set, the view-side FilterModel,
 * database rows, and the API request model. An API filter set becomes a FilterModel with one typed
 * category each for Style, Teacher, Level and Intensity, plus titled focus groups. For storage, a
 * FilterModel splits into a parameters row (lengths, media flags, keyword) and a flat list of
 * option rows with an int Type, where focus rows carry their group title in Category. The
 * database-to-view methods rebuild the model from those rows and write into a FilterModel passed
 * in, then return that same instance, so parameters and options can be applied one after the
 * other. Favorites and downloads variants reuse the same row layout with fewer fields, and sort
 * options have their own small conversions.
 */
using System.Linq;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Helpers.Mappers
{
    public static class FilterMapper
    {
        //Api model to View model
        public static FilterModel FilterSetModelApiToFilterModel(this FilterSetApiModel apiModel)
        {
            // A null API model gives a null FilterModel rather than an empty one, so callers must
            // check the result.
            if (apiModel == null)
            {
                return null;
            }

            var filter = new FilterModel();

            filter.FilterCategories = new MvvmHelpers.ObservableRangeCollection<FilterItemModel>();

            // Categories are appended in this order, but FilterModelToClassFiltersApiModel looks
            // them up by Type, not by position. Each of these lists must be non-null because
            // InitCategoryOptions enumerates it with Select.
            InitCategoryOptions(FilterType.Style, apiModel.Styles, filter);
            InitCategoryOptions(FilterType.Teacher, apiModel.Teachers, filter);
            InitCategoryOptions(FilterType.Level, apiModel.Levels, filter);
            InitCategoryOptions(FilterType.Intensity, apiModel.Intensities, filter);


            //Handle the Filter Groups as they have a title

            //take the raw filter response and list all of the groups, taking ONLY the top level of the group
            filter.FilterFocuseGroups = apiModel.Focuses.Select(g => new FilterCategoryModel()
            {
                Title = g.CategoryName
                ,
                //pass the filter options by mapping the raw data to the required inherited FilterOptionItemModel
                FilterOptions = g.FilterItems.Select(o => new FilterOptionItemModel()
                    {
                        Title = o.FilterItemName,
                        Id = o.ID,
                        ImageUrl = o.ImageUrl
                    })
                    .ToList()
            }).ToList();

            // IsSelected is never assigned in this method, so every option keeps whatever default
            // FilterOptionItemModel gives it. Saved selections are applied later from database
            // rows.
            return filter;
        }

        /// <summary>
        /// Appends exactly one FilterItemModel for the given type, so filter.FilterCategories must
        /// already exist. ToList copies the projected options straight away, so later changes to
        /// the source sequence do not reach the model.
        /// </summary>
        private static void InitCategoryOptions(FilterType type, System.Collections.Generic.IEnumerable<FilterItemApiModel> options, FilterModel filter)
        {
            //CREATE the filter category container
            filter.FilterCategories.Add(new FilterItemModel()
            {
                Type = type,
                FilterOptions = options.Select(item => new FilterOptionItemModel()
                        {
                            Title = item.FilterItemName,
                            Id = item.ID,
                            ImageUrl = item.ImageUrl
                        })
                        .ToList()
            });
        }


        //Persistent FilterModel from Database to View model
        public static FilterModel FilterParametersDbModelToFilterModel(this FilterParametersDbModel dbModel, FilterModel filter)
        {
            // With a null row the filter is returned unchanged. The nullable media flags fall back
            // to true, so a row with no stored choice includes audio, video and audio with slides.
            // The lengths are copied unchanged; a value of -1 is later treated as no limit.
            if (dbModel != null)
            {
                filter.MaxLength = dbModel.MaximumLength;
                filter.MinLength = dbModel.MinimumLength;
                filter.IncludeAudio = dbModel.IncludedAudio ?? true;
                filter.IncludeVideo = dbModel.IncludeVideo ?? true;
                filter.IncludeAudioWithSlides = dbModel.IncludeAudioWithSlides ?? true;
                filter.KeywordSearch = dbModel.KeywordSearch;
            }

            return filter;
        }

        public static FilterModel FilterOptionsItemDbModelToFilterModel(this System.Collections.Generic.List<FilterOptionItemDbModel> dbOptions, FilterModel filter)
        {
            // The categories collection is replaced only when there is at least one row. With a
            // null or empty list, the categories already on the filter stay as they were. If every
            // row is a Focus row, the categories end up empty.
            if (dbOptions != null && dbOptions.Count > 0)
            {
                filter.FilterCategories = new MvvmHelpers.ObservableRangeCollection<FilterItemModel>();
            }
            // The null-conditional falls back to an empty sequence, so a null list runs the loop
            // zero times. Distinct keeps types in the order they first appear, so rows typed
            // Style, Style, Focus, Teacher give the Style category, then the focus groups, then
            // Teacher.
            foreach (var type in dbOptions?.Select(i => i.Type).Distinct() ?? Enumerable.Empty<int>())
            {
                // Where is deferred, so this filters dbOptions again each time the sequence is
                // enumerated. Each branch below enumerates it once.
                var options = dbOptions.Where(i => i.Type == type);
                // Every non-focus type becomes one FilterItemModel, with the stored int cast back
                // to FilterType.
                if (type != (int)FilterType.Focus)
                {
                    var filterOptions = new System.Collections.Generic.List<FilterOptionItemModel>();

                    foreach (var s in options)
                    {
                        filterOptions.Add(new FilterOptionItemModel()
                        {
                            Id = s.Id,
                            IsSelected = s.IsSelected,
                            Title = s.FilterItemName,
                            ImageUrl = s.ImageUrl
                        });
                    }
                    filter.FilterCategories.Add(new FilterItemModel()
                    {
                        FilterOptions = filterOptions,
                        Type = (FilterType)type
                    });
                }
                else
                {
                    // Focus rows are grouped by their Category string, so each distinct category
                    // becomes one titled group in first-seen order. This replaces
                    // FilterFocuseGroups completely, but only when Focus rows exist; otherwise the
                    // groups already on the filter are left alone.
                    filter.FilterFocuseGroups = options.GroupBy(p => p.Category, (k, c) => new FilterCategoryModel()
                    {
                        Title = k,
                        FilterOptions = c.Select(cs => new FilterOptionItemModel()
                        {
                            Id = cs.Id,
                            Title = cs.FilterItemName,
                            IsSelected = cs.IsSelected,
                            ImageUrl = cs.ImageUrl
                        }).ToList()
                    }).ToList();
                }

            }
            return filter;
        }

        //Persistent FilterModel from Database to View model
        public static FilterModel DownloadsFilterParametersDbModelToFilterModel(this DownloadsFilterParametersDbModel dbModel, FilterModel filter)
        {
            // Works like FilterParametersDbModelToFilterModel but sets no keyword, so
            // KeywordSearch stays at whatever the filter already holds.
            if (dbModel != null)
            {
                filter.MaxLength = dbModel.MaximumLength;
                filter.MinLength = dbModel.MinimumLength;
                filter.IncludeAudio = dbModel.IncludedAudio ?? true;
                filter.IncludeVideo = dbModel.IncludeVideo ?? true;
                filter.IncludeAudioWithSlides = dbModel.IncludeAudioWithSlides ?? true;
            }

            return filter;
        }

        public static FilterModel DownloadsFilterOptionsItemDbModelToFilterModel(this System.Collections.Generic.List<DownloadsFilterOptionItemDbModel> dbOptions, FilterModel filter)
        {
            // Works like FilterOptionsItemDbModelToFilterModel, except that ImageUrl is never
            // assigned. Options restored from downloads rows come back without images.
            if (dbOptions != null && dbOptions.Count > 0)
            {
                filter.FilterCategories = new MvvmHelpers.ObservableRangeCollection<FilterItemModel>();
            }
            foreach (var type in dbOptions?.Select(i => i.Type).Distinct() ?? Enumerable.Empty<int>())
            {
                var options = dbOptions.Where(i => i.Type == type);
                if (type != (int)FilterType.Focus)
                {
                    var filterOptions = new System.Collections.Generic.List<FilterOptionItemModel>();

                    foreach (var s in options)
                    {
                        filterOptions.Add(new FilterOptionItemModel()
                        {
                            Id = s.Id,
                            IsSelected = s.IsSelected,
                            Title = s.FilterItemName
                        });
                    }
                    filter.FilterCategories.Add(new FilterItemModel()
                    {
                        FilterOptions = filterOptions,
                        Type = (FilterType)type
                    });
                }
                else
                {
                    // Builds the focus groups by Category the same way as the regular rows, again
                    // replacing the groups only when Focus rows are present.
                    filter.FilterFocuseGroups = options.GroupBy(p => p.Category, (k, c) => new FilterCategoryModel()
                    {
                        Title = k,
                        FilterOptions = c.Select(cs => new FilterOptionItemModel()
                        {
                            Id = cs.Id,
                            Title = cs.FilterItemName,
                            IsSelected = cs.IsSelected
                        }).ToList()
                    }).ToList();
                }

            }
            return filter;
        }

        //View model to Api model
        public static ClassFiltersApiModel FilterModelToClassFiltersApiModel(this FilterModel filter, bool favoritesOnly)
        {
            // Always returns a new request object, and FavoritesOnly is set on both paths.
            var classFilters = new ClassFiltersApiModel();

            if (filter != null)
            {
                // Sends the ids of selected options in the first category of the matching type. If
                // the categories are null or no category of that type exists, the property is null
                // rather than an empty list, unlike the null-filter branch below.
                classFilters.Styles = filter.FilterCategories?.FirstOrDefault(c => c.Type == FilterType.Style)?.FilterOptions?.Where(o => o.IsSelected).Select(o => o.Id).ToList();
                classFilters.Teachers = filter.FilterCategories?.FirstOrDefault(c => c.Type == FilterType.Teacher)?.FilterOptions?.Where(o => o.IsSelected).Select(o => o.Id).ToList();
                classFilters.Levels = filter.FilterCategories?.FirstOrDefault(c => c.Type == FilterType.Level)?.FilterOptions?.Where(o => o.IsSelected).Select(o => o.Id).ToList();
                classFilters.Intensities = filter.FilterCategories?.FirstOrDefault(c => c.Type == FilterType.Intensity)?.FilterOptions?.Where(o => o.IsSelected).Select(o => o.Id).ToList();
                // Focus ids are flattened across every group, so the group titles are not sent.
                classFilters.Focuses = filter.FilterFocuseGroups?.SelectMany(g => g.FilterOptions)?.Where(o => o.IsSelected).Select(o => o.Id).ToList();

                // A length of -1 or less means "not set" and leaves the request property
                // untouched. For example, MinLength 0 is sent as 0, while -1 is omitted.
                if (filter.MaxLength > -1)
                {
                    classFilters.MaximumLengthMins = filter.MaxLength;
                }
                if (filter.MinLength > -1)
                {
                    classFilters.MinimumLengthMins = filter.MinLength;
                }

                classFilters.IncludeAudio = filter.IncludeAudio;
                classFilters.IncludeVideo = filter.IncludeVideo;
                classFilters.IncludeAudioWithSlides = filter.IncludeAudioWithSlides;
                classFilters.KeywordSearch = filter.KeywordSearch;
            }
            else
            {
                // A null filter produces empty selection lists with all media types included, and
                // sets no length limits or keyword.
                classFilters.Styles = new System.Collections.Generic.List<string>();
                classFilters.Teachers = new System.Collections.Generic.List<string>();
                classFilters.Levels = new System.Collections.Generic.List<string>();
                classFilters.Intensities = new System.Collections.Generic.List<string>();
                classFilters.Focuses = new System.Collections.Generic.List<string>();
                classFilters.IncludeAudio = true;
                classFilters.IncludeVideo = true;
                classFilters.IncludeAudioWithSlides = true;
            }

            classFilters.FavoritesOnly = favoritesOnly;

            return classFilters;
        }

        //Persistent FilterModel from View model to Database
        public static FilterParametersDbModel FilterModelToFilterParametersDbModel(this FilterModel filter)
        {
            // The filter must be non-null because it is read directly. Unlike the downloads
            // variant, this also stores KeywordSearch.
            return new FilterParametersDbModel()
            {
                MinimumLength = filter.MinLength,
                MaximumLength = filter.MaxLength,
                IncludeVideo = filter.IncludeVideo,
                IncludedAudio = filter.IncludeAudio,
                IncludeAudioWithSlides = filter.IncludeAudioWithSlides,
                KeywordSearch = filter.KeywordSearch
            };
        }

        /// <summary>
        /// Flattens the model into one row per option, whether or not it is selected. Only the four
        /// known category types are written; categories of any other type are skipped. The order is
        /// categories first, then focus groups.
        /// </summary>
        public static System.Collections.Generic.List<FilterOptionItemDbModel> FilterModelToFilterOptionsItemDbModel(this FilterModel filter)
        {
            var filterOptions = new System.Collections.Generic.List<FilterOptionItemDbModel>();
            if (filter.FilterCategories != null)
            {
                foreach (var c in filter.FilterCategories)
                {
                    if (c.Type == FilterType.Teacher || c.Type == FilterType.Style || c.Type == FilterType.Level || c.Type == FilterType.Intensity)
                    {
                        foreach (var o in c.FilterOptions)
                        {
                            filterOptions.Add(new FilterOptionItemDbModel()
                            {
                                Type = (int)c.Type,
                                Id = o.Id,
                                FilterItemName = o.Title,
                                IsSelected = o.IsSelected,
                                ImageUrl = o.ImageUrl
                            });
                        }
                    }
                }
            }

            if (filter.FilterFocuseGroups != null)
            {
                foreach (var g in filter.FilterFocuseGroups)
                {
                    // Each focus row carries its group title as Category, which
                    // FilterOptionsItemDbModelToFilterModel groups on. For example, a group
                    // "Breath" with two options becomes two Focus rows with Category "Breath", and
                    // they read back as one group titled "Breath".
                    foreach (var o in g.FilterOptions)
                    {
                        filterOptions.Add(new FilterOptionItemDbModel()
                        {
                            Type = (int)FilterType.Focus,
                            Id = o.Id,
                            Category = g.Title,
                            FilterItemName = o.Title,
                            IsSelected = o.IsSelected,
                            ImageUrl = o.ImageUrl
                        });
                    }
                }
            }

            return filterOptions;
        }

        /// <summary>
        /// Builds the regular rows first and then converts each one, so favorites rows follow the
        /// same selection and category rules.
        /// </summary>
        public static System.Collections.Generic.List<FavoritesFilterOptionItemDbModel> FilterModelToFavoriteFilterOptionsItemDbModel(this FilterModel filter)
        {
            return FilterModelToFilterOptionsItemDbModel(filter).FilterOptionItemsDbModelToFavoriteFilterOptionItemsDbModel();
        }

        /// <summary>
        /// Converts rows one to one and keeps their order. The list must be non-null.
        /// </summary>
        public static System.Collections.Generic.List<FavoritesFilterOptionItemDbModel> FilterOptionItemsDbModelToFavoriteFilterOptionItemsDbModel(this System.Collections.Generic.List<FilterOptionItemDbModel> filters)
        {
            var filterOptions = new System.Collections.Generic.List<FavoritesFilterOptionItemDbModel>();
            foreach (var filter in filters)
            {
                filterOptions.Add(filter.FilterOptionItemDbModelToFavoriteFilterOptionItemDbModel());
            }

            return filterOptions;
        }

        /// <summary>
        /// ImageUrl is not copied, so favorites rows keep no image. Description is copied even
        /// though FilterModelToFilterOptionsItemDbModel never sets it.
        /// </summary>
        public static FavoritesFilterOptionItemDbModel FilterOptionItemDbModelToFavoriteFilterOptionItemDbModel(this FilterOptionItemDbModel filter)
        {
            return new FavoritesFilterOptionItemDbModel()
            {
                Id = filter.Id,
                Type = filter.Type,
                Category = filter.Category,
                FilterItemName = filter.FilterItemName,
                Description = filter.Description,
                IsSelected = filter.IsSelected,
            };
        }

        /// <summary>
        /// The reverse one-to-one conversion, keeping order. The list must be non-null.
        /// </summary>
        public static System.Collections.Generic.List<FilterOptionItemDbModel> FavoriteFilterOptionItemsDbModelToFilterOptionItemsDbModel(this System.Collections.Generic.List<FavoritesFilterOptionItemDbModel> filters)
        {
            var filterOptions = new System.Collections.Generic.List<FilterOptionItemDbModel>();
            foreach (var filter in filters)
            {
                filterOptions.Add(filter.FavoriteFilterOptionItemDbModelToFilterOptionItemDbModel());
            }

            return filterOptions;
        }

        /// <summary>
        /// ImageUrl is left unset, so options rebuilt from favorites rows have no image.
        /// </summary>
        public static FilterOptionItemDbModel FavoriteFilterOptionItemDbModelToFilterOptionItemDbModel(this FavoritesFilterOptionItemDbModel filter)
        {
            return new FilterOptionItemDbModel()
            {
                Id = filter.Id,
                Type = filter.Type,
                Category = filter.Category,
                FilterItemName = filter.FilterItemName,
                Description = filter.Description,
                IsSelected = filter.IsSelected,
            };
        }

        //Downloads Persistent FilterModel from View model to Database
        public static DownloadsFilterParametersDbModel FilterModelToDownloadsFilterParametersDbModel(this FilterModel filter)
        {
            // Stores the lengths and media flags only; the keyword search is not kept for
            // downloads.
            return new DownloadsFilterParametersDbModel()
            {
                MinimumLength = filter.MinLength,
                MaximumLength = filter.MaxLength,
                IncludeVideo = filter.IncludeVideo,
                IncludedAudio = filter.IncludeAudio,
                IncludeAudioWithSlides = filter.IncludeAudioWithSlides

            };
        }

        /// <summary>
        /// Same selection of types and the same focus Category tagging as
        /// FilterModelToFilterOptionsItemDbModel, but without ImageUrl.
        /// </summary>
        public static System.Collections.Generic.List<DownloadsFilterOptionItemDbModel> FilterModelToDownloadsFilterOptionsItemDbModel(this FilterModel filter)
        {
            var filterOptions = new System.Collections.Generic.List<DownloadsFilterOptionItemDbModel>();
            if (filter.FilterCategories != null)
            {
                foreach (var c in filter.FilterCategories)
                {
                    if (c.Type == FilterType.Teacher || c.Type == FilterType.Style || c.Type == FilterType.Level || c.Type == FilterType.Intensity)
                    {
                        foreach (var o in c.FilterOptions)
                        {
                            filterOptions.Add(new DownloadsFilterOptionItemDbModel()
                            {
                                Type = (int)c.Type,
                                Id = o.Id,
                                FilterItemName = o.Title,
                                IsSelected = o.IsSelected,
                            });
                        }
                    }
                }
            }

            if (filter.FilterFocuseGroups != null)
            {
                foreach (var g in filter.FilterFocuseGroups)
                {
                    foreach (var o in g.FilterOptions)
                    {
                        filterOptions.Add(new DownloadsFilterOptionItemDbModel()
                        {
                            Type = (int)FilterType.Focus,
                            Id = o.Id,
                            Category = g.Title,
                            FilterItemName = o.Title,
                            IsSelected = o.IsSelected,
                        });
                    }
                }
            }

            return filterOptions;
        }

        /// <summary>
        /// Copies only the name and sort type, so both active flags on the new rows keep their
        /// defaults.
        /// </summary>
        public static System.Collections.Generic.List<SortOptionDbModel> SortOptionsApiToSortOptionsDb(this System.Collections.Generic.List<SortOptionApiModel> apiOptions)
        {
            return apiOptions.Select(o => new SortOptionDbModel()
            {
                SortName = o.SortName,
                SortType = o.SortType
            }).ToList();
        }

        /// <summary>
        /// AllClasses takes its active state from IsActiveForAllClasses. Every other target type,
        /// not just favorites, uses IsActiveForFavorites.
        /// </summary>
        public static System.Collections.Generic.List<SortOptionModel> SortOptionsDbToSortOptions(this System.Collections.Generic.List<SortOptionDbModel> dbOptions, FilterTargetTypeEnum targetType)
        {
            if (targetType == FilterTargetTypeEnum.AllClasses)
            {
                return dbOptions.Select(o => new SortOptionModel()
                {
                    SortName = o.SortName,
                    SortType = o.SortType,
                    IsActive = o.IsActiveForAllClasses,
                }).ToList();
            }
            return dbOptions.Select(o => new SortOptionModel()
            {
                SortName = o.SortName,
                SortType = o.SortType,
                IsActive = o.IsActiveForFavorites,
            }).ToList();
        }
    }
}
