/*
 * Sends file bytes as multipart uploads with a fixed boundary and posts ticket models as
 * serialized bodies through a Refit client.
 */
using System.Threading.Tasks;
using Refit;
using CyleRia.Core.Models.Api.Zendesk;

namespace CyleRia.Core.Contracts.Services
{
    public interface IZendeskApiService
    {
        [Multipart("----MyGreatBoundary")]
        [Post("/api/v2/uploads.json?filename={filename}")]
        Task<AttachmentResponseApiModel> FirstAttachment(ByteArrayPart info, string filename);

        /// <summary>
        /// Unlike the first upload, this one passes a caller-supplied token in the query and
        /// discards the response.
        /// </summary>
        [Multipart("----MyGreatBoundary")]
        [Post("/api/v2/uploads.json?filename={filename}&token={token}")]
        Task AdditionalAttachment(ByteArrayPart info, string filename, string token);

        [Post("/api/v2/tickets.json")]
        Task CreateTicket([Body] TicketApiModel ticket);
    }
}
