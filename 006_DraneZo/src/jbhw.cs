/*
 * Reads a two-part signature structure and checks it against a certificate request, and supplies
 * DER helpers that build, split and join ASN.1 elements. SignatureBlock takes an identifier from
 * the first part and verifier data from the optional second part. ValidateSignature then compares
 * key identifier, public key, name and serial number against the request, throwing
 * ErrorCodeException at the first mismatch. DerHelpers covers the byte-level side: concatenating
 * child contents, splitting data into two INTEGERs, and reversing BitConverter output so that
 * integers and certificate serial numbers encode big-endian.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

internal sealed class SignatureBlock
{
	private readonly PairSequence sequence;

	internal readonly CertificateVerifier signerInfo;

	internal readonly Attribute2 signerAttribute;

	/// <summary>
	/// The signer fields stay null when the second item is absent, and ValidateSignature uses that
	/// null to choose its branch.
	/// </summary>
	internal SignatureBlock(PairSequence sequence)
	{
		this.sequence = sequence;
		if (sequence.secondItem != null)
		{
			signerAttribute = sequence.secondItem;
			signerInfo = new CertificateVerifier(sequence.secondItem);
		}
	}

	internal BindingResult GetSignerId()
	{
		if (sequence.firstItem == null)
		{
			return null;
		}
		return sequence.firstItem.gpje();
	}

	/// <summary>
	/// Only argument and cast failures are wrapped in ErrorCodeException, with the same message for
	/// both; any other exception from PairSequence propagates unchanged.
	/// </summary>
	private static PairSequence Parse(Stream stream)
	{
		try
		{
			return new PairSequence(stream);
		}
		catch (ArgumentException ex)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581078180), ex);
		}
		catch (InvalidCastException ex)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581078180), ex);
		}
	}

	internal TimestampToken GetTimestamp()
	{
		// Like GetSignerId, this returns null when the first item is absent.
		if (sequence.firstItem == null || sequence.firstItem.gpjd == null)
		{
			return null;
		}
		return new TimestampToken(sequence.firstItem.gpjd);
	}

	/// <summary>
	/// With a verifier present, the checks run in a fixed order, and only an empty family name
	/// throws ArgumentException instead of ErrorCodeException. A missing serial number on the
	/// request skips the last check. Without a verifier, a null identifier or an identifier of 0 or
	/// 1 is rejected.
	/// </summary>
	internal void ValidateSignature(CertificateRequest request)
	{
		CertificateVerifier verifier = signerInfo;
		if (verifier != null)
		{
			ImageDataWrapper info = verifier.signerInfo;
			if (!CommonHelpers.BytesEqual(info.GetStreamBytes(), request.GetSubjectKeyIdentifier()))
			{
				throw new ErrorCodeException(StringDecoder2.GetString(1581076800));
			}
			if (GetSignerId() != 0u && GetSignerId() != 1u)
			{
				throw new ErrorCodeException(StringDecoder2.GetString(1581076853));
			}
			if (!CertificateHelper.BytesEqual(request.GetPublicKey(), info.GetLocaTable()))
			{
				throw new ErrorCodeException(StringDecoder2.GetString(1581076778));
			}
			if (string.IsNullOrEmpty(info.GetFamilyName()))
			{
				throw new ArgumentException(StringDecoder2.GetString(1581076945));
			}
			if (!info.GetFamilyName().Equals(request.GetSubjectName()))
			{
				throw new ErrorCodeException(StringDecoder2.GetString(1581076867));
			}
			if (request.GetSerialNumber() != null && !request.GetSerialNumber().Equals(info.GetFontName()))
			{
				throw new ErrorCodeException(StringDecoder2.GetString(1581076555));
			}
		}
		else if (GetSignerId() == null || GetSignerId() == 0u || GetSignerId() == 1u)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581076583));
		}
	}

	internal byte[] GetContentBytes()
	{
		return sequence.ToSequence().GetEncodedBytes();
	}
}

internal static class DerHelpers
{
	/// <summary>
	/// Joins the contents of the first two children. For example, contents of 3 and 2 bytes give a
	/// 5-byte array with the second child placed at offset 3.
	/// </summary>
	internal static byte[] ConcatTwoParts(AsnElement element)
	{
		byte[] array = new byte[element[0].EncodeContent().Length + element[1].EncodeContent().Length];
		Array.Copy(element[0].EncodeContent(), 0, array, 0, element[0].EncodeContent().Length);
		Array.Copy(element[1].EncodeContent(), 0, array, element[0].EncodeContent().Length, element[1].EncodeContent().Length);
		return array;
	}

	internal static byte[] ConcatTwoParts(byte[] data)
	{
		AsnElement element = new AsnElement(data);
		byte[] array = new byte[element[0].EncodeContent().Length + element[1].EncodeContent().Length];
		Array.Copy(element[0].EncodeContent(), 0, array, 0, element[0].EncodeContent().Length);
		Array.Copy(element[1].EncodeContent(), 0, array, element[0].EncodeContent().Length, element[1].EncodeContent().Length);
		return array;
	}

	/// <summary>
	/// Tag 4 is the universal OCTET STRING tag.
	/// </summary>
	internal static AsnElement WrapSequence(AsnElement element)
	{
		return new AsnElement(4, element);
	}

	internal static AsnElement WrapSequence(byte[] data)
	{
		return new AsnElement(4, data);
	}

	/// <summary>
	/// Puts each half of the data into an INTEGER inside a SEQUENCE (tag 48). An odd length drops
	/// the last byte: 65 bytes give two 32-byte halves and leave byte 64 out.
	/// </summary>
	internal static AsnElement BuildSplitSequence(byte[] data)
	{
		AsnElement sequence = new AsnElement(48);
		int half = data.Length / 2;
		byte[] first = Slice(data, 0, half);
		sequence.AddChild(new AsnElement(Asn1Tag.Integer, first));
		byte[] second = Slice(data, half, half);
		sequence.AddChild(new AsnElement(Asn1Tag.Integer, second));
		return sequence;
	}

	private static byte[] Slice(byte[] data, int offset, int length)
	{
		byte[] array = new byte[length];
		Array.Copy(data, offset, array, 0, length);
		return array;
	}

	/// <summary>
	/// Accepts only tag 134 (0x86, context-specific primitive tag 6) and decodes its content as
	/// ASCII.
	/// </summary>
	internal static bool TryGetAsciiString(AsnElement element, out string value)
	{
		if (element.GetTagByte() != 134)
		{
			value = string.Empty;
			return false;
		}
		value = Encoding.ASCII.GetString(element.EncodeContent());
		return true;
	}

	internal static AsnElement EmptySequence()
	{
		return new AsnElement(48);
	}

	internal static AsnElement EmptySet()
	{
		return new AsnElement(49);
	}

	internal static AsnElement EncodeInteger(BindingResult value)
	{
		byte[] array = value.bcwk();
		Array.Reverse(array);
		return new AsnElement(Asn1Tag.Integer, array);
	}

	/// <summary>
	/// On a little-endian machine the reversal yields big-endian order, so 1 encodes as the four
	/// bytes 00 00 00 01 without trimming leading zeros.
	/// </summary>
	internal static AsnElement EncodeInteger(int value)
	{
		byte[] array = BitConverter.GetBytes(value);
		Array.Reverse(array);
		return new AsnElement(Asn1Tag.Integer, array);
	}

	/// <summary>
	/// GetSerialNumber returns little-endian bytes. A short serial is zero-padded at the high end,
	/// and a longer one contributes only its first four bytes. For example, 01 02 becomes 01 02 00
	/// 00, which reads as 513 on a little-endian machine.
	/// </summary>
	internal static int GetSerialNumberInt(X509Certificate2 certificate)
	{
		byte[] serialNumber = certificate.GetSerialNumber();
		if (serialNumber.Length < 4)
		{
			Array.Resize(ref serialNumber, 4);
		}
		return BitConverter.ToInt32(serialNumber, 0);
	}

	/// <summary>
	/// Reversing the little-endian serial gives the big-endian order that an INTEGER content uses.
	/// </summary>
	internal static AsnElement EncodeSerialNumber(X509Certificate2 certificate)
	{
		byte[] serialNumber = certificate.GetSerialNumber();
		Array.Reverse(serialNumber);
		return new AsnElement(Asn1Tag.Integer, serialNumber);
	}
}
