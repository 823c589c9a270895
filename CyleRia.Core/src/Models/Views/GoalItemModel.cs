/*
 * Plain goal entry: name, description, owning category id and name, and flags for beginner and
 * last-in-list items.
 */
namespace CyleRia.Core.Models.Views
{
    public class GoalItemModel
    {
        #region Properties

        public string Name { get; set; }

        public string Description { get; set; }

        public int CategoryId { get; set; }

        public string CategoryName { get; set; }

        public bool IsBeginnerItem { get; set; }

        public bool IsLastItem { get; set; }

		#endregion
	}
}
