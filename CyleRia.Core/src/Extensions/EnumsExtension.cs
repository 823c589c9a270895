using System;

namespace CyleRia.Core.Extensions
{
    public static class EnumsExtension
    {
        /// <summary>
        /// Retrieves the attribute of desired type T.
        /// for [DescriptionAttribute], [FlagsAttribute] or custom 
        /// </summary>
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString());
            if (memInfo.Length == 0)
                return default(T);
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length == 0) ? default(T) : (T)attributes[0];
        }
    }
}
