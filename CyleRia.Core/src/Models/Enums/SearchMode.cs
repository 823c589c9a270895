/*
 * Search modes, filter or keywords, with Unknown as the zero default.
 */
namespace CyleRia.Core.Models.Enums
{
    public enum SearchMode
    {
        Unknown,
        FilterMode,
        KeywordsMode
    }
}
