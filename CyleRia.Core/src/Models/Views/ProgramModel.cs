/*
 * Program entry built on BaseContentModel. GuidePdfUrl and YogaClasses raise change notifications
 * when replaced; the category id, daily-challenge flag and the three description lists are plain.
 */
using System.Collections.Generic;
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    public class ProgramModel : BaseContentModel
    {
        #region Members

        private ObservableRangeCollection<ClassModel> _yogaClasses;

        private string _guidePdfUrl;
        #endregion

        #region Properties

        public string GuidePdfUrl {
            get {
                return _guidePdfUrl;
            }
            set {
                SetProperty(ref _guidePdfUrl, value);
            }
        }

        public int CategoryId { get; set; }

        public ObservableRangeCollection<ClassModel> YogaClasses {
            get {
                return _yogaClasses;
            }
            set {
                // Only replacing the collection notifies here; adding or removing classes is
                // reported by the collection itself.
                SetProperty(ref _yogaClasses, value);
            }
        }

        /// <summary>
        /// Constant: every program reports itself as enabled.
        /// </summary>
        public bool IsEnabled => true;

        public bool IsDailyChallenge { get; set; }

        public List<string> WhatYouWillExperience { get; set; }

        public List<string> WhoIsThisFor { get; set; }

        public List<string> WhatIsIncluded { get; set; }
        #endregion
    }
}
