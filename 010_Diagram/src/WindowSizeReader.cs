/// <summary>
/// At the end of processing, reads tokens from the owner's reader: one token name adds a window,
/// after PrepareWindows, with view settings read from the source, and another updates ClientWidth
/// and ClientHeight from attributes, passing the current values as defaults.
/// </summary>
internal sealed class WindowSizeReader : ProcessorBase
{
	private Aspose.Diagram.Diagram diagram;

	public WindowSizeReader(Aspose.Diagram.Diagram diagram, DisposableBase parent)
		: base(diagram.Windows.GetDocumentContext(), parent)
	{
		this.diagram = diagram;
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.SetName(string.Empty);
		while (ReaderHelper.ReadToken(token, GetOwner().GetReader()))
		{
			if (token.GetName() == StringTable.GetString2(-231436849))
			{
				AddWindow();
			}
			else if (token.GetName() == StringTable.GetString2(-231436807))
			{
				diagram.Windows.ClientWidth = GetSource().ReadAttribute(StringTable.GetString2(-231438155), diagram.Windows.ClientWidth);
				diagram.Windows.ClientHeight = GetSource().ReadAttribute(StringTable.GetString2(-231438201), diagram.Windows.ClientHeight);
			}
		}
	}

	public void AddWindow()
	{
		diagram.PrepareWindows();
		Aspose.Diagram.Window window = new Aspose.Diagram.Window(diagram.Windows.GetDocumentContext());
		new WindowViewSettings(diagram, window, GetSource()).Run();
		diagram.Windows.Add(window);
	}
}
