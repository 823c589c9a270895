/*
 * Converts between API, view and database models for classes, reviews, programs, categories, files
 * and users. All conversions are static extension methods with no shared state. Data coming from
 * the API is turned into view models: image paths get a base URL prefix, stream URLs get a format
 * suffix, and media type strings become an enum. Class and file view models are written to
 * database models and read back. Enums are stored as ints and durations as strings, so reading a
 * record back depends on the string that was written.
 */
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Views;
using CyleRia.Core.Models.Enums;
using MvvmHelpers;
using System.Collections.Generic;
using System;
using Xamarin.Essentials;
using CyleRia.Core;

namespace CyleRia.Core.Helpers.Mappers
{
    public static class Mapper
    {
        #region API to Views

        /// <summary>
        /// Maps elements one by one, keeping their order. A null list throws in the foreach. A null
        /// element does not throw; it becomes an empty ClassModel.
        /// </summary>
        public static List<ClassModel> ClassesApiToClasses(this List<ClassApiModel> apiItems)
        {
            var newClasses = new List<ClassModel>();

            foreach (var item in apiItems)
                newClasses.Add(item.ClassApiModelToClassModel());

            return newClasses;
        }
        public static ClassModel ClassApiModelToClassModel(this ClassApiModel item)
        {
            // A null item is logged and replaced by an empty model instead of throwing, so mapping
            // a whole list can still finish.
            if (item == null)
            {
                LogHelper.Error(new Exception("ClassApiModel null"));
                return new ClassModel();
            }

            // The primary category is always first and is the only one flagged as main. It is
            // added even when PrimaryCategory is null.
            var classCategories = new List<ClassCategory>{
                    new ClassCategory{ Name = item.PrimaryCategory, IsMainCategory = true}
                };


            // Additional categories follow in API order, each flagged as not main.
            if (item.AdditionalCategories != null)
                foreach (var categoryName in item.AdditionalCategories)
                    classCategories.Add(new ClassCategory
                    {
                        Name = categoryName,
                        IsMainCategory = false
                    });

            // Related items become lightweight models that carry no stream URLs, reviews or
            // categories. IsEnabled is forced to true. A missing LengthInMins gives a zero
            // duration.
            var relatedItems = new ObservableRangeCollection<BaseContentModel>();
            if (item.RelatedItems != null)
                foreach (var relItem in item.RelatedItems)
                    relatedItems.Add(new ClassModel()
                    {
                        Id = relItem.ID,
                        ImageUrlThumb = ConstantHelper.BaseImageUrl + relItem.ThumbnailUrl,
                        Name = relItem.Title,
                        Authour = relItem.Teacher,
                        Intensity = relItem.Intensity,
                        RatedStars = relItem.Rating,
                        Level = relItem.Level,
                        MediaType = GetMediaType(relItem.MediaType),
                        MainCategory = relItem.PrimaryCategory,
                        Duration = new TimeSpan(0, relItem.LengthInMins ?? 0, 0),
                        IsFavorite = relItem.IsFavorite,
                        IsEnabled = true
                    });

            // The Length string is tried first: "01:05:00" gives 1 h 5 min. If it is null or
            // cannot be parsed, LengthInMins is used instead: 45 gives 00:45:00. If both are
            // missing, the duration is zero.
            TimeSpan parsedTime;
            // ImageUrl falls back to the thumbnail path when the API sends none. Both stream URLs
            // get the StreamFormat suffix only when they are non-blank and are null otherwise.
            // Reviews map to an empty list when the API list is null.
            return new ClassModel
            {
                Id = item.ID,
                ImageUrlThumb = ConstantHelper.BaseImageUrl + item.ThumbnailUrl,
                ImageUrl = item.ImageUrl != null ? ConstantHelper.BaseImageUrl + item.ImageUrl : ConstantHelper.BaseImageUrl + item.ThumbnailUrl,
                Level = item.Level,
                Intensity = item.Intensity,
                Name = item.Title,
                Duration = TimeSpan.TryParse(item.Length, out parsedTime) ? parsedTime : new TimeSpan(0, item.LengthInMins ?? 0, 0),
                RatedStars = item.Rating,
                MainCategory = item.PrimaryCategory,
                Description = item.Description,
                ClassCatetories = classCategories,
                Authour = item.Teacher,
                RelatedItems = relatedItems,
                StreamUrl = string.IsNullOrWhiteSpace(item.StreamURL) ? null : item.StreamURL + ConstantHelper.StreamFormat,
                PreviewStreamURL = string.IsNullOrWhiteSpace(item.PreviewURL) ? null : item.PreviewURL + ConstantHelper.StreamFormat,
                Props = item.Props,
                MediaType = GetMediaType(item.MediaType),
                ShareUrl = item.ShareURL,
                SupportingMediaUrl = item.SupportingMediaURL,
                DownloadUrl = item.DownloadURL,
                IsEnabled = item.IsEnabled,
                Reviews = item.Reviews.ReviewsApiModelToReviewModel(),
                ParentId = item.ParentID,
                IsFavorite = item.IsFavorite,
                Notes = item.MyNotes
            };
        }

