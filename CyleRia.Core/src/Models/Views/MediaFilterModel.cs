/*
 * Plain carrier of three flags choosing whether audio, audio with slides and video are included.
 */
namespace CyleRia.Core.Models.Views
{
    public class MediaFilterModel
    {
        #region Properties

        public bool FilterIncludeAudio { get; set; }

        public bool FilterIncludeAudioWithSlides { get; set; }

        public bool FilterIncludeVideo { get; set; }

        #endregion
    }
}
