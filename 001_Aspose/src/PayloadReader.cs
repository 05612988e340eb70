/*
 * Turns an EncryptedKeyInfo descriptor into one of several FlagOperand types, chosen by the
 * identifier from desc.GetSource().audc(). ReadFromBytes and ReadFromStream only build the
 * descriptor and pass it to ReadFromSource. Branches are tested in order and the first match
 * returns. Most read the body bytes with BodyBlock.annf(...).annh() and map the identifier through
 * an EnumMappings method; some also read the optional block returned by GetSignature(). An
 * identifier matching no branch, or an aekr match whose aclh mapping is null, ends in the final
 * Exception.
 */
using System;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal static class PayloadReader
{
	public static FlagOperand ReadFromBytes(byte[] data)
	{
		return ReadFromSource(EncryptedKeyInfo.FromObject(data));
	}

	public static FlagOperand ReadFromStream(Stream data)
	{
		return ReadFromSource(EncryptedKeyInfo.FromObject(BinaryObject.ReadFrom(data)));
	}

	public static FlagOperand ReadFromSource(EncryptedKeyInfo desc)
	{
		ObjectIdentifier mIMEContentType = desc.GetSource().audc();
		if (mIMEContentType.IsSameAs(ChartRecordKeys.ChartKey084))
		{
			byte[] body = BodyBlock.annf(desc.GetBodyName()).annh();
			ByteBuffer4 signature = desc.GetSignature();
			// The body needs at least 4 bytes and a leading value of 1 from bujm at offset 0.
			// Those 4 bytes are then skipped, so a 20-byte body passes 16 bytes starting at offset
			// 4; anything else throws ArgumentException.
			if (body.Length >= 4 && ByteConverter2.bujm(body, 0) == 1)
			{
				EncryptionHeader2 header = null;
				// The signature is optional. When present, its first 4 bytes are skipped in the
				// same way.
				if (signature != null)
				{
					byte[] signatureBytes = signature.atmp();
					header = EncryptionHeader2.ouf(signatureBytes, 4, signatureBytes.Length - 4);
				}
				return CipherEntry.bylk(body, 4, body.Length - 4, header);
			}
			throw new ArgumentException(StringTable.xjd(-301629203));
		}
		if (mIMEContentType.ausj(ChartFormat2.aejg))
		{
			KeyMaterial4 keyMaterial = KeyMaterial4.FromObject(desc.GetBodyName());
			return new KeyBlob2(EnumMappings.acky(mIMEContentType), keyMaterial.ModulusBytes(), keyMaterial.ExponentBytes(), keyMaterial.SeedBytes(), keyMaterial.SaltBytes(), keyMaterial.IvBytes());
		}
		if (mIMEContentType.ausj(ChartFormat2.aejr))
		{
			byte[] data = BodyBlock.annf(desc.GetBodyName()).annh();
			return new PayloadMessage(EnumMappings.ackz(mIMEContentType), data);
		}
		if (mIMEContentType.ausj(ChartFormat2.aeer) || mIMEContentType.ausj(ChartFormat2.aegc))
		{
			WritableContent content = desc.GetBodyName();
			FileFormatVersion version = EnumMappings.aclg(mIMEContentType);
			// This content arrives either as a collection, giving two blobs plus two metadata
			// values, or as a plain block whose bytes become the single value.
			Asn1Collection collection = content as Asn1Collection;
			if (collection != null)
			{
				EncryptedPayload payload = EncryptedPayload.FromObject(collection);
				DualBlockValue metadata = payload.GetMetadata();
				return new EncryptionKeySet(version, payload.GetFirstBlob(), payload.GetSecondBlob(), metadata.FirstValueBytes(), metadata.SecondValueBytes());
			}
			BodyBlock block = BodyBlock.annf(content);
			return new EncryptionKeySet(version, block.annh());
		}
		if (mIMEContentType.ausj(ChartFormat2.aejy))
		{
			byte[] data2 = BodyBlock.annf(desc.GetBodyName()).annh();
			return new fhf(EnumMappings.acla(mIMEContentType), data2);
		}
		if (mIMEContentType.ausj(ChartFormat2.aegs))
		{
			byte[] data3 = BodyBlock.annf(desc.GetBodyName()).annh();
			return new ahq(EnumMappings.acld(mIMEContentType), data3);
		}
		if (mIMEContentType.ausj(ChartFormat2.aeln))
		{
			byte[] raw = BodyBlock.annf(desc.GetBodyName()).annh();
			CipherSuite suite = EnumMappings.acle(mIMEContentType);
			// The slices are given by start and end bounds. With a magic length of 32 and 100 raw
			// bytes, the parts are 0–32, 32–64 and 64–100, so the last part takes whatever
			// remains.
			byte[] value = ArrayCopier.acrq(raw, 0, suite.GetMagicByteLength());
			byte[] value2 = ArrayCopier.acrq(raw, suite.GetMagicByteLength(), 2 * suite.GetMagicByteLength());
			byte[] value3 = ArrayCopier.acrq(raw, 2 * suite.GetMagicByteLength(), raw.Length);
			return new TriplePayload(suite, value, value2, value3);
		}
		if (mIMEContentType.ausj(ChartFormat2.aelr))
		{
			byte[] x = BodyBlock.annf(desc.GetBodyName()).annh();
			return new fuy(EnumMappings.aclf(mIMEContentType), x);
		}
		if (mIMEContentType.IsSameAs(ChartFormat2.aehw) || mIMEContentType.IsSameAs(ChartFormat2.aehx) || mIMEContentType.IsSameAs(ChartFormat2.aehy))
		{
			BodyBlock body = BodyBlock.annf(desc.GetBodyName());
			OwnerContext owner = EnumMappings.aclc(mIMEContentType);
			KeyIvPair keyIv = null;
			ByteBuffer4 parameters = desc.GetSignature();
			// keyIv stays null when the descriptor carries no parameter block.
			if (parameters != null)
			{
				keyIv = StreamFactory.amrg(owner, parameters);
			}
			return new EncryptionSegments(owner, body.annh(), keyIv);
		}
		if (mIMEContentType.IsSameAs(ChartFormat2.aehl) || mIMEContentType.IsSameAs(ChartFormat2.aeho))
		{
			Asn1Collection sequence = Asn1Collection.FromObject(desc.GetBodyName());
			CacheDimensions dimensions = EnumMappings.aclb(mIMEContentType);
			int key = Asn1Integer.axft(sequence[0]).axfx();
			// Element 0 must be the integer 1; any other value throws IOException with the value
			// appended, before elements 1 to 3 are read.
			if (key != 1)
			{
				throw new IOException(StringTable.xjd(-301629233) + key);
			}
			byte[] denominatorData = BodyBlock.annf(sequence[1]).annh();
			byte[] numeratorData = BodyBlock.annf(sequence[2]).annh();
			byte[] packedData = BodyBlock.annf(sequence[3]).annh();
			ByteBuffer4 signature = desc.GetSignature();
			// The tag is null when no signature is present.
			byte[] tag = signature == null ? null : signature.atmp();
			return new PackedDataBlock(dimensions, denominatorData, numeratorData, packedData, tag);
		}
		if (mIMEContentType.ausj(ChartFormat2.aekr))
		{
			TableArea area = EnumMappings.aclh(mIMEContentType);
			if (area != null)
			{
				int num = area.GetStartOffset();
				// The outer body must be longer than the area's start offset, and the inner block
				// must be exactly that long. Any exception while checking is caught, so every
				// failure here ends in the ArgumentException naming the area.
				if (desc.GetBody().anni() > num)
				{
					try
					{
						BodyBlock block = desc.GetBodyName() as BodyBlock;
						if (block != null && block.anni() == num)
						{
							return KeyBytesParameter.Create(area, block.annh());
						}
					}
					catch (Exception)
					{
					}
				}
				throw new ArgumentException(StringTable.xjd(-301629405) + area.GetDisplayName() + StringTable.xjd(-301832938));
			}
		}
		throw new Exception(StringTable.xjd(-301629412));
	}
}
