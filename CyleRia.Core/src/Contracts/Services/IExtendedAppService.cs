/*
 * Opens a link, given both an app URL and a web URL.
 */
namespace CyleRia.Core.Contracts.Services
{
    public interface IExtendedAppService
    {
        void OpenUrl(string appUrl, string webUrl);
    }
}
