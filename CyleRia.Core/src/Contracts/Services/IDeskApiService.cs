/*
 * Declares a Refit client that creates support cases and posts attachments to an existing case,
 * found by its numeric id.
 */
using System.Threading.Tasks;
using Refit;
using CyleRia.Core.Models.Api;

namespace CyleRia.Core.Contracts.Services
{
    public interface IDeskApiService
    {
        [Post("/api/v2/cases")]
        Task<DeskCaseApiModel> CreateCase([Body] object info);

        [Post("/api/v2/cases/{id}/message/attachments")]
        Task CreateAttachment([Body] object info, int id);
    }
}