        /// <summary>
        /// A null list gives an empty list. Each review carries exactly one level of comments, and
        /// each comment keeps its API ReviewID in FatherId.
        /// </summary>
        public static List<ReviewModel> ReviewsApiModelToReviewModel(this List<ReviewApiModel> list)
        {
            var reviews = new List<ReviewModel>();

            if (list != null)
                foreach (var item in list)
                {
                    var review = new ReviewModel
                    {
                        Id = item.ReviewID,
                        Author = item.DisplayName,
                        Message = item.ReviewText,
                        Rating = item.Rating,
                        Date = item.CreateDate,
                        Comments = new List<ReviewModel>()
                    };
                    if (item.ReviewComments != null)
                    {
                        // The counter restarts for every review, so comment Ids are unique only
                        // within one review; three comments get 0, 1 and 2.
                        var id = 0;
                        foreach (var com in item.ReviewComments)
                        {
                            review.Comments.Add(new ReviewModel
                            {
                                Id = id++,
                                FatherId = com.ReviewID,
                                Date = com.CreateDateTime,
                                Message = com.CommentText,
                                Author = com.DisplayName,
                            });
                        }
                    }
                    reviews.Add(review);
                }
            return reviews;
        }

        /// <summary>
        /// Only the rating, the text and the parent id are sent. The review's Id, author and date
        /// are left unset.
        /// </summary>
        public static ReviewApiModel ReviewModelToReviewApiModel(this ReviewModel review, int parentId)
        {
            return new ReviewApiModel
            {
                ParentID = parentId,
                Rating = review.Rating,
                ReviewText = review.Message,
            };
        }

        /// <summary>
        /// FatherId goes back as ReviewID, mirroring how ReviewsApiModelToReviewModel stores it.
        /// Rating is not sent for comments.
        /// </summary>
        public static ReviewCommentApiModel ReviewModelToReviewCommentApiModel(this ReviewModel review, int parentId)
        {
            return new ReviewCommentApiModel
            {
                ReviewID = review.FatherId,
                ParentID = parentId,
                CommentText = review.Message,
            };
        }
        #endregion
        #region DB to Views
        /// <summary>
        /// Uri must be non-null; it is stored as its absolute string form.
        /// </summary>
        public static FileDbModel FileModelToFileDbModel(this FileModel file)
        {
            return new FileDbModel()
            {
                Url = file.Uri.AbsoluteUri,
                Name = file.Name,
                TotalDataLength = file.TotalDataLength,
                ReadDataLength = file.ReadDataLength,
                Downloded = file.Downloded
            };
        }

        /// <summary>
        /// The stored string is rebuilt into a Uri, which throws on a relative or malformed value.
        /// </summary>
        public static FileModel FileDbModelToFileModel(this FileDbModel file)
        {
            return new FileModel()
            {
                Uri = new System.Uri(file.Url),
                Name = file.Name,
                TotalDataLength = file.TotalDataLength,
                ReadDataLength = file.ReadDataLength,
                Downloded = file.Downloded
            };
        }

