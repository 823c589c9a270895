/*
 * Home page content made of rows of class categories and rows of program categories.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class HomePageDataApiModel
    {
        public List<ClassCategoryApiModel> PageClassListings { get; set; }
        public List<ProgramCategoryHomepageApiModel> PageProgramListings { get; set; }
    }
}
