/*
 * Signs a PDF in place inside a seekable, writable stream. It finds a reserved placeholder after a
 * page-specific marker, writes the byte-range bounds back into the file, signs every byte outside
 * the placeholder with RSA, then writes the signature as hex into the placeholder. The private
 * steps share only the stream and a RectangleF whose fields hold byte offsets. X is where the
 * first range starts, Y is its length and also where the placeholder starts, Width is where the
 * second range starts, and Height is its length. Each step puts the stream back at the position it
 * found.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Digital signature utility class
/// </summary>
internal sealed class PdfSigner
{
    #region Detached digital signing
    /// <summary>
    /// Sign object with digital signature
    /// </summary>
    /// <param name="pdfContainer"> Input pdf to be signed</param>
    /// <param name="startPage"> Page in pdf to be signed </param>
    /// <param name="certificate"> X509 certificate to be used for signing </param>
    /// <param name="digestMethod"> Digest method to be used for digital signing </param>
    public static void Sign(Stream pdfContainer, int startPage, X509Certificate2 certificate, HashAlgorithmKind3 digestMethod)
    {
        // Find signable area
        RectangleF signableArea = FindSignableArea(pdfContainer, startPage);

        // Write signable area bounds to the document
        WriteSignableArea(pdfContainer, signableArea);

        // Get signable area contents and sign data
        byte[] rsaSignature = ComputeSignature(ReadSignableContent(pdfContainer, signableArea), certificate, digestMethod);

        // Write signature to signable area
        WriteSignature(pdfContainer, rsaSignature, signableArea);
    }

    /// <summary>
    /// Scans one byte offset at a time for the page marker. On a hit it skips the marker, the
    /// page-number key and 31 more bytes, then compares the next 8 bytes with the signature marker.
    /// That comparison needs the signature marker to be exactly 8 bytes long. Example: keyLength 10
    /// found at i=100 with a 5-character page key gives xrefStartPos 146 and signStart 155. If no
    /// match is found, signStart stays 0.
    /// </summary>
    private static System.Drawing.RectangleF FindSignableArea(System.IO.Stream pdfContainer, int startPage)
    {
        System.Drawing.RectangleF result = System.Drawing.RectangleF.Empty;
        long start = pdfContainer.Position;

        pdfContainer.Position = 0;
        // Search for string for dictionary's page object index
        string pageSearchString = string.Format(StringDecoder2.GetString(1580249428), startPage);
        byte[] startSearchChar = new byte[8];
        byte[] signRectSearchString = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580249440));
        byte[] pageSearchBytes = System.Text.Encoding.ASCII.GetBytes(pageSearchString);
        int keyLength = pageSearchBytes.Length;
        int signStart = 0;
        byte[] nextbytes = new byte[keyLength];

        int i;
        // Stopping keyLength bytes short of the end keeps every read of keyLength bytes inside the
        // stream.
        for (i = 0; i < pdfContainer.Length - keyLength; i++)
        {
            pdfContainer.Position = i;
            pdfContainer.Read(nextbytes, 0, keyLength);

            if ((pageSearchBytes.Length == nextbytes.Length) && ArrayUtil2.HasPrefix(pageSearchBytes, nextbytes, pageSearchBytes.Length))
            {
                int pageNoKeyLength = string.Format(StringDecoder2.GetString(1580249457)).Length;
                int xrefStartPos = i + keyLength + pageNoKeyLength + 30 + 1;
                pdfContainer.Position = xrefStartPos;
                pdfContainer.Read(startSearchChar, 0, 8);
                if ((signRectSearchString.Length == startSearchChar.Length) && ArrayUtil2.HasPrefix(signRectSearchString, startSearchChar, signRectSearchString.Length))
                {
                    xrefStartPos += 9; //characters for signature search string
                    signStart = xrefStartPos;
                    break;
                }
                pdfContainer.Position = i;
            }
        }
        
        result.Y = signStart;
        // WriteSignature fills Y+1 through Y+32000, so the second range starts at Y+32002, two
        // bytes past Y+32000. For signStart 155 in a 40000-byte file, Width is 32157 and Height is
        // 7843.
        result.Width = signStart + 32000 + 2;
        result.Height = pdfContainer.Length - result.Width;

        pdfContainer.Position = start;

        return result;
    }

    /// <summary>
    /// Writes the formatted bounds 40 bytes before the placeholder start. PadRight only pads to at
    /// least 30 characters and never shortens the text, and each character is cast to a single
    /// byte.
    /// </summary>
    private static void WriteSignableArea(System.IO.Stream pdfContainer, System.Drawing.RectangleF signableArea)
    {
        int position = ((int)signableArea.Y)- 40;
        
        string s = string.Format(StringDecoder2.GetString(1580249373), signableArea.X, signableArea.Y, signableArea.Width, signableArea.Height).PadRight(30);

        byte[] data = new byte[s.Length];
        for (int l = 0; l < s.Length; l++)
            data[l] = (byte)s[l];

        long old_pos = pdfContainer.Position;
        pdfContainer.Position = position;
        pdfContainer.Write(data, 0, data.Length);
        pdfContainer.Position = old_pos;
    }

    /// <summary>
    /// Joins the two ranges into a new MemoryStream, leaving out the placeholder, so writing the
    /// signature later does not change the bytes that were signed.
    /// </summary>
    private static System.IO.Stream ReadSignableContent(System.IO.Stream out_stream, System.Drawing.RectangleF signableArea)
    {
        long old_pos = out_stream.Position;
        byte[] Arr1 = new byte[(int)signableArea.Y];
        byte[] Arr2 = new byte[(int)signableArea.Height];
        out_stream.Position = (int)signableArea.X;
        out_stream.Read(Arr1, 0, Arr1.Length);
        out_stream.Position = (int)signableArea.Width;
        out_stream.Read(Arr2, 0, Arr2.Length);
        byte[] arr3 = new byte[Arr1.Length + Arr2.Length];
        Arr1.CopyTo(arr3, 0);
        Arr2.CopyTo(arr3, Arr1.Length);
        MemoryStream stream = new MemoryStream(arr3);
        out_stream.Position = old_pos;
        return stream;
    }

    /// <summary>
    /// Requires a certificate that has an RSA private key. For Sha1 the content is hashed by
    /// Sha1Hasher8, that digest is hashed again with SHA1, and the result goes to SignHash. Every
    /// other digest method lets SignData hash the content itself. Both paths use PKCS#1 v1.5
    /// padding.
    /// </summary>
    private static byte[] ComputeSignature(System.IO.Stream inputStream, X509Certificate2 certificate, HashAlgorithmKind3 digestMethod)
    {
        byte[] content = UtilityHelpers.ReadAllBytes(inputStream);
        RSA rsa = certificate.GetRSAPrivateKey();
        // The algorithm name comes from the enum name in upper case, so Sha256 becomes "SHA256".
        HashAlgorithmName hashName = new HashAlgorithmName(digestMethod.ToString().ToUpper());
        if (digestMethod == HashAlgorithmKind3.Sha1)
        {
            byte[] datatotal;
            var data = new Sha1Hasher8().ComputeHash(content);
            SHA1 sha = SHA1.Create();
            byte[] dataChecksum = sha.ComputeHash(data);
            datatotal = dataChecksum;
            return rsa.SignHash(datatotal, hashName, RSASignaturePadding.Pkcs1);
        }
        byte[] realSign = rsa.SignData(content, hashName, RSASignaturePadding.Pkcs1);
        return realSign;
    }

    /// <summary>
    /// The placeholder is first filled with ASCII '0' (0x30), and the hex text overwrites it from
    /// the start, so any space after the signature stays '0'. The block is written at Y+1, matching
    /// the offsets set by FindSignableArea.
    /// </summary>
    private static void WriteSignature(System.IO.Stream pdfContainer, byte[] realSignature, System.Drawing.RectangleF signableArea)
    {
        string signature = BitConverter.ToString(realSignature).Replace(StringDecoder2.GetString(1580698598), string.Empty);

        var bs = new byte[32000];
        for (var i = 0; i < bs.Length; ++i)
        {
            bs[i] = 0x30;
        }

        for (var i = 0; i < signature.Length; ++i)
        {
            bs[i] = (byte)signature[i];
        }

        long old_pos = pdfContainer.Position;
        pdfContainer.Position = (int)signableArea.Y + 1;
        pdfContainer.Write(bs, 0, bs.Length);
        pdfContainer.Position = old_pos;
    }

    /// <summary>
    /// Maps each supported digest method to its Oid; any other value throws ArgumentException.
    /// </summary>
    private static Oid GetDigestOid(HashAlgorithmKind3 digestMethod)
    {
        switch (digestMethod)
        {
            case HashAlgorithmKind3.Md5:
                return new Oid(StringDecoder2.GetString(1580249381));
            case HashAlgorithmKind3.Sha1:
                return new Oid(StringDecoder2.GetString(1580249407));
            case HashAlgorithmKind3.Sha256:
                return new Oid(StringDecoder2.GetString(1580249392));
            case HashAlgorithmKind3.Sha384:
                return new Oid(StringDecoder2.GetString(1580249543));
            case HashAlgorithmKind3.Sha512:
                return new Oid(StringDecoder2.GetString(1580249562));
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580249577));
        }
    }

    #endregion
}
