using System;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;

namespace Mivolin.AspNetCore.Extensions
{
    /// <summary>
    /// Reads the account id and e-mail claims of a signed-in user.
    /// </summary>
    public static class ClaimsPrincipalExtensions
    {
        /// <summary>
        /// The NameIdentifier claim as a number; null when there is none.
        /// </summary>
        public static int? AccountId(this ClaimsPrincipal user)
        {
            return int.TryParse(user.FindFirstValue(ClaimTypes.NameIdentifier), out int accountId) ? accountId : null;
        }

        /// <summary>
        /// The SHA-1 of the Email claim as lower-case hex; null when there is none.
        /// </summary>
        public static string? EmailSHA1Hash(this ClaimsPrincipal user)
        {
            string? email = user.FindFirstValue(ClaimTypes.Email);
            return email is null ? null : Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(email)));
        }
    }
}
