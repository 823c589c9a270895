/*
 * Kinds of filter criteria, with None first as the default zero value.
 */
namespace CyleRia.Core.Models.Enums
{
    public enum FilterType
    {
        None,
        Style,
        Teacher,
        Length,
        Level,
        Intensity,
        Focus,
        Media,
        IncludeVideo,
        IncludeAudio,
    }
}
