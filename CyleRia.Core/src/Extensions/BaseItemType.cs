/*
 * Tells whether an item is a class or a program.
 */
namespace CyleRia.Core.Extensions
{
    public enum BaseItemType
    {
        Class,
        Program,
    }
}
