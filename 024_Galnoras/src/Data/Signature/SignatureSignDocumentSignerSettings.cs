/*
 * Describes one signer: name and email, a signature box on a page number, a string naming where
 * the signature goes, its data, and the fields that signer fills in.
 */
using System.Collections.Generic;
using System.Web;

namespace Galnoras.Data.Signature
{
    public class SignatureSignDocumentSignerSettings
    {
        public SignatureSignDocumentSignerSettings() { }

        public string Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Box position and size are decimals, so fractional values fit, and no unit is fixed here.
        /// </summary>
        public decimal Top { get; set; }
        public decimal Left { get; set; }
        public decimal Width { get; set; }
        public decimal Height { get; set; }
        public string PlaceSignatureOn { get; set; }
        public int Page { get; set; }
        public string Data { get; set; }
        public List<SignatureSignFieldSettings> Fields { get; set; }
    }
}
