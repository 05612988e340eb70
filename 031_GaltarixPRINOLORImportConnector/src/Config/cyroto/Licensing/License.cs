/*
 * Builds and encrypts license elements and passwords. GetLicenseElement wraps the function, user,
 * password and a license value in a small tagged text and puts an 8-byte UTC file-time block in
 * front. It then hands the bytes to Encrypt, which zero-pads them to 8-byte blocks, runs them
 * through Crypt's XTEA chaining under the UTF-8 bytes of _key and returns Base64. EncryptPassword
 * takes the same path with the bare password. Decrypt reverses the cipher step, and
 * writeLicenseTrace records each pinning step in a separate file when tracing is on.
 */
using System;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing
{
	class License
	{
		/// <summary>
		/// Its UTF-8 bytes are pinned and passed as the key to both cipher directions, which read
		/// the first 16 bytes as four uints.
		/// </summary>
		private static readonly string _key = "LICENSE_KEY_PLACEHOLDER";
		private Logger _logger = Logger.GetLoggerInstance(typeof(License));

		/// <summary>
		/// Written as the &lt;L&gt; value by the three-argument GetLicenseElement.
		/// </summary>
		private const int KC_CONNECTOR_LIC_ID = 3;


		/// <summary>
		/// Turns each char into a one-character string, so {'a','b'} becomes {"a","b"}; an empty
		/// array gives an empty array.
		/// </summary>
		internal static string[] ToStringArray(Char[] charArray)
		{
			//1 char is 2 bytes in Unicode
			List<String> result = new List<string>();
			foreach (Char c in charArray)
			{
				result.Add(c.ToString());
			}
			return result.ToArray();
		}

		/// <summary>
		/// Returns an array of encrypted 64 bit blocks
		/// </summary>
		internal static char[] GetLicenseElement(string function, string userName, GaltarixSecureString password)
		{
			GaltarixSecureString licenseElementStr = new GaltarixSecureString();
			// Produces <C><R>function</R><U>user</U><P>password</P><L>3</L></C> ending in a NUL
			// character, which sits ahead of any zero padding.
			licenseElementStr.AppendString("<C><R>");
			licenseElementStr.AppendString(function);
			licenseElementStr.AppendString("</R><U>");
			licenseElementStr.AppendString(userName);
			licenseElementStr.AppendString("</U><P>");
			licenseElementStr.AppendGaltarixSecureString(password, true);
			licenseElementStr.AppendString("</P><L>" + KC_CONNECTOR_LIC_ID + "</L></C>\0");

			if (password == null || password.GetLength() == 0 || string.IsNullOrEmpty(userName))
			{
                string.Format("<C><R>{0}</R><L>{1}</L></C>\0", function, KC_CONNECTOR_LIC_ID);
			}
			
			Char[] licenseElementChar;

			// After this the text becomes UTF-8 bytes padded to 8-byte blocks behind the 8-byte
			// time block, which Encrypt chains into every later block. Example: 45 text bytes pad
			// to 48, making 56 bytes in all, 7 blocks and 76 Base64 characters.
			licenseElementStr.ToCharArrayAndClear(out licenseElementChar);

		
			//Encode plain LE string into byte array
			Byte[] licenseElementBytesPlain = Pad264bitBlock(System.Text.Encoding.UTF8.GetBytes(licenseElementChar));

			//Get UTC FileTime byte array
			List<Byte> licenseElement = new List<byte>(Pad264bitBlock(BitConverter.GetBytes(DateTime.UtcNow.ToFileTime())));

			//combine plain text Byte arrays
			licenseElement.AddRange(licenseElementBytesPlain);

			//Clear from memory as well
			Array.Clear(licenseElementChar, 0, licenseElementChar.Length);

			//Encrypt the complete LE and return the encoded string
			return Encrypt(licenseElement.ToArray(), _key).ToCharArray();

		}


        /// <summary>
        /// Appends a line to licenseTrace.log in the directory of the brand's log file, creating
        /// the file if absent. It writes only while _cryptComparison is nonzero and debug logging
        /// is enabled. Being static, it fetches its own logger rather than the instance _logger.
        /// </summary>
        private static void writeLicenseTrace(String traceLine)
        {
            Logger logger = Logger.GetLoggerInstance(typeof(License));

            if ((_cryptComparison != 0) && (logger.IsDebugEnabled))
            {
                String traceFilePath = string.Format(@"{0}\licenseTrace.log", Path.GetDirectoryName(BrandProviderRegistry.Instance().GetLogFilePath()));

                if (!File.Exists(traceFilePath))
                {
                    String content = traceLine + Environment.NewLine;
                    File.WriteAllText(traceFilePath, content);
                }
                else
                {
                    String content = traceLine + Environment.NewLine;
                    File.AppendAllText(traceFilePath, content);
                }
            }
        }

        /// <summary>
        /// Returns an array of encrypted 64 bit blocks with intended License Bits
        /// </summary>
        internal static char[] GetLicenseElement(string function, string userName, GaltarixSecureString password, int licenseBits)
        {
            GaltarixSecureString licenseElementStr = new GaltarixSecureString();
            licenseElementStr.AppendString("<C><R>");
            licenseElementStr.AppendString(function);
            licenseElementStr.AppendString("</R><U>");
            licenseElementStr.AppendString(userName);
            licenseElementStr.AppendString("</U><P>");
            licenseElementStr.AppendGaltarixSecureString(password, true);
            // Same layout as the other overload, but licenseBits is supplied by the caller, so 5
            // gives <L>5</L>.
            licenseElementStr.AppendString("</P><L>" + licenseBits);
            licenseElementStr.AppendString("</L></C>\0");

            Char[] licenseElementChar;

            licenseElementStr.ToCharArrayAndClear(out licenseElementChar);

            //Encode plain LE string into byte array
            Byte[] licenseElementBytesPlain = Pad264bitBlock(System.Text.Encoding.UTF8.GetBytes(licenseElementChar));

            //Get UTC FileTime byte array
            List<Byte> licenseElement = new List<byte>(Pad264bitBlock(BitConverter.GetBytes(DateTime.UtcNow.ToFileTime())));

            //combine plain text Byte arrays
            licenseElement.AddRange(licenseElementBytesPlain);

            //Clear from memory as well
            Array.Clear(licenseElementChar, 0, licenseElementChar.Length);

            //Encrypt the complete LE and return the encoded string
            return Encrypt(licenseElement.ToArray(), _key).ToCharArray();

        }


		/// <summary>
		/// Returns an array of encrypted 64 bit blocks
		/// </summary>
		internal static Char[] EncryptPassword(string function, string password)
		{
			// Same block layout as GetLicenseElement, but the payload is the raw password with no
			// tags and no NUL terminator; a null password makes GetBytes throw
			// ArgumentNullException.
			Byte[] licenseElementBytesPlain = Pad264bitBlock(System.Text.Encoding.UTF8.GetBytes(password));

			//Get UTC FileTime byte array
			List<Byte> licenseElement = new List<byte>(Pad264bitBlock(BitConverter.GetBytes(DateTime.UtcNow.ToFileTime())));

			//combine plain text Byte arrays
			licenseElement.AddRange(licenseElementBytesPlain);

			//Encrypt the complete LE and return the encoded string
			return Encrypt(licenseElement.ToArray(), _key).ToCharArray();

		}

		/// <summary>
		/// Takes ciphertext bytes, not the Base64 text Encrypt returns. It pins the input, output
		/// and key arrays with GCHandles so XteaCbcDecr gets stable pointers, then decodes the
		/// whole output as UTF-8. Zero padding is not removed and comes back as NUL characters.
		/// </summary>
		unsafe private static String Decrypt(Byte[] input, String encrKey)
		{
			input = Pad264bitBlock(input);

			Byte[] output = new Byte[input.Length];
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning request");
			GCHandle inH = GCHandle.Alloc(input, GCHandleType.Pinned);
			IntPtr inP = inH.AddrOfPinnedObject();

            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + inP.ToString());
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning output");
			GCHandle outH = GCHandle.Alloc(output, GCHandleType.Pinned);
			IntPtr outP = outH.AddrOfPinnedObject();
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + outP.ToString());
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning key");

			Byte[] temporaryKey = UnicodeEncoding.UTF8.GetBytes(encrKey);
			GCHandle kH = GCHandle.Alloc(temporaryKey, GCHandleType.Pinned);
			IntPtr kP = kH.AddrOfPinnedObject();
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + kP.ToString());

			// If any address is zero the cipher is skipped, and the zero-filled output is returned
			// as it is.
			if (inP != IntPtr.Zero && outP != IntPtr.Zero && kP != IntPtr.Zero)
			{
				Crypt xtea = new Crypt();
                writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   <-- Decrypting");

				xtea.XteaCbcDecr(inP.ToPointer(), outP.ToPointer(), input.Length, kP.ToPointer());
			}
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Freeing GCHandles");
			// The handles are freed only after the cipher call, because the raw pointers stay
			// valid only while the arrays are pinned.
			inH.Free();
			outH.Free();
			kH.Free();
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Decryption --> Returning Output param ");


			return UnicodeEncoding.UTF8.GetString(output);
		}

		/// <summary>
		/// Mirrors Decrypt with XteaCbcEncr and returns Base64, whose length is 4 × ceil(bytes /
		/// 3); for example, 56 bytes give 76 characters.
		/// </summary>
		unsafe private static String Encrypt(Byte[] input, String encrKey)
		{
			input = Pad264bitBlock(input);

			Byte[] output = new Byte[input.Length];
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning request");
			GCHandle inH = GCHandle.Alloc(input, GCHandleType.Pinned);
			IntPtr inP = inH.AddrOfPinnedObject();
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + inP.ToString());
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning output");

			GCHandle outH = GCHandle.Alloc(output, GCHandleType.Pinned);
			IntPtr outP = outH.AddrOfPinnedObject();
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + outP.ToString());
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Creating GCHandle for pinning key");

			Byte[] temporaryKey = UnicodeEncoding.UTF8.GetBytes(encrKey);
			GCHandle kH = GCHandle.Alloc(temporaryKey, GCHandleType.Pinned);
			IntPtr kP = kH.AddrOfPinnedObject();
			
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Pinned GCHandle -  " + kP.ToString());
			if (inP != IntPtr.Zero && outP != IntPtr.Zero && kP != IntPtr.Zero)
			{
				Crypt xtea = new Crypt();
                writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   <-- Encrypting");

				xtea.XteaCbcEncr(inP.ToPointer(), outP.ToPointer(), input.Length, kP.ToPointer());
			}
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "   Freeing GCHandles");

            inH.Free();
			outH.Free();
			kH.Free();
            writeLicenseTrace(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "  Encryption --> Returning Output param");

			return Convert.ToBase64String(output);
		}

		/// <summary>
		/// Appends zero bytes until the length is a multiple of 8: 13 bytes become 16, 16 stay 16,
		/// and an empty array stays empty, which gives zero blocks.
		/// </summary>
		private static Byte[] Pad264bitBlock(Byte[] content)
		{
			List<Byte> paddedContent = new List<byte>(content);
			while (paddedContent.Count % 8 != 0)
				paddedContent.Add(0);

			return paddedContent.ToArray();
		}

		/// <summary>
		/// Removes trailing zero bytes, including the NUL terminator. An empty or all-zero array
		/// drives index to -1, and the indexer throws ArgumentOutOfRangeException.
		/// </summary>
		private static Byte[] PadFrom64bitBlock(Byte[] content)
		{
			List<Byte> paddedContent = new List<byte>(content);
			int index = paddedContent.Count - 1;
			while (paddedContent[index] == 0)
			{
				paddedContent.RemoveAt(index--);
			}
			return paddedContent.ToArray();
		}
        /// <summary>
        /// writeLicenseTrace writes lines only while this is nonzero.
        /// </summary>
        private static int _cryptComparison = 0;
	}

}
