/*
 * Records one recipient, their fields, and the details of their signing: time, IP address,
 * fingerprint, auth data bytes and comment.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data.Signature
{
    public class SignatureSignRecipientSettings
    {
        public SignatureSignRecipientSettings()
        {
            // Starts with no fields and an empty fingerprint rather than null; SignedDateTime
            // stays null until set.
            Fields = new List<SignatureSignFieldSettings>();
            Fingerprint = string.Empty;
        }

        public string Name { get; set; }
        public string Email { get; set; }
        public List<SignatureSignFieldSettings> Fields { get; set; }
        public DateTime? SignedDateTime { get; set; }
        public string SignerIpAddress { get; set; }
        public string Fingerprint { get; set; }
        public byte[] AuthData { get; set; }
        public string Comment { get; set; }
    }
}
