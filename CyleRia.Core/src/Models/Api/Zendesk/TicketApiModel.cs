/*
 * Request body for creating a Zendesk ticket: a ticket holding a subject, a comment with body text
 * and upload tokens, the requester's name and email, and custom fields given as id and value
 * pairs. The lowercase and snake_case names are kept so default Newtonsoft serialization writes
 * exactly those JSON keys.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api.Zendesk
{
    public class TicketApiModel
    {
        public Ticket ticket { get; set; }

        public class Ticket
        {
            public string subject { get; set; }
            public Comment comment { get; set; }
            public Requester requester { get; set; }
            public List<Custom_Field> custom_fields { get; set; }
        }

        public class Comment
        {
            public string body { get; set; }
            public List<string> uploads { get; set; }
        }

        public class Requester
        {
            public string name { get; set; }
            public string email { get; set; }
        }

        public class Custom_Field
        {
            public long id { get; set; }
            public string value { get; set; }
        }
    }
}
