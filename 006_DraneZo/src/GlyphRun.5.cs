/// <summary>
/// Character sequence indexed by char rather than by position. Most of its members return
/// ICharSource.
/// </summary>
internal interface GlyphRun
{
	ICharSource this[char p0] { get; }

	int Length();

	ICharSource ToCharSource();

	ICharSource Append(char p0);

	ICharSource Substring(int p0);

	System.Collections.Generic.IList<char> ToCharList(int p0);
}
