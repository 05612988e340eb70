/*
 * Reads the encryption dictionary of the security context to configure decryption. The nested
 * dictionaries must exist, or NotSupportedException is thrown. A method name chooses RC4x128 or
 * AESx128, and any other name throws. A false flag can turn off metadata encryption, and a length
 * entry sets the revision. DeriveKey then accepts only revisions 1, 2 and 4.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using DraneZo;
using DraneZo.Text;

internal sealed class EncryptionConfigurator : ContentProcessor2
{
    /// <summary>
    /// Stays 0 when no length entry is present, and DeriveKey throws for 0.
    /// </summary>
    private int revision;

         public override void ApplyEncryption () {
                INamedValueMap perparams = GetSecurityContext ().GetEncryptionEntry ().GetDictionary ();
                var cfnList = perparams.GetChild (StringDecoder2.GetString (1581196360)).ToDictionary ();
                if (cfnList == null)
                    throw new NotSupportedException ();
                var cfm = cfnList.GetChild (StringDecoder2.GetString (1581121304)).ToDictionary ();
                if (cfm == null)
                    throw new NotSupportedException ();
                // The same child value is compared twice; a value matching neither string throws
                // NotSupportedException.
                if (StringDecoder2.GetString (1581121315) == cfm.GetChild (StringDecoder2.GetString (1581121338)).ToString ()) {
                    GetSecurityContext ().SetAlgorithm (CryptoAlgorithm.RC4x128);
                } else if (StringDecoder2.GetString (1581121484) == cfm.GetChild (StringDecoder2.GetString (1581121338)).ToString ()) {
                    GetSecurityContext ().SetAlgorithm (CryptoAlgorithm.AESx128);
                }
                else throw new NotSupportedException (StringDecoder2.GetString (1581121472));

                var encattr = perparams.GetChild (StringDecoder2.GetString (1581121509));
                // Metadata encryption is turned off when the attribute holds a false flag directly
                // or through the value it resolves to.
                if (encattr != null && ((encattr.HasFwk () && !encattr.GetFwk ().ToBoolean ()) ||
                    (encattr.HasWav () && !encattr.GetWav ().Resolve ().GetFwk ().ToBoolean ())))
                    SetEncryptMetadata (false);
                var lenAttr = perparams.GetChild (StringDecoder2.GetString (1580565914));
                if (lenAttr != null) {
                    revision = lenAttr.GetSm ().ToInt32 ();
                }

                var ebinAttr = perparams.GetChild (StringDecoder2.GetString (1581121523));
                // The child is Base64-decoded, read as UTF-8 and matched against a pattern; the
                // match needs at least one capture group.
                var xsid = RegexManager.FindMatch (Encoding.UTF8.GetString (Convert.FromBase64String (perparams.GetChild (StringDecoder2.GetString (1581121409)).ToString ())), StringDecoder2.GetString (1581121431));

                if (!xsid.Success || xsid.Groups.Count < 2)
                    throw new PdfException (StringDecoder2.GetString (1581121116));

                var keyLenStr = xsid.Groups [1].Value;
                perparams.GetChild (StringDecoder2.GetString (1581121147));

                var entry = Convert.FromBase64String (ebinAttr.ToString ());

                string st = Encoding.UTF8.GetString (entry);
                StringCollection sc = new StringCollection ();
                foreach (string s in st.Split ('\n', StringSplitOptions.None))
                    sc.Add (s);

                throw new PdfException (StringDecoder2.GetString (1581121380));
            }

            /// <summary>
            /// Revisions 1, 2 and 4 defer to the base per-object key; every other revision throws
            /// PdfException.
            /// </summary>
            protected override byte[] DeriveKey (int num, int gen) {
                byte[] b1;
                if (revision == 1 || revision == 2 || revision == 4) {
                    b1 = base.ComputeObjectKey (num, gen);
                }
                else {
                    throw new PdfException (StringDecoder2.GetString (1581121033));
                }
                return b1;
            }
}
