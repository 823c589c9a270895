/*
 * Comment on a review, linked back by ReviewID and ParentID, with author name, text and timestamp.
 */
using System;

namespace CyleRia.Core.Models.Api
{
    public class ReviewCommentApiModel
    {
        public int ParentID { get; set; }
        public int ReviewID { get; set; }
        public string DisplayName { get; set; }
        public string CommentText { get; set; }
        public DateTime CreateDateTime { get; set; }
    }
}
