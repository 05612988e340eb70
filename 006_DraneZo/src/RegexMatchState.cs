/// <summary>
/// Pairs a single char with a char array; IEncodingCodec.ReadEscape fills one by ref.
/// </summary>
internal struct RegexMatchState {
	public char Character;
	public char[] Characters;
}
