/*
 * A review with its author's display name, integer rating, text, creation date and comments; both
 * classes and programs carry lists of these.
 */
using System;
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class ReviewApiModel
    {
        public int ReviewID { get; set; }
        public int ParentID { get; set; }
        public string DisplayName { get; set; }
        public int Rating { get; set; }
        public string ReviewText { get; set; }
        public DateTime CreateDate { get; set; }
        public List<ReviewCommentApiModel> ReviewComments { get; set; }
    }
}
