/*
 * Reads tab elements into a TabsCollection. OnEnd scans elements until the closing name is reached
 * and calls ReadTab for each matching one, which fills a new TabCollection and appends it.
 */
using Aspose.Diagram;

internal sealed class TabsReader : TextSheetWriter
{
	// FieldOfs
	private TabsCollection tabs;

	// Constructors
	public TabsReader(ParentContext chm, TabsCollection tabs, DisposableBase context) : base(chm, context)
	{
		this.tabs = tabs;
	}

	// Functions
	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.LocalName(string.Empty);
		while (ReaderHelper.ReadNextElementUntil(reader, StringTable.GetString2(-231419257)))
		{
			string name = reader.LocalName();
			string text = name;
			if (name != null && text == StringTable.GetString2(-231419251))
			{
				ReadTab();
			}
		}
	}

	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281408)) });
	}

	public void ReadTab()
	{
		TabCollection tab = new TabCollection(GetOwner());
		// IX is read from an attribute with int.MinValue as the fallback, and the collection is
		// added only after its reader has run.
		tab.IX = GetSource().ReadIntAttribute(StringTable.GetString2(-231419198), int.MinValue);
		new TabCollectionReader(tab, GetSource()).Run();
		tabs.Add(tab);
	}
}
