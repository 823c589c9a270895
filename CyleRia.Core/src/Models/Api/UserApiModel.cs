/*
 * User account fields: login name and password, display name, email, and first and last name.
 */
namespace CyleRia.Core.Models.Api
{
    public class UserApiModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
