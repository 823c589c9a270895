/*
 * A category name plus a flag marking whether it is the main one.
 */
namespace CyleRia.Core.Models.Views
{
    public class ClassCategory
    {
        public string Name { get; set; }
        public bool IsMainCategory { get; set; }
    }
}
