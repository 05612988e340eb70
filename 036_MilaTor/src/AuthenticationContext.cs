/*
 * Records the result of one authentication attempt: a fresh GUID id, a status code and message
 * that start as OK and empty, and access and refresh tokens with expiry values that callers fill
 * in.
 */
using System;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Net.Mime;

namespace MilaTor
{
    public class AuthenticationContext
    {
        public string uniqueId;
        public long statusCode;  // actually an HttpStatusCode
        public string statusMessage;

        public AuthenticationContext()
        {
            this.uniqueId = System.Guid.NewGuid().ToString();
            // Stays 200 until a caller records a different status.
            this.statusCode = (long)System.Net.HttpStatusCode.OK;
            this.statusMessage = "";
        }

        public string AccessToken
        {
            get;
            set;
        }

        public string RefreshToken
        {
            get;
            set;
        }

        public long ExpiresOn
        {
            get;
            set;
        }

        public long ExpiresIn
        {
            get;
            set;
        }
    }
}
