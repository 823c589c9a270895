/*
 * One titled class category, as a home page row, with a page of its classes and flags for which
 * media types its filter includes.
 */
namespace CyleRia.Core.Models.Api
{
    public class ClassCategoryApiModel
    {
        public string CategoryTitle { get; set; }
        public int CategoryId { get; set; }
        public ClassesCollectionApiModel ClassList { get; set; }
        public bool FilterIncludeAudio { get; set; }
        public bool FilterIncludeAudioWithSlides { get; set; }
        public bool FilterIncludeVideo { get; set; }
    }
}
