/*
 * Zendesk upload reply; its token is the kind of value a ticket comment lists under uploads.
 */
namespace CyleRia.Core.Models.Api.Zendesk
{
    public class AttachmentResponseApiModel
    {
        public Upload upload { get; set; }

        public class Upload
        {
            public string token { get; set; }
        }
    }
}
