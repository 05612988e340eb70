/// <summary>
/// Tests a byte or char, alone or at an offset in an array, for a match. It also reports the match
/// length and replaces one byte sequence with another.
/// </summary>
internal interface IByteMatcher
{
	bool Matches(byte value);

	bool Matches(byte[] buffer, int offset);

	bool Matches(char value);

	bool Matches(char[] buffer, int offset);

	bool StartsWith(byte[] buffer, int offset);

	int GetMatchLength();

	void Replace(byte[] source, byte[] replacement);
}
