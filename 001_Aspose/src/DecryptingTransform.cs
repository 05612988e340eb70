/*
 * Exposes a stored entry as an openable resource. The constructor fills Options with a raw value
 * taken from the entry's stored arguments. OpenStream runs the entry's bytes through a cipher
 * built from the document setting and the given parameters, then opens the output under this
 * resource's package path. Encoding and custom failures on that path are rethrown as
 * ProcessingException7 with the original as the inner exception.
 */
using Aspose.Cells;
using System.Reflection.Emit;
using System.Security;

internal sealed class DecryptingTransform : ResourceBase
{
	private dkr entry;

	internal DecryptingTransform(dkr entry, ISourcedValue sourcedValue)
		: base(entry.amck(), sourcedValue)
	{
		this.entry = entry;
		Options = new BinaryValueHolder();
		StoredArgs args = entry.amcj();
		Options.SetRawValue(args.beml().annh());
	}

	public override Asn1EncodingStream OpenStream(CipherParameters parameters)
	{
		try
		{
			byte[] array = entry.amcl().annh();
			ghd cipher = fym.azwi(Document.audc());
			// The cipher is initialised with false before the whole byte array goes through
			// TransformBlock in a single call.
			cipher.Init(false, parameters);
			ByteBuffer9 buffer = KeyConverter2.akhe(GetPackagePath(), cipher.TransformBlock(array, 0, array.Length));
			return OpenEntry(buffer);
		}
		catch (EncodeException ex)
		{
			throw new ProcessingException7(StringTable.xjd(-301787272), ex);
		}
		catch (CustomException ex2)
		{
			throw new ProcessingException7(StringTable.xjd(-301787302), ex2);
		}
	}
}
