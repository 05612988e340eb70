/*
 * Reads and writes a MasterShortcut, with its scalar properties as attributes and its icon as a
 * binary child element. OnLoad and WriteHeader handle the attributes, and OnFinish and WriteFooter
 * handle the icon. OnInitialize registers the icon element name with two method invokers through
 * GetProperties.
 */
using Aspose.Diagram;

internal sealed class MasterShortcutSerializer : DocumentProcessorBase
{
	public MasterShortcutSerializer(MasterShortcut shortcut, DisposableBase2 parent) : base(shortcut.GetOwner(), parent)
	{
		this.shortcut = shortcut;
	}

	protected override void OnInitialize()
	{
		this.GetProperties().Register(StringTable.GetString2(-231364723), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231364884)),
			new MethodInvoker(this, StringTable.GetString2(-231364990))
		});
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// Reads child elements until ReadNextElement reports the end of the named container; only
		// the icon element is acted on, and any other element is ignored.
		while (this.GetSheet().ReadNextElement(reader, StringTable.GetString2(-231436820)))
		{
			string text = reader.GetLocalName();
			string text2 = text;
			if (text != null && text2 == StringTable.GetString2(-231364723))
			{
				this.ReadIcon();
			}
		}
	}

	protected override void WriteFooter()
	{
		this.WriteIcon(StringTable.GetString2(-231364723));
	}

	protected override void OnLoad()
	{
		// Each read passes the current value as the default, so an attribute missing from the
		// input leaves the property as it was; the two enums travel as ints.
		this.shortcut.ID = this.GetSheet().ReadAttribute(StringTable.GetString2(-231419230), this.shortcut.ID);
		this.shortcut.Name = this.GetSheet().ReadAttribute(StringTable.GetString2(-231419173), this.shortcut.Name);
		this.shortcut.NameU = this.GetSheet().ReadAttribute(StringTable.GetString2(-231419218), this.shortcut.NameU);
		this.shortcut.IconSize = (IconSizeValue)this.GetSheet().ReadAttribute(StringTable.GetString2(-231365017), (int)this.shortcut.IconSize);
		this.shortcut.PatternFlags = this.GetSheet().ReadAttribute(StringTable.GetString2(-231365002), this.shortcut.PatternFlags);
		this.shortcut.Prompt = this.GetSheet().ReadAttribute(StringTable.GetString2(-231412635), this.shortcut.Prompt);
		this.shortcut.ShortcutURL = this.GetSheet().ReadAttribute(StringTable.GetString2(-231365340), this.shortcut.ShortcutURL);
		this.shortcut.ShortcutHelp = this.GetSheet().ReadAttribute(StringTable.GetString2(-231365322), this.shortcut.ShortcutHelp);
		this.shortcut.AlignName = (AlignNameValue)this.GetSheet().ReadAttribute(StringTable.GetString2(-231365081), (int)this.shortcut.AlignName);
	}

	protected override void WriteHeader()
	{
		// Attribute names and order mirror OnLoad; a name changed in one method must change in the
		// other, or the value is lost on a round trip.
		this.GetList().WriteAttribute(StringTable.GetString2(-231419230), this.shortcut.ID);
		this.GetList().WriteAttribute(StringTable.GetString2(-231419173), this.shortcut.Name);
		this.GetList().WriteAttribute(StringTable.GetString2(-231419218), this.shortcut.NameU);
		this.GetList().WriteAttribute(StringTable.GetString2(-231365017), (int)this.shortcut.IconSize);
		this.GetList().WriteAttribute(StringTable.GetString2(-231365002), this.shortcut.PatternFlags);
		this.GetList().WriteAttribute(StringTable.GetString2(-231412635), this.shortcut.Prompt);
		this.GetList().WriteAttribute(StringTable.GetString2(-231365340), this.shortcut.ShortcutURL);
		this.GetList().WriteAttribute(StringTable.GetString2(-231365322), this.shortcut.ShortcutHelp);
		this.GetList().WriteAttribute(StringTable.GetString2(-231365081), (int)this.shortcut.AlignName);
	}

	private void ReadIcon()
	{
		this.shortcut.Icon = this.GetSheet().ReadBinary();
	}

	private void WriteIcon(string name)
	{
		byte[] icon = this.shortcut.Icon;
		this.GetList().WriteBinaryElement(name, icon);
	}

	private MasterShortcut shortcut;
}
