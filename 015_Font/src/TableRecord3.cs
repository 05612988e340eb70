/*
 * Holds the parts of a loaded TrueType font: its file definition, TtfFont, table repository and an
 * optional parent record; virtual members let subclasses supply other stream sources or defaults.
 */
using Aspose.Font.Sources;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

internal class TableRecord3
{
	private FontFileDefinition m_fontFile;
	private TtfTableRepository m_tableRepository;
	/// <summary>
	/// The constructor leaves this unset; it is null until SetParent is called.
	/// </summary>
	private TableRecord3 m_parent;
	private TtfFont m_ttfFont;

	public TableRecord3(FontFileDefinition fontFile, TtfFont ttfFont, TtfTableRepository tableRepository)
	{
		m_fontFile = fontFile;
		m_tableRepository = tableRepository;
		m_ttfFont = ttfFont;
	}

	public virtual StreamSource GetStreamSource()
	{
		return m_fontFile.StreamSource;
	}

	/// <summary>
	/// The base ignores the index and returns the file's one stream source.
	/// </summary>
	public virtual StreamSource GetIndexedStreamSource(int index)
	{
		return m_fontFile.StreamSource;
	}

	public TtfTableRepository GetTableRepository()
	{
		return m_tableRepository;
	}

	public TtfFont GetTtfFont()
	{
		return m_ttfFont;
	}

	internal TableRecord3 GetParent()
	{
		return m_parent;
	}

	internal void SetParent(TableRecord3 parent)
	{
		m_parent = parent;
	}

	internal FontFileDefinition GetFontFile()
	{
		return m_fontFile;
	}

	public virtual FontData2 GetDefaultValue()
	{
		return default(FontData2);
	}
}
