/*
 * Media kinds, where AudioWithSlides carries a Description attribute with readable text.
 */
using CyleRia.Core.Extensions;

namespace CyleRia.Core.Models.Enums
{
    public enum MediaTypeEnum
    {
        Video,
        Audio,
        [Description("Audio w/ Slides")]
        AudioWithSlides,
        Unknown
    }
}
