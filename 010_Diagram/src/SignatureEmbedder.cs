/*
 * Signs, in place, a document held in a stream. A placeholder is found by a marker string built
 * from the signature index, and the bytes before and after the placeholder form the signed range.
 * The range's numbers are first written into the stream as text. Then the range is read back out,
 * signed with CMS and written as hex into the 32000-byte gap. The steps must run in this order
 * because the range text lies inside the signed head, and every helper restores the stream
 * position it found.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;

[bfy("Do later in Java.")]
internal sealed class SignatureEmbedder
{
	public static void EmbedSignedPayload(Stream stream, int signatureIndex, X509Certificate2 certificate, DigestAlgorithm digestAlgorithm)
	{
		RectangleF byteRange = FindByteRange(stream, (int)signatureIndex);
		WriteByteRange(stream, (RectangleF)byteRange);
		Stream signedContent = ExtractSignedContent(stream, byteRange);
		byte[] signature = CreateSignature(signedContent, certificate, digestAlgorithm);
		WriteSignature(stream, (byte[])signature, byteRange);
	}

	private static RectangleF FindByteRange(Stream stream, int signatureIndex)
	{
		int position;
		byte[] markerBytes;
		int markerLength, offset;
		byte[] buffer, contentsBytes;
		int contentsStart;
		byte[] window;
		RectangleF range = RectangleF.Empty;
		long originalPosition = stream.Position;
		stream.Position = 0L;
		string marker = string.Format(StringTable.GetString2(-231343058), (object)signatureIndex);

		buffer = new byte[8];
		contentsBytes = Encoding.ASCII.GetBytes(StringTable.GetString2(-231343046));

		markerBytes = Encoding.ASCII.GetBytes((string)marker);
		markerLength = markerBytes.Length;
		contentsStart = 0;
		window = new byte[markerLength];
		for (position = 0; position < stream.Length - markerLength; position++)
		{
			stream.Position = position;
			stream.Read(window, 0, markerLength);
			if (markerBytes.Length == window.Length && ArrayHelper2.ArrayEqualsPrefix(markerBytes, window, markerBytes.Length))
			{
				int paddingLength = string.Format(StringTable.GetString2(-231343095), new object[0]).Length;
				// Example: a 10-byte marker at 1000 with a 5-character padding string gives offset
				// 1046. The 8-byte token is read there, and on a match contentsStart becomes 1055.
				// The 30 bytes skipped are the slot that WriteByteRange pads its text to.
				offset = position + markerLength + paddingLength + 30 + 1;
				stream.Position = (long)offset;
				stream.Read(buffer, 0, 8);
				if (contentsBytes.Length == buffer.Length && ArrayHelper2.ArrayEqualsPrefix(contentsBytes, buffer, contentsBytes.Length))
				{
					offset += 9;
					contentsStart = offset;
					break;
				}
				else
				{
					stream.Position = position;
				}
			}
		}

		// The RectangleF carries four numbers, not a shape. X is where the head starts (0, from
		// Empty), Y is the head length, Width is where the tail starts and Height is the tail
		// length. With contentsStart 1055 in a 40000-byte stream, Width is 33057 and Height is
		// 6943. If no marker matched, contentsStart stays 0.
		range.Y = (float)contentsStart;
		range.Width = (float)(contentsStart + 32000 + 2);
		range.Height = stream.Length - range.Width;
		stream.Position = originalPosition;
		return range;
	}

	private static void WriteByteRange(Stream stream, RectangleF range)
	{
		int index;
		object[] values;
		int position = (int)range.Y;
		// Subtracting 40 lands right after the marker and padding: 1055 - 40 = 1015 in the example
		// above, so the 30-byte text ends before the token.
		position += -40;
		long originalPosition = stream.Position;
		string format = StringTable.GetString2(-231343083);
		values = new object[4];
		values[0] = range.X;
		values[1] = range.Y;
		values[2] = range.Width;
		values[3] = range.Height;
		string text = string.Format(format, values).PadRight(30);

		byte[] bytes;
		bytes = new byte[text.Length];
		for (index = 0; index < text.Length; index++)
		{
			bytes[index] = (byte)text[index];
		}
		stream.Position = position;
		stream.Write(bytes, 0, bytes.Length);
		stream.Position = originalPosition;
	}

	private static Stream ExtractSignedContent(Stream stream, RectangleF range)
	{
		long originalPosition = stream.Position;
		// The head is [X, X + Y) and the tail is [Width, Width + Height), so the 32002 bytes
		// around the signature gap are the only ones left out.
		byte[] head = new byte[(int)range.Y];
		byte[] tail = new byte[(int)range.Height];
		stream.Position = (long)(int)range.X;
		stream.Read(head, 0, head.Length);
		stream.Position = (long)(int)range.Width;
		stream.Read(tail, 0, tail.Length);
		byte[] combined = new byte[head.Length + tail.Length];
		head.CopyTo((Array)combined, 0);
		tail.CopyTo((Array)combined, head.Length);
		Stream content = new MemoryStream(combined);
		stream.Position = originalPosition;
		return content;
	}

	private static byte[] CreateSignature(Stream content, X509Certificate2 certificate, DigestAlgorithm digestAlgorithm)
	{
		Sha1Hasher3 hasher = new Sha1Hasher3();
		// The content is hashed by Sha1Hasher3 first, and the CMS message signs that digest as
		// attached content; digestAlgorithm only sets the signer's own digest.
		byte[] digest = hasher.ComputeHash(DataConversionHelper.ReadAllBytes(content));
		ContentInfo contentInfo = new ContentInfo(digest);
		SignedCms signedCms = new SignedCms(contentInfo, false);
		CmsSigner signer = new CmsSigner(certificate);
		signer.IncludeOption = X509IncludeOption.EndCertOnly;
		signer.DigestAlgorithm = GetDigestOid(digestAlgorithm);
		signedCms.ComputeSignature((CmsSigner)signer, false);
		byte[] encoded = signedCms.Encode();
		// 16000 bytes is half the 32000-character gap, since each byte becomes two hex digits;
		// shorter output is zero-padded to that size.
		if (encoded.Length > 16000)
		{
			throw new InvalidOperationException(StringTable.GetString2(-231342851));
		}
		byte[] signature = new byte[16000];
		Array.Copy((Array)encoded, 0, (Array)signature, 0, encoded.Length);
		return signature;
	}

	private static void WriteSignature(Stream stream, byte[] signature, RectangleF range)
	{
		string hex = BitConverter.ToString(signature).Replace(StringTable.GetString2(-231454292), string.Empty);
		byte[] bytes = new byte[32000];
		int index;
		for (index = 0; index < bytes.Length; index++)
		{
			bytes[index] = (byte)hex[index];
		}
		long originalPosition = stream.Position;
		// Writing starts one byte into the range, so the byte at contentsStart and the byte after
		// the hex stay untouched.
		stream.Position = (long)((int)range.Y + 1);
		stream.Write(bytes, 0, bytes.Length);
		stream.Position = originalPosition;
	}

	private static System.Security.Cryptography.Oid GetDigestOid(DigestAlgorithm algorithm)
	{
		DigestAlgorithm selected = algorithm;
		switch (selected)
		{
			case DigestAlgorithm.Md5:
			{
				return new System.Security.Cryptography.Oid(StringTable.GetString2(-231438790));
			}

			case DigestAlgorithm.Sha1:
			{
				return new System.Security.Cryptography.Oid(StringTable.GetString2(-231438766));
			}

			case DigestAlgorithm.Sha256:
			{
				return new System.Security.Cryptography.Oid(StringTable.GetString2(-231438811));
			}

			case DigestAlgorithm.Sha384:
			{
				return new System.Security.Cryptography.Oid(StringTable.GetString2(-231343254));
			}

			case DigestAlgorithm.Sha512:
			{
				return new System.Security.Cryptography.Oid(StringTable.GetString2(-231343233));
			}

			default:
			{
				// Any algorithm other than the five listed throws ArgumentException.
				throw new System.ArgumentException(StringTable.GetString2(-231343284));
			}
		}
	}

	public SignatureEmbedder()
	{
	}
}
