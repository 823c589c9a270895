/*
 * Turns a contact message or a file into anonymous objects whose property names match a help-desk
 * API's JSON fields. A message becomes an inbound email case assigned to a fixed group, and a file
 * becomes a base64 text attachment.
 */
using System;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Helpers.Mappers
{
    public static class DeskMapper
    {
        public static object ContactMessageModelToApiModel(this ContactMessageModel model)
        {
            // The sender's name goes into first_name as a whole, and last_name and phone are sent
            // empty. The subject appears both on the case and on the contact.
            var desk = new
            {
                type = "email",
                subject = model.Subject,
                group = new
                {
                    id = "/api/v2/groups/713074",
                    type = "group"
                },
                contact = new
                {
                    direction = "in",
                    first_name = model.Name,
                    last_name = string.Empty,
                    email = model.Email,
                    phone = string.Empty,
                    subject = model.Subject,
                    body = model.Message
                }
            };

            return desk;
        }

        /// <summary>
        /// The content type is always text/plain whatever the file, and Convert.ToBase64String
        /// throws ArgumentNullException for null bytes.
        /// </summary>
        public static object FileToDeskCreateAttachmentModel(byte[] bytes, string filename)
        {
            var attachment = new
            {
                file_name = filename,
                content_type = "text/plain",
                data = Convert.ToBase64String(bytes),
            };

            return attachment;
        }
    }
}
