/*
 * Keeps a list of classes that have been removed from favorites since the last check, matching
 * classes by Id. RemoveFromFavorites records a class once, AddToFavorites cancels that record, and
 * IsChanged reports whether any removals are pending.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Contracts;

namespace CyleRia.FireTV.Services
{
    public class RemovedFavoritesTrackerService : IRemovedFavoritesTrackerService
    {
        List<ClassModel> _yogaClasses;

        public RemovedFavoritesTrackerService()
        {
            _yogaClasses = new List<ClassModel>();
        }

        /// <summary>
        /// Reading this property has a side effect: every get empties the list. A second read right
        /// after a true result therefore returns false.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if (_yogaClasses == null || _yogaClasses.Count == 0)
                {
                    _yogaClasses.Clear();
                    return false;
                }
                else
                {
                    _yogaClasses.Clear();
                    return true;
                }
            }
        }

        public void AddToFavorites(ClassModel classModel)
        {
            if (_yogaClasses == null)
            {
                return;
            }

            // Matching is by Id, not by reference, so a different ClassModel instance of the same
            // class still cancels the pending removal.
            var exist = _yogaClasses.FirstOrDefault(i => i.Id == classModel.Id);
            if (exist != null)
            {
                _yogaClasses.Remove(exist);
            }
        }

        public void RemoveFromFavorites(ClassModel classModel)
        {
            if (_yogaClasses == null)
            {
                return;
            }

            // The Id check keeps duplicates out, so repeated removals of one class count once.
            var exist = _yogaClasses.FirstOrDefault(i => i.Id == classModel.Id);
            if (exist == null)
            {
                _yogaClasses.Add(classModel);
            }
        }
    }
}
