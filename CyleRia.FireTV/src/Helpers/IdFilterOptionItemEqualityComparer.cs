/*
 * Compares filter option items by Id alone, so sets or distinct queries using it treat two items
 * with the same Id as one; the hash is taken from Id as well, so it matches that equality.
 */
using System;
using System.Collections.Generic;
using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.Helpers
{
    class IdFilterOptionItemEqualityComparer : EqualityComparer<FilterOptionItemModel>
    {
        public override bool Equals(FilterOptionItemModel x, FilterOptionItemModel y)
        {
            return x.Id.Equals(y.Id);
        }

        public override int GetHashCode(FilterOptionItemModel obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
