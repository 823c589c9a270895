/*
 * Plain category of programs with id, name, description, image link and its program list, plus an
 * async command that navigates to a chosen program.
 */
using System.Collections.Generic;
using MvvmHelpers.Interfaces;

namespace CyleRia.Core.Models.Views
{
    public class ProgramCategoryModel
    {
        #region Properties

        public int Id { get; set; }

        public string CategoryName { get; set; }

        public string Description { get; set; }

        public string ImageUrl { get; set; }

        public List<ProgramModel> Programs { get; set; }

        public IAsyncCommand<ProgramModel> NavigateToProgramCommand { get; set; }
		#endregion
	}
}
