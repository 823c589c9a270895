/*
 * Observable review or comment with rating, author, message, date and nested replies in Comments.
 * Rating, reply availability and the show-all flag raise notifications; the rest are plain. The
 * show-all flag is computed from the comment count unless a value has been set explicitly. Clone
 * gives a shallow copy for separate edits.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;

namespace CyleRia.Core.Models.Views
{
    public class ReviewModel : ObservableObject, ICloneable
    {
        #region Members

        private int _rating;
        /// <summary>
        /// Defaults to true, so replies are allowed until something turns them off.
        /// </summary>
        private bool _isReplayAvailable = true;
        /// <summary>
        /// Null means no override; the getter then derives visibility from Comments.
        /// </summary>
        private bool? _isVisibleShowAllButton;

        #endregion

        #region Properties

        public int Id { get; set; }

        public int FatherId { get; set; }

        public int Rating
        {
            get
            {
                return _rating;
            }
            set
            {
                SetProperty(ref _rating, value);
            }
        }

        public string Author { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }

        public bool? IsVisibleShowAllButton
        {
            get
            {
                // Without an override, shows the button only when there are more than two
                // comments. Example: 3 comments gives true, 2 or a null list gives false; setting
                // false hides it regardless, and setting null restores the computed value.
                return _isVisibleShowAllButton ?? (Comments != null && Comments.Count > 2);
            }
            set
            {
                SetProperty(ref _isVisibleShowAllButton, value);
            }
        }

        public bool IsComment { get; set; }

        public bool IsReplyAvailable
        {
            get
            {
                return _isReplayAvailable;
            }
            set
            {
                SetProperty(ref _isReplayAvailable, value);
            }
        }

        public bool IsLastComment { get; set; }

        public List<ReviewModel> Comments { get; set; }

        public bool IsReplyEntry { get; set; }
        public bool IsReviewEntry { get; set; }
        #endregion

        #region Public Methods
        public object Clone()
        {
            // Shallow copy: value fields are independent, but the copy shares the same Comments
            // list, so adding a reply to one shows in both.
            return MemberwiseClone();
        }
        #endregion

    }
}
