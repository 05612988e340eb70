/*
 * Stores what a user holds for one contact provider: an access token with an optional expiry time,
 * a refresh token, and the owner's UserId.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureContactIntegration
    {
        public decimal Id { get; set; }
        public byte ContactProviderId { get; set; }
        public long UserId { get; set; }
        public string AccessToken { get; set; }
        public Nullable<System.DateTime> AccessTokenExpiration { get; set; }
        public string RefreshToken { get; set; }
    
        public virtual User User { get; set; }
    }
}
