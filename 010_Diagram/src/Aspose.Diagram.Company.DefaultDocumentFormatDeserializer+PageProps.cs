/*
 * Binds a page's drawing resize type to a sheet, reading and writing it as a formula plus an enum
 * value.
 */
using Aspose.Diagram;

using System.Xml.XPath;

internal sealed class PageSettingsWriter3 : PagePropsBinding
{
	private Aspose.Diagram.PageProps pageProps;

	public PageSettingsWriter3(Aspose.Diagram.PageProps pageProps, DisposableBase2 context)
		: base(pageProps, context)
	{
		this.pageProps = pageProps;
	}

	public override void Initialize()
	{
		base.Initialize();
	}

	public override void Process()
	{
		// When the context check returns true, base processing is skipped entirely.
		if (!this.GetContext().__na9ad7503c5e09269c9b033da())
		{
			base.Process();
		}
	}

	public void ReadResizeType()
	{
		// The formula is handled first, and then the enum value is assigned from the sheet's
		// reading.
		this.Write(this.pageProps.DrawingResizeType.Ufe);
		this.pageProps.DrawingResizeType.Value = (Aspose.Diagram.DrawingResizeTypeValue)this.GetSheet().eyv();
	}

	public void WriteResizeType(string name)
	{
		this.Write(name, this.pageProps.DrawingResizeType.Ufe, (int)this.pageProps.DrawingResizeType.Value, (WriteMode)2);
	}
}
