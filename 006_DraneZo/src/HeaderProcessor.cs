/*
 * Reads a header map from the security settings' permissions, loads two keys from its text entries
 * and reads a revision number. A subclass then transforms the keys and produces output. The keys
 * and the revision are set before TryTransform runs, and PrepareOutput runs before WriteOutput.
 */
using System;

internal abstract class HeaderProcessor : ContentProcessor2
{
	private INamedValueMap header;

	protected abstract void WriteOutput(SecuritySettings settings);

	protected abstract void PrepareOutput(SecuritySettings settings);

	protected abstract bool TryTransform(byte[] input, out byte[] output);

	protected INamedValueMap GetHeader()
	{
		return header;
	}

	private void SetHeader(INamedValueMap value)
	{
		header = value;
	}

	public override void Process()
	{
		SetHeader(GetSecuritySettings().Permissions().GetValues());
		string id = GetHeader().GetChild(StringDecoder2.GetString(1580565890)).GetEpg().GetText();
		SetFirstKey(PdfUtility.ToByteArray(id));
		id = GetHeader().GetChild(StringDecoder2.GetString(1580565986)).GetEpg().GetText();
		SetSecondKey(PdfUtility.ToByteArray(id));
		IStreamObject entry = GetHeader().GetChild(StringDecoder2.GetString(1580666656));
		if (!entry.HasSm())
		{
			throw new NotSupportedException(StringDecoder2.GetString(1581121070));
		}
		SetRevision((byte)entry.GetSm().GetIntValue());
		// Only revisions 2 through 6 are accepted. A missing number entry, or a revision outside
		// that range, throws NotSupportedException.
		if (GetRevision() < 2 || GetRevision() > 6)
		{
			throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581106488), GetRevision()));
		}
		// Each key is replaced only when TryTransform returns true; otherwise the converted text
		// bytes are kept.
		if (TryTransform(GetFirstKey(), out var converted))
		{
			SetFirstKey(converted);
		}
		if (TryTransform(GetSecondKey(), out converted))
		{
			SetSecondKey(converted);
		}
		PrepareOutput(GetSecuritySettings());
		WriteOutput(GetSecuritySettings());
	}
}
