/*
 * One state of a URL parser that collects query code points into a buffer. At end of input, or at
 * a '#' when no initial state is set, it percent-encodes the buffered text and appends it to the
 * root token's query.
 */
using System.Text;

internal sealed class FragmentEncodingState : CommandBase4
{
	public override void Apply(TemplateParser fromDoc, CharCursor3 toDoc)
	{
		if (toDoc.AtEnd() || (fromDoc.GetInitialState() == null && toDoc.CurrentCodePoint() == 35))
		{
			// The encoding becomes UTF-8 when the root token is not special or its scheme equals
			// Config2.Protocols.Http2 or Https2. Otherwise the current encoding is kept.
			if (!fromDoc.GetRootToken().IsSpecial() || fromDoc.GetRootToken().Scheme.Equals(Config2.Protocols.Http2) || fromDoc.GetRootToken().Scheme.Equals(Config2.Protocols.Https2))
			{
				fromDoc.SetEncoding(EncodingLookup.Utf8NoBomEncoding());
			}
			byte[] bytes = fromDoc.GetEncoding().GetBytes(fromDoc.GetBufferText());
			StringBuilder stringBuilder = new StringBuilder(fromDoc.GetRootToken().Query);
			foreach (byte b in bytes)
			{
				// Bytes outside 33..126 and the characters '"', '#', '<' and '>' are escaped. For
				// example, a space (32) is percent-encoded, while 'A' (65) is appended as is.
				if (b < 33 || b > 126 || b == 34 || b == 35 || b == 60 || b == 62)
				{
					stringBuilder.Append(UriEscaper.PercentEncodeByte(b));
				}
				else
				{
					stringBuilder.Append((char)b);
				}
			}
			fromDoc.GetRootToken().Query = stringBuilder.ToString();
			fromDoc.ClearBuffer();
			// On '#', the fragment starts as an empty string and parsing moves to the fragment
			// state.
			if (toDoc.CurrentCodePoint() == 35)
			{
				fromDoc.GetRootToken().Fragment = string.Empty;
				fromDoc.SetCurrentState(CommandBase4.FragmentState);
			}
		}
		else
		{
			// A code point that is not a URL code point and is not '%' is reported through Send
			// but still buffered.
			if (!CharClass.IsUrlCodePoint(toDoc.CurrentCodePoint()) && toDoc.CurrentCodePoint() != 37)
			{
				fromDoc.Send(StringDecoder2.GetString(1580254441));
			}
			// A '%' that fails MatchClass(16, false, 2) is reported the same way.
			if (toDoc.CurrentCodePoint() == 37 && !toDoc.MatchClass(16, false, 2))
			{
				fromDoc.Send(StringDecoder2.GetString(1580254441));
			}
			fromDoc.WriteToken(toDoc);
		}
	}
}
