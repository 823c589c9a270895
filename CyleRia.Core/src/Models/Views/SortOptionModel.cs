/*
 * Plain sort choice: a sort type key, its display name and an active flag.
 */
namespace CyleRia.Core.Models.Views
{
    public class SortOptionModel
    {

        #region Properties

        public string SortType { get; set; }

        public string SortName { get; set; }

        public bool IsActive { get; set; }

		#endregion
	}
}
