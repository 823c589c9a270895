/*
 * Records favourites added or removed by class and reports through IsChanged whether anything
 * changed.
 */
namespace CyleRia.FireTV.Contracts
{
    using CyleRia.Core.Models.Views;

    public interface IRemovedFavoritesTrackerService
    {
        bool IsChanged { get; }

        void RemoveFromFavorites(ClassModel classModel);

        void AddToFavorites(ClassModel classModel);
    }
}