        /// <summary>
        /// Each category row gets the class Id as ClassId so the rows can be linked back to their
        /// class. Enums are stored as ints. Duration is stored with TimeSpan.ToString, so 45
        /// minutes becomes "00:45:00".
        /// </summary>
        public static ClassDbModel ClassModelToClassDbModel(this ClassModel classModel)
        {
            var classCategories = new List<ClassCategoryDbModel>();
            if (classModel.ClassCatetories != null)
            {
                foreach (var category in classModel.ClassCatetories)
                    classCategories.Add(ClassCategoryToClassCategoryDbModel(category, classModel.Id));
            }
            // A non-empty DownloadUrl must be an absolute URI, otherwise the Uri constructor
            // throws. Null or empty values are stored unchanged.
            return new ClassDbModel
            {
                Id = classModel.Id,
                Name = classModel.Name,
                ImageUrlThumb = classModel.ImageUrlThumb,
                ImageUrl = classModel.ImageUrl,
                Authour = classModel.Authour,
                RatedStars = classModel.RatedStars,
                Description = classModel.Description,
                IsFavorite = classModel.IsFavorite,
                Level = classModel.Level,
                Intensity = classModel.Intensity,
                MainCategory = classModel.MainCategory,
                MediaType = (int)classModel.MediaType,
                StreamUrl = classModel.StreamUrl,
                DownloadUrl = string.IsNullOrEmpty(classModel.DownloadUrl) ? classModel.DownloadUrl : new Uri(classModel.DownloadUrl).AbsoluteUri,//AbsoluteUri to avoid IPV6 address generation
                PreviewStreamURL = classModel.PreviewStreamURL,
                Props = classModel.Props,
                ShareUrl = classModel.ShareUrl,
                SupportingMediaUrl = classModel.SupportingMediaUrl,
                Duration = classModel.Duration.ToString(),
                ClassCatetories = classCategories,
                DownloadState = (int)classModel.DownloadState,
                Notes = classModel.Notes
            };
        }

        public static ClassCategoryDbModel ClassCategoryToClassCategoryDbModel(this ClassCategory category, int classId)
        {
            return new ClassCategoryDbModel
            {
                ClassId = classId,
                Name = category.Name,
                IsMainCategory = category.IsMainCategory
            };
        }

        /// <summary>
        /// This is the reverse of ClassModelToClassDbModel. TimeSpan.Parse throws if Duration is
        /// null or not a valid TimeSpan string. The enum casts accept any stored int. RelatedItems
        /// and Reviews are not stored, so they are not restored.
        /// </summary>
        public static ClassModel ClassDbModelToClassModel(this ClassDbModel classModel)
        {
            var classCategories = new List<ClassCategory>();
            if (classModel.ClassCatetories != null)
            {
                foreach (var category in classModel.ClassCatetories)
                    classCategories.Add(ClassCategoryDbModelToClassCategory(category));
            }

            return new ClassModel
            {
                Id = classModel.Id,
                Name = classModel.Name,
                ImageUrlThumb = classModel.ImageUrlThumb,
                ImageUrl = classModel.ImageUrl,
                Authour = classModel.Authour,
                RatedStars = classModel.RatedStars,
                Description = classModel.Description,
                IsFavorite = classModel.IsFavorite,
                Level = classModel.Level,
                Intensity = classModel.Intensity,
                MainCategory = classModel.MainCategory,
                MediaType = (MediaTypeEnum)classModel.MediaType,
                StreamUrl = classModel.StreamUrl,
                DownloadUrl = classModel.DownloadUrl,
                PreviewStreamURL = classModel.PreviewStreamURL,
                Props = classModel.Props,
                ShareUrl = classModel.ShareUrl,
                SupportingMediaUrl = classModel.SupportingMediaUrl,
                Duration = TimeSpan.Parse(classModel.Duration),
                ClassCatetories = classCategories,
                IsEnabled = true,//If Class is in DB, it is active. 
                DownloadState = (DownloadStateEnum)classModel.DownloadState,
                Notes = classModel.Notes
            };
        }

