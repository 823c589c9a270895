/*
 * Attribute with no members; Default is one shared instance.
 */
using System;

namespace CyleRia.Core.Extensions
{
    public class IgnoreAttribute : Attribute
    {
        public static readonly IgnoreAttribute Default = new IgnoreAttribute();
    };
}
