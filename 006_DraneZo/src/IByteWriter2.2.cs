/// <summary>
/// Byte and char matchers, a length, and copying of lower and upper bound arrays.
/// </summary>
internal interface IByteWriter2
{
bool MatchesByte(byte value);
bool MatchesByteSequence(byte[] buffer, int offset);
bool MatchesChar(char value);
bool MatchesCharSequence(char[] buffer, int offset);
bool MatchesPrefix(byte[] buffer, int offset);
int GetLength();
void CopyBoundsTo(byte[] lower, byte[] upper);
}
