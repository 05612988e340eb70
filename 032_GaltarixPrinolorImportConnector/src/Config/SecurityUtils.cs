using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Builds an RS256-signed client assertion from a stored certificate; the helpers are static
    /// and keep no state.
    /// </summary>
    public class SecurityUtils
    {
        private const string AlgHeaderName = "alg";
        private const string X5tHeaderName = "x5t";
        private const string TokenTypeHeaderName = "typ";
        private const string TokenTypeHeaderValue = "JWT";

        private const string AlgHeaderValue = "RS256";

        private const string Audience = "aud";
        private const string Expiry = "exp";
        private const string Issuer = "iss";
        private const string JWTID = "jti";
        private const string NotBefore = "nbf";
        private const string Subject = "sub";

        /// <summary>
        /// Returns length random bytes as base64url without padding, so 32 bytes give 43
        /// characters.
        /// </summary>
        public static string RandomDataBase64URI(uint length)
        {
            var secureRandomObject = new RNGCryptoServiceProvider();
            byte[] randomDataBuffer = new byte[length];
            secureRandomObject.GetBytes(randomDataBuffer);
            return Base64URLEncodeNoPadding(randomDataBuffer);
        }

        /// <summary>
        /// ASCII encoding turns any non-ASCII character into '?' before hashing, so only ASCII
        /// input hashes as expected.
        /// </summary>
        public static byte[] GetSHA256Hash(string inputStirng)
        {
            byte[] intputBytes = Encoding.ASCII.GetBytes(inputStirng);
            SHA256Managed sha256er = new SHA256Managed();
            return sha256er.ComputeHash(intputBytes);
        }

        /// <summary>
        /// Padding is dropped, so 1 input byte gives 2 characters rather than "xx==".
        /// </summary>
        public static string Base64URLEncodeNoPadding(byte[] buffer)
        {
            // base64url encoding is as follows
            // - Take the operation and convert it to a base64 string
            // - Trim all trailing '=' characters from the end of the string
            // - Replace all '+' characters with '-'
            // - Replace all '/' characters with '_'

            return Convert.ToBase64String(buffer).Replace("+", "-").Replace("/", "_").Replace("=", "");
        }

        /// <summary>
        /// LocalMachine is searched before CurrentUser; a match in the machine store means the user
        /// store is never read.
        /// </summary>
        public static X509Certificate2 LoadCertificate(string thumbprint)
        {
            #region Load Certificate from Store
            // Get certificate from certificate store using thumbprint


            X509Store machineStore = new X509Store(StoreLocation.LocalMachine);
            machineStore.Open(OpenFlags.OpenExistingOnly);
            // Passing false to Find also returns expired or otherwise invalid certificates.
            X509Certificate2Collection machineCertificates = machineStore.Certificates.Find(X509FindType.FindByThumbprint,
                    thumbprint, false);
            machineStore.Close();

            if (machineCertificates.Count >= 1)
            {
                if (machineCertificates.Count == 1)
                {
                    return machineCertificates[0];
                }
                else
                {
                    // More than one match is treated as an error rather than picking one.
                    throw new Exception(String.Format("Found more than one certificate with thumbprint: '{0}'", thumbprint));
                }

            }
            else
            {
                // Reached only when the machine store has no match.
                var userStore = new X509Store(StoreLocation.CurrentUser);
                userStore.Open(OpenFlags.OpenExistingOnly);
                var userCertificates = userStore.Certificates.Find(X509FindType.FindByThumbprint,
                        thumbprint, false);
                userStore.Close();

                if (userCertificates.Count == 0)
                {
                    throw new Exception(String.Format("Could not find a certificate with thumbprint: '{0}'", thumbprint));
                }
                else if (userCertificates.Count > 1)
                {
                    throw new Exception(String.Format("Found more than one certificate with thumbprint: '{0}'", thumbprint));
                }
                else
                {

                    return userCertificates[0];
                }
            }

            #endregion
        }

        /// <summary>
        /// Gets the JSOn Web Signature for the client assertion using the specified client ID and token 
        /// end - point URL. The valid time frame is 10 minutes.
        /// The JWK is as follows:
        /// header - Consists of the name and a hashed value of the public key from the signing certificate.
        ///     The header is base64 - url encoded.
        /// claim 
        /// signature
        /// </summary>
        /// <param name="clientId">Service Principal ID</param>
        /// <param name="tokenEndPointUrl">OAuth 2.0 Token endpoint audience</param>
        /// <returns></returns>
        public static string GetSignedClientAssertion(X509Certificate2 certificate, string tenantId, string clientId, string tokenEndPointUrl)
        {
            // Requires the certificate to carry an accessible RSA private key.
            RSA rsa = certificate.GetRSAPrivateKey();

            // Headder
            var header = new Dictionary<string, string>()
            {
                {AlgHeaderName, AlgHeaderValue},
                {TokenTypeHeaderName, TokenTypeHeaderValue},
                {X5tHeaderName, Base64URLEncodeNoPadding(certificate.GetCertHash())}
            };

            // Claims
            IDictionary<string, object> claims = GetClaims(tenantId, clientId, tokenEndPointUrl);

            // Signature
            var jwtMessage = Base64URLEncodeNoPadding(Encoding.UTF8.GetBytes(JObject.FromObject(header).ToString())) + "." +
                             Base64URLEncodeNoPadding(Encoding.UTF8.GetBytes(JObject.FromObject(claims).ToString()));

            // The header, claims and signature are all base64url without padding.
            string signature;
            using (rsa)
            {
                signature = Base64URLEncodeNoPadding(rsa.SignData(Encoding.UTF8.GetBytes(jwtMessage), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            }

            // Result has the form header.claims.signature.
            return jwtMessage + "." + signature;

        }

        /// <summary>
        /// Claims valid from now for 600 seconds; for example nbf 1000 gives exp 1600.
        /// </summary>
        private static IDictionary<string, object> GetClaims(string tenantId, string clientId, string tokenEndPointUrl)
        {
            var now = DateTimeOffset.UtcNow;
            // Changing this lifetime changes exp only; nbf stays at the current time.
            var expiryTime = now.AddSeconds(10 * 60);

            return new Dictionary<string, object>
            {
                {Audience, tokenEndPointUrl},
                {Expiry, expiryTime.ToUnixTimeSeconds()}, // Not more than 10 minutes after NotBefore
                {Issuer, clientId}, // The Client ID
                {JWTID, Guid.NewGuid().ToString()}, // Guid needs to be unique for a token
                {NotBefore, now.ToUnixTimeSeconds()},
                {Subject, clientId} // The Client ID
            };
        }
    }
}
