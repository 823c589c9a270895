/*
 * Shared data for content items shown in views: identity, parent link, name, images, author,
 * rating, description, share link, reviews and filter category.
 */
using System.Collections.Generic;
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    /// <summary>
    /// These auto-properties raise no change notifications; only subclasses such as ClassModel
    /// notify, through the ObservableObject base.
    /// </summary>
    public class BaseContentModel : ObservableObject
    {
        public int Id { get; set; }

        public int ParentId { get; set; }

        public string Name { get; set; }

        public string ImageUrlThumb { get; set; }

        public string ImageUrl { get; set; }

        public string Authour { get; set; }

        public double RatedStars { get; set; }

        public string Description { get; set; }

        public string ShareUrl { get; set; }

        public List<ReviewModel> Reviews { get; set; }

        public MediaFilterModel MediaFilterCategory { get; set; }
    }
}
