/// <summary>
/// Converts strings and characters, including to lower case. WriteChar writes into a CharBuffer
/// passed by ref, so changes reach the caller's variable.
/// </summary>
internal interface ITextConverter2
{
	string ToLowerText(string other);

	string ConvertText(string head, bool tail, bool last);

	char ToLowerChar(char other);

	char ConvertChar(char ch);

	void WriteChar(char ch, ref CharBuffer sb);
}
