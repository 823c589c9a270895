/*
 * Saves download filter settings in Realm with no primary key; its nullable audio and video flags
 * can stay unset.
 */
using Realms;

namespace CyleRia.Core.Models.Database
{
    public class DownloadsFilterParametersDbModel : RealmObject
    {
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }
        public bool? IncludedAudio { get; set; }
        public bool? IncludeAudioWithSlides { get; set; }
        public bool? IncludeVideo { get; set; }
    }
}
