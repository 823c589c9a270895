/*
 * Menu item states: not selected, selected, or not available.
 */
namespace CyleRia.Core.Models.Enums
{
    public enum MenuStateEnum
    {
        NotSelected,
        Selected,
        NotAvailable
    }
}
