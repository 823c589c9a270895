/*
 * Whether a purchase has been consumed, with explicit values 0 and 1.
 */
namespace CyleRia.FireTV.Models
{
    public enum ConsumptionState
    {
        NoYetConsumed = 0,
        Consumed = 1,
    }
}
