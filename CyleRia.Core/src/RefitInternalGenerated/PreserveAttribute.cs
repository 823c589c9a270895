/*
 * The attribute that the committed Refit client stubs put on their classes.
 */
using System;

namespace CyleRia.Core.RefitInternalGenerated
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