        public static ClassCategory ClassCategoryDbModelToClassCategory(this ClassCategoryDbModel category)
        {
            return new ClassCategory
            {
                Name = category.Name,
                IsMainCategory = category.IsMainCategory
            };
        }
        #endregion
        #region API to Views

        /// <summary>
        /// A null list throws in the foreach. Images are prefixed with BaseProgramImageUrl rather
        /// than the base used for class images.
        /// </summary>
        public static List<ProgramCategoryModel> ListProgramCategoryApiModelToListProgramCategoryModels(this List<ProgramCategoryApiModel> apiModel)
        {
            var categoryModels = new List<ProgramCategoryModel>();

            foreach (var elem in apiModel)
            {
                categoryModels.Add(new ProgramCategoryModel()
                {
                    Id = elem.Id,
                    CategoryName = elem.CategoryName,
                    Description = elem.Description,
                    ImageUrl = ConstantHelper.BaseProgramImageUrl + elem.ImageUrl,
                });
            }
            return categoryModels;
        }

        /// <summary>
        /// A null collection, or null ProgramListItems, yields an empty list instead of throwing.
        /// </summary>
        public static List<ProgramModel> ProgramCollectionApiModelToListProgramModels(this ProgramCollectionApiModel apiModel)
        {
            var programModels = new List<ProgramModel>();

            if (apiModel?.ProgramListItems != null)
            {
                foreach (var elem in apiModel.ProgramListItems)
                {
                    programModels.Add(elem.ProgramApiModelToProgramModel());
                }
            }
            return programModels;
        }

        public static ProgramModel ProgramApiModelToProgramModel(this ProgramApiModel apiModel)
        {
            // Tablets always use ImageUrl. Other devices use PhoneImageUrl unless it is blank, in
            // which case they fall back to ImageUrl.
            string imageUrl = DeviceInfo.Idiom == DeviceIdiom.Tablet || string.IsNullOrWhiteSpace(apiModel.PhoneImageUrl) ? apiModel.ImageUrl : apiModel.PhoneImageUrl;

            // The same chosen image is used for both the full image and the thumbnail. Each list
            // property is copied into a new list, and null becomes an empty list. ShareUrl is the
            // sharing base followed by the Id, so Id 12 gives the base plus "12". YogaClasses is
            // empty when ClassList or Classes is null.
            var programModel = new ProgramModel()
            {
                Id = apiModel.Id,
                Name = apiModel.Title,
                CategoryId = apiModel.CategoryID,
                Description = apiModel.Description,
                RatedStars = apiModel.Rating,
                GuidePdfUrl = apiModel.GuideURL,
                IsDailyChallenge = apiModel.IsDailyChallenge,
                WhatYouWillExperience = apiModel.WhatYouWillExperience == null ? new List<string>() : new List<string>(apiModel.WhatYouWillExperience),
                WhoIsThisFor = apiModel.WhoIsThisFor == null ? new List<string>() : new List<string>(apiModel.WhoIsThisFor),
                WhatIsIncluded = apiModel.WhatIsIncluded == null ? new List<string>() : new List<string>(apiModel.WhatIsIncluded),
                ImageUrl = ConstantHelper.BaseImageUrl + imageUrl,
                ImageUrlThumb = ConstantHelper.BaseImageUrl + imageUrl,
                Reviews = apiModel.Reviews.ReviewsApiModelToReviewModel(),
                ShareUrl = string.Format("{0}{1}", ConstantHelper.ProgramSharingBaseUrl, apiModel.Id),
                YogaClasses = new ObservableRangeCollection<ClassModel>(apiModel.ClassList?.Classes?.ClassesApiToClasses() ?? new List<ClassModel>())
            };

            return programModel;
        }
        /// <summary>
        /// A null list throws. A category whose ClassList or Classes is null is skipped entirely,
        /// not added empty. The three media filter flags are copied into a new filter per category.
        /// </summary>
        public static List<ClassCategoryModel> ClassCategoriesApiModelToClassCategoriesModel(this List<ClassCategoryApiModel> apiItems)
        {
            var classCategories = new List<ClassCategoryModel>();
            foreach (var item in apiItems)
            {
                if (item.ClassList?.Classes != null)
                    classCategories.Add(new ClassCategoryModel()
                    {
                        CategoryId = item.CategoryId,
                        CategoryTitle = item.CategoryTitle,
                        Classes = item.ClassList.Classes.ClassesApiToClasses(),
                        MediaFilter = new MediaFilterModel()
                        {
                            FilterIncludeAudio = item.FilterIncludeAudio,
                            FilterIncludeVideo = item.FilterIncludeVideo,
                            FilterIncludeAudioWithSlides = item.FilterIncludeAudioWithSlides
                        }
                    });
            }
            return classCategories;
        }

