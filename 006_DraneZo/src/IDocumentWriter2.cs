/*
 * Document writer contract: title, writing to a Stream or saving, settings, a closed check,
 * culture, and adding or removing elements, pages and content.
 */
using System.Globalization;
using System.IO;

internal interface IDocumentWriter2

{

	public abstract string GetTitle();

	public abstract void WriteTo(Stream stream);

	public abstract void Save();

	public abstract DocumentContext2 GetSettings();

	public abstract void SetSettings(FontRegistry3 settings);

	public abstract bool IsClosed();

	public abstract void SetCulture(CultureInfo culture);

	public abstract void AddElement(IIdentified element);

	public abstract void AddPage(LayoutNode9 page);

	/// <summary>
	/// AddContent is overloaded for Container3 and SourceItemList, so passing a bare null literal
	/// makes the call ambiguous and needs a cast.
	/// </summary>
	public abstract void AddContent(Container3 container);

	public abstract void AddContent(SourceItemList items);

	public abstract void RemovePage(LayoutNode9 page);
}
