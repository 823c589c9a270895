/*
 * Each value is a distinct bit, but no member is zero, so the default value has no name.
 */
namespace CyleRia.Core.Models.Enums
{
    public enum UserStateEnum
    {
        None = 0x1,
        Member = 0x2,
        Beginer = 0x4
    }
}
