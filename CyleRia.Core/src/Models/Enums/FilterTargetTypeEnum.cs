/*
 * Which collection a filter applies to: all classes, favorites or downloads.
 */
namespace CyleRia.Core.Models.Enums
{
    public enum FilterTargetTypeEnum
    {
        AllClasses,
        Favorites,
        Downloads
    }
}
