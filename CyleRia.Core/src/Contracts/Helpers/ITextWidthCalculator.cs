/*
 * Contract for measuring a string's width, returned as a double.
 */
namespace CyleRia.Core.Contracts.Helpers
{
    public interface ITextWidthCalculator
    {
        double GetWidth(string text);
    }
}
