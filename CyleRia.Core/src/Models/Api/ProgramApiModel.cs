/*
 * A program of classes with its category id, rating, a general image and a phone image, a guide
 * link, a daily challenge flag, its classes as one page, three descriptive bullet lists and
 * reviews.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class ProgramApiModel
    {
        public int Id { get; set; }
        public int CategoryID { get; set; }
        public string Title { get; set; }
        public double Rating { get; set; }
        public string ImageUrl { get; set; }
        public string PhoneImageUrl { get; set; }
        public string Description { get; set; }
        public string GuideURL { get; set; }
        public bool IsDailyChallenge { get; set; }
        public ClassesCollectionApiModel ClassList { get; set; }
        public List<string> WhoIsThisFor { get; set; }
        public List<string> WhatIsIncluded { get; set; }
        public List<string> WhatYouWillExperience { get; set; }
        public List<ReviewApiModel> Reviews { get; set; }

        /// <summary>
        /// Debug summary that shows lists as counts and omits Description, IsDailyChallenge and
        /// ClassList.
        /// </summary>
        public override string ToString()
        {
            return $"Id: {Id}, CategoryID: {CategoryID}, Title: {Title}, " +
                $"Rating: {Rating}, ImageUrl: {ImageUrl}, PhoneImageUrl: {PhoneImageUrl}," +
                $"GuideURL: {GuideURL}, " +
                $"WhatYouWillExperience: {WhatYouWillExperience?.Count}, WhoIsThisFor: {WhoIsThisFor?.Count} " +
                $"WhatIsIncluded: {WhatIsIncluded?.Count}, Reviews: {Reviews?.Count}";
        }
    }
}
