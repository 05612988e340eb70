/*
 * Builds a cipher object for an algorithm identifier. The ChartKey033 identifier yields an
 * initialised Rc4Cipher3. Any other identifier gets a BufferedBlockStream from CreateBlockStream,
 * keyed according to whether the algorithm's parameters are absent or default. When parameters are
 * present, their encoded form decides what gets paired with the caller's key parameters.
 */
using System;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class ValueWriterFactory
{
	private ValueWriterFactory()
	{
	}

	/// <summary>
	/// Returns object because the result is either an Rc4Cipher3 or a BufferedBlockStream.
	/// </summary>
	public static object CreateValueWriter(bool forEncryption, CipherParameters parameters, FunctionWrapper algorithm)
	{
		ObjectIdentifier id = algorithm.GetExpression();
		// This identifier is checked first, so its algorithm parameters are never read and
		// CreateBlockStream is not called.
		if (ChartRecordKeys.ChartKey033.IsSameAs((BinaryObject)id))
		{
			Rc4Cipher3 rc4 = new Rc4Cipher3();
			rc4.Init(forEncryption, parameters);
			return rc4;
		}
		// Unknown identifiers throw here, before any parameters are read.
		BufferedBlockStream stream = CreateBlockStream(id);
		BinaryObject algorithmParameters = algorithm.GetParent().Open();
		if (ConversionHelper2.IsNullOrDefault((WritableContent)algorithmParameters))
		{
			// With no parameters, three identifiers get the key paired with a fresh eight-byte
			// array, and every other identifier gets the caller's parameters as they are.
			if (id.IsSameAs((BinaryObject)ChartRecordKeys.ChartKey031) || id.IsSameAs((BinaryObject)duv.aoqq) || id.IsSameAs((BinaryObject)duv.aoqo))
			{
				stream.ApplyKey(forEncryption, (CipherParameters)new CipherKeyParameters(parameters, new byte[8]));
			}
			else
			{
				stream.ApplyKey(forEncryption, parameters);
			}
		}
		else if (id.IsSameAs((BinaryObject)ChartRecordKeys.ChartKey031) || id.IsSameAs((BinaryObject)duv.aoqq) || id.IsSameAs((BinaryObject)BinaryKeyProvider.bmnr) || id.IsSameAs((BinaryObject)BinaryKeyProvider.bmoa) || id.IsSameAs((BinaryObject)BinaryKeyProvider.bmoj) || id.IsSameAs((BinaryObject)ShapeKeyProvider.sjp) || id.IsSameAs((BinaryObject)ShapeKeyProvider.sjq) || id.IsSameAs((BinaryObject)ShapeKeyProvider.sjr) || id.IsSameAs((BinaryObject)NamespaceConstants.FirstNamespace) || id.IsSameAs((BinaryObject)CoreMembers.bzrt))
		{
			// Ten identifiers take the parameters' octet content, through
			// BodyBlock.annf(...).annh(), as the value paired with the key.
			stream.ApplyKey(forEncryption, (CipherParameters)new CipherKeyParameters(parameters, BodyBlock.annf((object)algorithmParameters).annh()));
		}
		else
		{
			EcPublicKey key;
			if (id.IsSameAs((BinaryObject)duv.aoqo))
			{
				// For aoqo, the parameters are parsed through anx.uvi, and uvj() supplies the
				// paired value.
				anx rc2Parameters = anx.uvi((object)algorithmParameters);
				stream.ApplyKey(forEncryption, (CipherParameters)new CipherKeyParameters(parameters, rc2Parameters.uvj()));
			}
			else if (id.IsSameAs((BinaryObject)ChartRecordKeys.ChartKey032))
			{
				// For ChartKey032, the parameters are read as an EcPublicKey. A new key object is
				// built from parameters' pjv() bytes and the value jq.nft returns for that key,
				// then paired with the key's point bytes.
				key = EcPublicKey.FromObject((object)algorithmParameters);
				int keySize = jq.nft(key);
				ioa keyParameters = new ioa(((ByteBuffer9)(object)parameters).pjv(), keySize);
				stream.ApplyKey(forEncryption, (CipherParameters)new CipherKeyParameters((CipherParameters)keyParameters, key.GetPoint().annh()));
			}
			else
			{
				throw new System.InvalidOperationException(StringTable.xjd(-301857182));
			}
		}
		return stream;
	}

	/// <summary>
	/// Maps each of twelve identifiers to its engine wrapped in fjv, and wraps the result in a
	/// BufferedOutputStream with a DefaultChecksum. Comparisons run on the constants, so a null id
	/// falls through to the error branch.
	/// </summary>
	private static BufferedBlockStream CreateBlockStream(ObjectIdentifier id)
	{
		ICipherState engine;
		if (BinaryKeyProvider.bmnr.IsSameAs((BinaryObject)id) || BinaryKeyProvider.bmoa.IsSameAs((BinaryObject)id) || BinaryKeyProvider.bmoj.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(ConfigSource.thz());
		}
		else if (ShapeKeyProvider.sjp.IsSameAs((BinaryObject)id) || ShapeKeyProvider.sjq.IsSameAs((BinaryObject)id) || ShapeKeyProvider.sjr.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(new cej());
		}
		else if (duv.aoqq.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(new gap());
		}
		else if (NamespaceConstants.FirstNamespace.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(new ksp());
		}
		else if (ChartRecordKeys.ChartKey031.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(new afe());
		}
		else if (CoreMembers.bzrt.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(new jxf());
		}
		else if (ChartRecordKeys.ChartKey032.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(new jfr());
		}
		else if (duv.aoqo.IsSameAs((BinaryObject)id))
		{
			engine = new fjv(new CipherBase());
		}
		else
		{
			string message = StringTable.xjd(-301857204);
			ObjectIdentifier unknown = id;
			object name;
			if (id == null)
			{
				name = null;
			}
			else
			{
				name = unknown.ToString();
			}
			// For a null id, the concatenation ignores the null name and the message text stands
			// alone.
			throw new System.InvalidOperationException(message + name);
		}
		return new BufferedOutputStream(engine, (ITextSink)new DefaultChecksum());
	}
}
