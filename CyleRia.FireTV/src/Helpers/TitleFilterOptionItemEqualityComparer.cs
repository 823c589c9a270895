/*
 * Treats filter option items as equal when their Title strings match exactly, using an ordinal,
 * case-sensitive comparison, and hashes that same Title so equal items share a hash.
 */
using System.Collections.Generic;
using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.Helpers
{
    public class TitleFilterOptionItemEqualityComparer : IEqualityComparer<FilterOptionItemModel>
    {
        /// <summary>
        /// Both items must be non-null and x.Title must be non-null, because Title.Equals is called
        /// on it.
        /// </summary>
        public bool Equals(FilterOptionItemModel x, FilterOptionItemModel y)
        {
            return x.Title.Equals(y.Title);
        }

        public int GetHashCode(FilterOptionItemModel obj)
        {
            return obj.Title.GetHashCode();
        }
    }
}
