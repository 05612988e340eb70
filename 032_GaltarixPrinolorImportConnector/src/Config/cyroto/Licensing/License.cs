/*
 * Builds encrypted credential blocks for service requests. GetLicenseElement wraps a function
 * name, user name and password in a small tagged template that ends in a NUL and encodes it as
 * UTF-8. It pads the template to a multiple of 8 bytes and puts an 8-byte UTC file-time stamp in
 * front. It then encrypts the whole buffer with the Crypt class under the static key and returns
 * the base64 text as characters. InternalLicense's helpers call it and split those characters into
 * a one-string-per-character array for each service client's base64Binary type, and secure strings
 * built on the way are cleared after use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galtarix.Common.DORVOLINLog;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System.Security;
using Galtarix.PRINOLOR.ImportConnector.Config;

namespace Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing
{
    /// <summary>
    /// Turns user credentials into the base64Binary credential objects of the separate service
    /// clients; every method fills Text with the per-character string array from
    /// License.ToStringArray.
    /// </summary>
    class InternalLicense
    {
        /// <summary>
        /// Takes the password as a plain string and copies its characters into a new
        /// GaltarixSecureString before building the element.
        /// </summary>
        internal static Galtarix.PRINOLOR.ImportConnector.docconv.base64Binary GetDocconvLicenseElement(string function, string userName, string password)
        {
            Galtarix.PRINOLOR.ImportConnector.docconv.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.docconv.base64Binary();

            binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, new GaltarixSecureString(password.ToCharArray())));
            return binary;
        }


        /// <summary>
        /// The tcsi, tws_fax, tws and albin helpers with three arguments produce the same text and
        /// differ only in which client namespace's base64Binary they return.
        /// </summary>
        internal static Galtarix.PRINOLOR.ImportConnector.Config.tcsi.base64Binary GetTwsTcsiLicensElement(string function, string userName, GaltarixSecureString password)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.tcsi.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.tcsi.base64Binary();

            binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, password));
            return binary;
        }
        internal static Galtarix.PRINOLOR.ImportConnector.Config.tws_fax.base64Binary GetTwsFaxLicensElement(string function, string userName, GaltarixSecureString password)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.tws_fax.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.tws_fax.base64Binary();

            binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, password));
            return binary;
        }
        internal static Galtarix.PRINOLOR.ImportConnector.Config.tws.base64Binary GetTwsLicenselement(string function, string userName, GaltarixSecureString password)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.tws.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.tws.base64Binary();
            binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, password));
            return binary;
        }

        internal static Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary GetAlbinLicenselement(string function, string userName, GaltarixSecureString password)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary();
            binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, password));
            return binary;
        }

        internal static Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary GetAlbinLicenseElement(string function, string userName, GaltarixSecureString password)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary();
            binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, password));
            return binary;
            
        }

        /// <summary>
        /// Sends password and client secret together in the one password field, joined by CR LF, so
        /// p1 and s1 end up as p1\r\ns1 inside the &lt;P&gt; element.
        /// </summary>
        internal static Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary GetAlbinLicenseElement(string function, string userName, GaltarixSecureString password, GaltarixSecureString clientsecret)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary();
            GaltarixSecureString userpasswclientsecret = new GaltarixSecureString();
            userpasswclientsecret.AppendGaltarixSecureString(password, true);
            userpasswclientsecret.AppendString("\r\n");
            userpasswclientsecret.AppendGaltarixSecureString(clientsecret, true);
            binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, userpasswclientsecret));

            // Runs after GetLicenseElement has already encrypted the combined value, so clearing
            // it does not affect the returned element.
            userpasswclientsecret.SecureClear();                     //clear the password and client secret

            return binary;

        }

        /// <summary>
        /// With a Windows user given, the user and password fields each carry two values separated
        /// by CR LF: the user field becomes userName\r\nwinUser and the password field
        /// password\r\nwinPassword. With winUser null or empty, winPassword is ignored and the
        /// plain credentials are sent.
        /// </summary>
        internal static Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary GetAlbinLicenselement(string function, string userName, GaltarixSecureString password, string winUser, GaltarixSecureString winPassword)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary();
            if (!string.IsNullOrEmpty(winUser))
            {
                string user = string.Format("{0}\r\n{1}", userName, winUser);
                GaltarixSecureString pass = new GaltarixSecureString();
                pass.AppendGaltarixSecureString(password, true);
                pass.AppendString("\r\n");
                pass.AppendGaltarixSecureString(winPassword, true);
                binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, user, pass));
                pass.SecureClear();                     //clear the passwords
            }
            else
            {
                binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, password));
            }

            return binary;

        }

        /// <summary>
        /// Builds the same element as GetAlbinLicenselement with the same five arguments; a
        /// combined secure string exists, and is cleared, only on the Windows-user branch.
        /// </summary>
        internal static Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary GetAlbinLicenseElement(string function, string userName, GaltarixSecureString password, string winUser, GaltarixSecureString winPassword)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary binary = new Galtarix.PRINOLOR.ImportConnector.Config.albin.base64Binary();
            if (!string.IsNullOrEmpty(winUser))
            {
                string user = string.Format("{0}\r\n{1}", userName, winUser);
                GaltarixSecureString pass = new GaltarixSecureString();
                pass.AppendGaltarixSecureString(password, true);
                pass.AppendString("\r\n");
                pass.AppendGaltarixSecureString(winPassword, true);
                binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, user, pass));
                pass.SecureClear();                     //clear the passwords
            }
            else
            {
                binary.Text = License.ToStringArray(Licensing.License.GetLicenseElement(function, userName, password));
            }

            return binary;

        }







    }
    /// <summary>
    /// Licensing utilites.
    /// </summary>
    class License
    {

        /// <summary>
        /// Cipher key text, decoded from a UTF-16 little-endian byte table. Encrypt and Decrypt
        /// turn it into UTF-8 bytes and pin those for the Crypt routines.
        /// </summary>
        static private string _key = System.Text.UnicodeEncoding.Unicode.GetString(
            new byte[] { 
                0x4B, 0x00, 0x45, 0x00, 0x59, 0x00, 0x50, 0x00, 0x4C, 0x00, 0x41, 0x00, 0x43, 0x00, 0x45, 0x00, 0x48, 0x00, 0x4F, 0x00, 0x4C, 0x00, 0x44, 0x00, 0x45, 0x00, 0x52, 0x00 }
            );

        private Galtarix.Common.DORVOLINLog.Logger _logger = Logger.GetLoggerInstance(typeof(License));

        /// <summary>
        /// Number written into the &lt;L&gt; element by the three-argument GetLicenseElement; the
        /// overload taking licenseBits writes its own number there instead.
        /// </summary>
        private const int KC_CONNECTOR_LIC_ID = 3;

        /// <summary>
        /// Splits a character array into one-character strings in the same order: QUJD becomes {Q,
        /// U, J, D}, and an empty array gives an empty result.
        /// </summary>
        internal static string[] ToStringArray(char[] charArray)
        {
            System.Collections.Generic.List<string> tmp = new System.Collections.Generic.List<string>();
            foreach (char ch in charArray)
            {
                tmp.Add(ch.ToString());
            }

            return tmp.ToArray();
        }

        public License()
        {
        }


        /// <summary>
        /// writeLicenseTrace writes only when this is nonzero and the logger has debug enabled.
        /// </summary>
        private static int _cryptComparison = 0;

        /// <summary>
        /// For function F, user U and password P the plain text is
        /// &lt;C&gt;&lt;R&gt;F&lt;/R&gt;&lt;U&gt;U&lt;/U&gt;&lt;P&gt;P&lt;/P&gt;&lt;L&gt;3&lt;/L&gt;&lt;/C&gt;
        /// followed by a NUL character. Function and user name are inserted as they are, without
        /// XML escaping.
        /// </summary>
        internal static char[] GetLicenseElement(string function, string userName, GaltarixSecureString password)
        {
            GaltarixSecureString passTemplate = new GaltarixSecureString();
            passTemplate.AppendString("<C><R>");
            passTemplate.AppendString(function);
            passTemplate.AppendString("</R><U>");
            passTemplate.AppendString(userName);
            passTemplate.AppendString("</U><P>");
            passTemplate.AppendGaltarixSecureString(password, true);
            passTemplate.AppendString(string.Format("</P><L>{0}</L></C>\0", KC_CONNECTOR_LIC_ID)); //null terminate string

#pragma warning disable BG0005 // Stack allocation
            char[] passTemplateChars;
            // Moves the template out of the secure string into a plain char array; that array is
            // wiped below once its UTF-8 bytes exist.
            passTemplate.ToCharArrayAndClear(out passTemplateChars);
#pragma warning restore BG0005 // Stack allocation

            // UTF-8 bytes are padded with zeros to whole 8-byte blocks, so a 61-byte template
            // becomes 64 bytes.
            byte[] encodedPassword = Pad264bitBlock(System.Text.Encoding.UTF8.GetBytes(passTemplateChars));

            // The 8-byte file-time stamp goes first, so the plain buffer differs from call to call
            // even for equal credentials. Padding leaves those 8 bytes unchanged, and the total
            // stays a multiple of 8, for example 8 + 64 = 72 bytes.
            System.Collections.Generic.List<byte> encryptedRequest = new System.Collections.Generic.List<byte>(Pad264bitBlock(BitConverter.GetBytes(System.DateTime.UtcNow.ToFileTime())));
            encryptedRequest.AddRange(encodedPassword);

            System.Array.Clear(passTemplateChars, 0, passTemplateChars.Length);

            // 72 bytes encrypt to 72 bytes and come back as 96 base64 characters, 4 for every 3
            // bytes.
            string encryptedRequestString = Encrypt(encryptedRequest.ToArray(), _key);


            return encryptedRequestString.ToCharArray();


        }
        /// <summary>
        /// Appends one line to licenseTrace.log in the directory of the brand's log file path and
        /// creates the file on the first write. Encrypt and Decrypt call it at each step; with the
        /// switch at zero or debug logging off it does nothing.
        /// </summary>
        private static void writeLicenseTrace(string traceLine)
        {
            Galtarix.Common.DORVOLINLog.Logger logger = Logger.GetLoggerInstance(typeof(License));

            if (_cryptComparison != 0 && logger.IsDebugEnabled)
            {
                string fileName = string.Format("{0}\\licenseTrace.log", System.IO.Path.GetDirectoryName(BrandProviderRegistry.Instance().GetLogFilePath()));
                if (!File.Exists(fileName))
                {
                    string[] initText = new string[] { traceLine + Environment.NewLine };
                    File.WriteAllText(fileName, initText[0]);
                }
                else
                {
                    string[] initText = new string[] { traceLine + Environment.NewLine };
                    File.AppendAllText(fileName, initText[0]);
                }
            }
        }


        /// <summary>
        /// Same layout, timestamp prefix and encryption as the three-argument overload, except that
        /// &lt;L&gt; holds licenseBits, so 12 gives &lt;L&gt;12&lt;/L&gt;.
        /// </summary>
        internal static char[] GetLicenseElement(string function, string userName, GaltarixSecureString password, int licenseBits)        {



            GaltarixSecureString passTemplate = new GaltarixSecureString();
            passTemplate.AppendString("<C><R>");
            passTemplate.AppendString(function);
            passTemplate.AppendString("</R><U>");
            passTemplate.AppendString(userName);
            passTemplate.AppendString("</U><P>");
            passTemplate.AppendGaltarixSecureString(password, true);
            passTemplate.AppendString(string.Format("</P><L>{0}", licenseBits)); //License requests containing lic bits is different
            passTemplate.AppendString("</L></C>\0"); //null terminate string

#pragma warning disable BG0005 // Stack allocation
            char[] passTemplateChars;
            passTemplate.ToCharArrayAndClear(out passTemplateChars);
#pragma warning restore BG0005 // Stack allocation

            byte[] encodedPassword = Pad264bitBlock(System.Text.Encoding.UTF8.GetBytes(passTemplateChars));
            
            System.Collections.Generic.List<byte> encryptedRequest = new System.Collections.Generic.List<byte>(Pad264bitBlock(BitConverter.GetBytes(System.DateTime.UtcNow.ToFileTime())));
            encryptedRequest.AddRange(encodedPassword);

            System.Array.Clear(passTemplateChars, 0, passTemplateChars.Length);

            string encryptedRequestString = Encrypt(encryptedRequest.ToArray(), _key);

            return encryptedRequestString.ToCharArray();
        }


        /// <summary>
        /// Encrypts the password's UTF-8 bytes directly, with the timestamp block in front but
        /// without the tagged template or a NUL terminator. The password arrives as a plain string,
        /// so nothing here is cleared.
        /// </summary>
        internal static char[] EncryptPassword(string function, string password)
        {
            byte[] encodedPassword = Pad264bitBlock(System.Text.Encoding.UTF8.GetBytes(password));

            System.Collections.Generic.List<byte> encryptedRequest = new System.Collections.Generic.List<byte>(Pad264bitBlock(BitConverter.GetBytes(System.DateTime.UtcNow.ToFileTime())));
            encryptedRequest.AddRange(encodedPassword);

            string encryptedRequestString = Encrypt(encryptedRequest.ToArray(), _key);

            return encryptedRequestString.ToCharArray();
        }


        /* DECRYPT */
        /// <summary>Decrypt tcsi xml request
        /// </summary>
        /// <param name="input">Encrypted tscs request</param>
        /// <param name="encrKey">The key for decrypting</param>
        /// <returns>Decrypted string</returns>
        unsafe private static string Decrypt(byte[] input, string encrKey)
        {
            // Pads the ciphertext to whole 8-byte blocks and decrypts it into an output buffer of
            // the same size. Input, output and key are pinned with GCHandles so the unsafe Crypt
            // routine can work on raw pointers without the garbage collector moving the arrays.
            input = Pad264bitBlock(input);
            byte[] output = new byte[input.Length];

            //Write to debug trace where we are in the license process

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning request");
            GCHandle hInput = GCHandle.Alloc(input, GCHandleType.Pinned);
            IntPtr pInput = hInput.AddrOfPinnedObject();
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + pInput.ToString());

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning output");
            GCHandle hOutput = GCHandle.Alloc(output, GCHandleType.Pinned);
            IntPtr pOutput = hOutput.AddrOfPinnedObject();
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + pOutput.ToString());

            byte[] key = System.Text.Encoding.UTF8.GetBytes(encrKey);
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning key");
            GCHandle hKey = GCHandle.Alloc(key, GCHandleType.Pinned);
            IntPtr pKey = hKey.AddrOfPinnedObject();
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + pKey.ToString());

            // The cipher runs only when all three pinned addresses are positive; otherwise output
            // keeps its initial zeros and is returned that way.
            if ((pInput.ToInt64() > 0) && (pOutput.ToInt64() > 0) && (pKey.ToInt64() > 0))
            {
                Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing.Crypt crypter = new Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing.Crypt();
                writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   <-- Decrypting");
                crypter.XteaCbcDecr((void*)pInput, (void*)pOutput, input.Length, (void*)pKey);
            }

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Freeing GCHandles");
            // Handles are freed only after the cipher call, because freeing them earlier would let
            // the buffers move under the pointers.
            hInput.Free();
            hOutput.Free();
            hKey.Free();

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Decryption --> Returning Output param ");

            // Decoded as UTF-8 including the padding, so trailing zero bytes come back as NUL
            // characters at the end of the string.
            return System.Text.Encoding.UTF8.GetString(output);

        }

        /* ENCRYPT */
        /// <summary>Encrypt tcsi xml request
        /// </summary>
        /// <param name="input">Plain text tcsi request</param>
        /// <param name="encrKey">The key for encrypting</param>
        /// <returns>Encrypted base64 string</returns>
        unsafe private static string Encrypt(byte[] input, string encrKey)
        {
            // Buffers from GetLicenseElement and EncryptPassword are already whole blocks, so this
            // padding leaves them unchanged.
            input = Pad264bitBlock(input);
            byte[] output = new byte[input.Length];

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning request");
            GCHandle hInput = GCHandle.Alloc(input, GCHandleType.Pinned);
            IntPtr pInput = hInput.AddrOfPinnedObject();
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + pInput.ToString());

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning output");
            GCHandle hOutput = GCHandle.Alloc(output, GCHandleType.Pinned);
            IntPtr pOutput = hOutput.AddrOfPinnedObject();
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + pOutput.ToString());

            byte[] key = System.Text.Encoding.UTF8.GetBytes(encrKey);
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning key");
            GCHandle hKey = GCHandle.Alloc(key, GCHandleType.Pinned);
            IntPtr pKey = hKey.AddrOfPinnedObject();
            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + pKey.ToString());

            if ((pInput.ToInt64() > 0) && (pOutput.ToInt64() > 0) && (pKey.ToInt64() > 0))
            {
                Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing.Crypt crypter = new Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing.Crypt();
                writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   <-- Encrypting");
                // Encrypts input.Length bytes from the pinned input into the pinned output, with
                // the same pinning and pointer check as Decrypt.
                crypter.XteaCbcEncr((void*)pInput, (void*)pOutput, input.Length, (void*)pKey);
            }

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Freeing GCHandles");
            hInput.Free();
            hOutput.Free();
            hKey.Free();

            writeLicenseTrace(System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "  Encryption --> Returning Output param");

            // The ciphertext is returned as base64, which GetLicenseElement then turns into a char
            // array.
            return Convert.ToBase64String(output);

        }

        /// <summary>
        /// Appends zero bytes until the length is a multiple of 8: 13 bytes become 16, 16 bytes
        /// stay 16, and an empty array stays empty.
        /// </summary>
        private static byte[] Pad264bitBlock(byte[] content)
        {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>(content);
            while (data.Count % 8 != 0)
            {
                data.Add(0);
            }

            return data.ToArray();
        }

        /// <summary>
        /// Removes trailing zero bytes, including zeros that belonged to the content, so {0x41, 0,
        /// 0} gives {0x41}. An empty or all-zero array drives the index to -1 and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static byte[] PadFrom64bitBlock(byte[] content)
        {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>(content);
            int i = data.Count - 1;
            while (data[i] == 0)
            {
                data.RemoveAt(i--);
            }

            return data.ToArray();
        }
    }
}
