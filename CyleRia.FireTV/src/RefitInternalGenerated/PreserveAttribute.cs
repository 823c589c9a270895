/*
 * Marker attribute that the Xamarin linker recognises by name, letting code in this assembly ask
 * for members to be kept. AllMembers and Conditional are read by the linker, not by code here.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CyleRia.FireTV.RefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage (AttributeTargets.Class|AttributeTargets.Constructor|AttributeTargets.Enum|AttributeTargets.Method|AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Event|AttributeTargets.Interface|AttributeTargets.Delegate|AttributeTargets.Struct, AllowMultiple = false)]
	internal sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers;
		public bool Conditional;
	}
}
