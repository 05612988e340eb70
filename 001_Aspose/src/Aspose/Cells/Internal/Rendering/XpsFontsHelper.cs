using System;
using System.IO;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    class XpsFontsHelper
    {
        public static OpcPackagePart ObfuscateFont(TTFontSubset fontSubset, string fontResourceName)
        {
            byte[] fontBytes;
            using (MemoryStream ms = new MemoryStream())
            {
                fontSubset.WriteToStream(ms, true, false);
                fontBytes = PalStreamUtil.CopyStreamToByteArray(ms, false);
            }

            return ObfuscateFont(fontBytes, fontResourceName);
        }

        private static OpcPackagePart ObfuscateFont(byte[] fontBytes, string fontResourceName)
        {
            byte[] obfuscatedFontBytes = ObfuscateFontCore(fontBytes, fontResourceName);

            OpcPackagePart result = new OpcPackagePart(fontResourceName,
                "application/vnd.ms-package.obfuscated-opentype");

            result.Stream.Write(obfuscatedFontBytes, 0, obfuscatedFontBytes.Length);

            return result;
        }

        /// <remarks>
        /// See <see href="http://www.microsoft.com/typography/otspec/ttch02.htm">TrueType
        /// Font Files</see> chapter for further details.
        /// </remarks>
        private static byte[] ObfuscateFontCore(byte[] fontBytes, string guidName)
        {
            byte[] key = GetGuidBytesFromFontName(guidName);

            // Requires at least 32 bytes of font data, or indexing throws.
            for (int i = 0; i < 32; i++)
            {
                // Uses the 16-byte key back to front: i=0 takes key[15], i=15 takes key[0], and
                // i=16 wraps to key[15] again.
                int keyInd = key.Length - i % key.Length - 1;
                // Changes fontBytes in place, and that same array is returned.
                fontBytes[i] ^= key[keyInd];
            }

            return fontBytes;
        }

        private static byte[] GetGuidBytesFromFontName(string fontName)
        {
            string guidName = System.IO.Path.GetFileNameWithoutExtension(fontName);
            Guid guid = new Guid(guidName);
            // Format N yields 32 hex digits with no dashes, parsed two per byte in string order.
            string guidNoDashes = guid.ToString( "N");

            byte[] result = new byte[16];
            for (int i = 0; i < result.Length; i++)
                result[i] = (byte) PalFormatter.ParseHex(
                    guidNoDashes.Substring(i * 2, 2));

            return result;
        }
    }
}
