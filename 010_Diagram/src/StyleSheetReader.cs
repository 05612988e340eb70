/*
 * Fills a StyleSheetInfo from a reader. OnProcess reads one int attribute into the style value and
 * keeps the current value as its default. OnEnd walks the child elements and sends two names to
 * ReadStyleName and ApplyStyleSheet, and RegisterHandlers ties those same two names to invokers.
 */
using Aspose.Diagram;

internal sealed class StyleSheetReader : ProcessorBase
{
	private StyleSheetInfo styleSheet;

	public StyleSheetReader(StyleSheetInfo styleSheet, DisposableBase reader)
		: base(styleSheet.GetDocument(), reader)
	{
		this.styleSheet = styleSheet;
	}

	protected override void OnProcess()
	{
		styleSheet.SetStyleValue((StyleValue)GetSource().ReadIntAttribute(StringTable.GetString2(-231430618), (int)styleSheet.GetStyleValue()));
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.SetName(string.Empty);
		while (ReaderHelper.ReadNextElement(token, GetOwner().GetElementName()))
		{
			if (token.GetName() == StringTable.GetString2(-231446133))
			{
				ReadStyleName();
			}
			else if (token.GetName() == StringTable.GetString2(-231446119))
			{
				ApplyStyleSheet();
			}
		}
	}

	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231446133),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446423)) });
		GetOptions().Register(StringTable.GetString2(-231446119),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446412)) });
	}

	public void ApplyStyleSheet()
	{
		// Hands the nested style sheet and the shared source to a separate handler, which reads on
		// from the current position.
		new SheetNodeHandler(styleSheet.GetStyleSheet(), GetSource()).Run();
	}

	public void ReadStyleName()
	{
		// A missing attribute yields an empty string, which skips the color. Otherwise a fixed
		// table prefix is prepended before the value is parsed as an HTML color.
		string value = GetSource().ReadAttributeOr(StringTable.GetString2(-231446462), string.Empty);
		if (value.Length > 0)
		{
			styleSheet.SetColor(DiagramValueConverter.ParseHtmlColor(StringTable.GetString2(-231446444) + value));
		}
	}
}
