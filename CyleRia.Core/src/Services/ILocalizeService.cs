/*
 * Reads the current culture and sets a new locale from a CultureInfo.
 */
using System.Globalization;

namespace CyleRia.Core.Services
{
    public interface ILocalizeService
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);
    }
}