        /// <summary>
        /// A null list throws. A category with a null ProgramList is skipped; one with a null item
        /// list inside it still gets an empty Programs list.
        /// </summary>
        public static List<ProgramCategoryModel> ProgramCategoriesApiModelToProgramCategoriesModel(this List<ProgramCategoryHomepageApiModel> apiItems)
        {
            var programCategories = new List<ProgramCategoryModel>();
            foreach (var item in apiItems)
            {
                if (item.ProgramList != null)
                    programCategories.Add(new ProgramCategoryModel()
                    {
                        Id = item.CategoryId,
                        CategoryName = item.CategoryTitle,
                        Programs = item.ProgramList.ProgramCollectionApiModelToListProgramModels()
                    });
            }
            return programCategories;
        }
        #endregion
        #region User conversion
        /// <summary>
        /// Password is not mapped in this direction, so a UserModel built from the API has no
        /// password.
        /// </summary>
        public static UserModel UserApiModelToUserModel(this UserApiModel user)
        {
            return new UserModel
            {
                Username = user.Username,
                DisplayName = user.DisplayName,
                Email = user.Email,
                FirstName = user.FirstName,
                LastName = user.LastName,
            };
        }

        /// <summary>
        /// This is the only user conversion that carries Password.
        /// </summary>
        public static UserApiModel UserModelToUserApiModel(this UserModel user)
        {
            return new UserApiModel
            {
                Username = user.Username,
                DisplayName = user.DisplayName,
                Email = user.Email,
                FirstName = user.FirstName,
                LastName = user.LastName,
                Password = user.Password
            };
        }
        #endregion

        /// <summary>
        /// Every double quote is removed first, so a JSON-quoted value such as "\"Subscribed\""
        /// still matches and maps to Subscription. Matching is exact and case-sensitive, and any
        /// other string gives Unknown. A null string throws on Replace.
        /// </summary>
        public static AccessStateEnum AccessModeStringToEnum(this string accessModeString)
        {
            accessModeString = accessModeString.Replace("\"", "");
            switch (accessModeString)
            {
                case "DeviceRegisteredTrial":
                    return AccessStateEnum.DeviceRegisteredTrial;
                case "DeviceRegisteredTrialExpired":
                    return AccessStateEnum.DeviceRegisteredTrialExpired;
                case "UserRegisteredTrial":
                    return AccessStateEnum.UserRegisteredTrial;
                case "UserRegisteredTrialExpired":
                    return AccessStateEnum.UserRegisteredTrialExpired;
                case "Subscribed":
                    return AccessStateEnum.Subscription;
                default:
                    return AccessStateEnum.Unknown;
            }
        }

        #region Private helpers
        /// <summary>
        /// Matching is exact and case-sensitive, so "audio" gives Unknown. A null string falls to
        /// the default case and also gives Unknown. "SLIDE" maps to AudioWithSlides.
        /// </summary>
        private static MediaTypeEnum GetMediaType(string mediaType)
        {
            switch (mediaType)
            {
                case ("AUDIO"):
                    return MediaTypeEnum.Audio;
                case ("VIDEO"):
                    return MediaTypeEnum.Video;
                case ("SLIDE"):
                    return MediaTypeEnum.AudioWithSlides;
                default:
                    return MediaTypeEnum.Unknown;
            }
        }
        #endregion
    }
}
