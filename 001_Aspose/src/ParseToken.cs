/// <summary>
/// Pairs an integer kind with a format code payload; Empty is kind 0 with a default payload.
/// </summary>
internal sealed class ParseToken
{
	internal FormatCode Payload;

	internal int Kind;

	internal static ParseToken Empty;

	internal ParseToken()
	{
	}

	internal ParseToken(int kind, FormatCode payload)
	{
		Kind = kind;
		Payload = payload;
	}

	static ParseToken()
	{
		Empty = new ParseToken(0, default(FormatCode));
	}
}
