/// <summary>
/// Reports title, author, subject, keywords and creator as strings, along with many int layout and
/// page values. It also gives visibility, hidden and embedding flags, raw bytes, a stream, and
/// short weight, width class and slant. It measures a string, a substring, a char or an index at a
/// float size, and multiplies two floats. It checks a string key, returns IResourceLoader2 variants
/// for one or two bool options, and fetches an IScalable by index.
/// </summary>
internal interface ITextStyleSource
{
	string GetTitle();

	string GetAuthor();

	string GetSubject();

	string GetKeywords();

	string GetCreator();

	ICharacterBuffer GetFormat();

	obg GetDocument();

	int GetLeft();

	xjj GetPageBorder();

	eyd GetStyleSheet();

	int GetTop();

	int GetRight();

	int GetBottom();

	int GetPageCount();

	int GetPageIndex();

	int GetMargin();

	int GetDepth();

	int GetOpacity();

	int GetLineWidth();

	int GetDashPhase();

	int GetFlags();

	int GetTextSize();

	int GetRenderMode();

	int GetStartPage();

	int GetEndPage();

	int GetPageOffset();

	float GetSpacing();

	bool IsEnabled();

	bool IsVisible();

	bool IsEmbedded();

	IStreamSource3 GetStream();

	bool IsHidden();

	byte[] GetData();

	short GetWeight();

	short GetWidthClass();

	short GetSlant();

	float MeasureText(string text, float size);

	float MeasureTextAt(string text, int start, int length, float size);

	float MeasureChar(char character, float size);

	float MeasureIndex(int index, float size);

	float Multiply(float value, float factor);

	bool HasKey(string cssString);

	IResourceLoader2 WithOptions(bool first, bool second);

	IResourceLoader2 WithOption(bool option);

	IScalable GetItemAt(int index);
}
