/*
 * Reads theme content from a source into a ThemeModel. ReadElements pulls tokens one by one and,
 * for each token name equal to one of twelve names, calls the matching Read method. Eight of those
 * methods build a reader object around one theme part (color, effect, major and minor font,
 * variants, format, fill and line data) with the shared source and run it. The others read values
 * straight into the theme or its font schemes. RegisterFieldHandlers binds the same twelve names
 * to method names through MethodInvoker on the options object.
 */
using Aspose.Diagram;

using System;

internal sealed class SectionReader : ProcessorBase
{
	private ThemeModel theme;
	
	/// <summary>
	/// theme.GetContext() is evaluated before the field is set, so a null theme fails here.
	/// </summary>
	public SectionReader(ThemeModel theme, DisposableBase owner) : base(theme.GetContext(), owner)
	{
		this.theme = theme;
	}
	
	protected void RegisterFieldHandlers()
	{
		this.GetOptions().Register(StringTable.GetString2(-231282109), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373284)) });
		this.GetOptions().Register(StringTable.GetString2(-231282089), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423921)) });
		this.GetOptions().Register(StringTable.GetString2(-231282143), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231282127)) });
		this.GetOptions().Register(StringTable.GetString2(-231282147), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281938)) });
		this.GetOptions().Register(StringTable.GetString2(-231281925), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281973)) });
		this.GetOptions().Register(StringTable.GetString2(-231281966), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281988)) });
		this.GetOptions().Register(StringTable.GetString2(-231282043), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231282322)) });
		this.GetOptions().Register(StringTable.GetString2(-231282320), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231282341)) });
		this.GetOptions().Register(StringTable.GetString2(-231282369), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231282403)) });
		this.GetOptions().Register(StringTable.GetString2(-231282177), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231282232)) });
		this.GetOptions().Register(StringTable.GetString2(-231282219), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231282269)) });
		this.GetOptions().Register(StringTable.GetString2(-231282299), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231282282)) });
	}
	
	public void ReadElements()
	{
		// The token starts with an empty name. Each dsr call fills it and receives the owner's wom
		// value, and the loop ends as soon as dsr returns false.
		TokenReader token = new TokenReader();
		token.ooh(string.Empty);
		while (this.source.dsr(token, this.GetOwner().wom()))
		{
			// Names are compared by value and case-sensitively with string ==. A token that
			// matches no branch is skipped, and the loop moves on to the next one.
			if (token.ooh() == StringTable.GetString2(-231282109))
			{
				// The current DisplayName is passed to dsr as its fallback argument, so the theme
				// keeps its name when dsr hands that value back.
				this.theme.DisplayName(this.GetSource().dsr(StringTable.GetString2(-231423706), this.theme.DisplayName()));
			}
			else if (token.ooh() == StringTable.GetString2(-231282089))
			{
				this.ReadPrimaryDefaults();
			}
			else if (token.ooh() == StringTable.GetString2(-231282143))
			{
				this.ReadSectionOne();
			}
			else if (token.ooh() == StringTable.GetString2(-231282147))
			{
				this.ReadSectionTwo();
			}
			else if (token.ooh() == StringTable.GetString2(-231281925))
			{
				this.ReadSectionThree();
			}
			else if (token.ooh() == StringTable.GetString2(-231281966))
			{
				this.ReadPrimaryRecords();
			}
			else if (token.ooh() == StringTable.GetString2(-231282043))
			{
				this.ReadSectionFour();
			}
			else if (token.ooh() == StringTable.GetString2(-231282320))
			{
				this.ReadSecondaryRecords();
			}
			else if (token.ooh() == StringTable.GetString2(-231282369))
			{
				this.ReadSectionFive();
			}
			else if (token.ooh() == StringTable.GetString2(-231282177))
			{
				this.ReadSectionSix();
			}
			else if (token.ooh() == StringTable.GetString2(-231282219))
			{
				this.ReadSectionSeven();
			}
			else if (token.ooh() == StringTable.GetString2(-231282299))
			{
				this.ReadSectionEight();
			}
		}
	}
	
	/// <summary>
	/// Calls MoveToContent first, then throws a DiagramException unless the current node is an
	/// element whose name equals the one tested by the first ReadElements branch.
	/// </summary>
	private void EnsureRootElement(PullParser parser)
	{
		parser.MoveToContent();
		if (parser.NodeType() != XmlNodeType.Element || parser.Name() != StringTable.GetString2(-231282109))
		{
			throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231282589));
		}
	}
	
	public void ReadPrimaryDefaults()
	{
		// Both values are read only when dsr accepts the given name. int.MinValue and Guid.Empty
		// are the default arguments handed to dsr.
		if (this.GetSource().dsr(StringTable.GetString2(-231423687)))
		{
			this.theme.Revision(this.GetSource().dsr(StringTable.GetString2(-231407807), int.MinValue));
			this.theme.ThemeId(this.GetSource().dsr(StringTable.GetString2(-231407790), System.Guid.Empty));
		}
	}
	
	/// <summary>
	/// Same shape as ReadPrimaryDefaults, but the values go through gcb on the major font scheme
	/// instead of onto the theme.
	/// </summary>
	public void ReadPrimaryRecords()
	{
		if (this.GetSource().dsr(StringTable.GetString2(-231423687)))
		{
			this.theme.MajorFontScheme().gcb(this.GetSource().dsr(StringTable.GetString2(-231407807), int.MinValue));
			this.theme.MajorFontScheme().gcb(this.GetSource().dsr(StringTable.GetString2(-231407790), System.Guid.Empty));
		}
	}
	
	/// <summary>
	/// Mirror of ReadPrimaryRecords for the minor font scheme.
	/// </summary>
	public void ReadSecondaryRecords()
	{
		if (this.GetSource().dsr(StringTable.GetString2(-231423687)))
		{
			this.theme.MinorFontScheme().gcb(this.GetSource().dsr(StringTable.GetString2(-231407807), int.MinValue));
			this.theme.MinorFontScheme().gcb(this.GetSource().dsr(StringTable.GetString2(-231407790), System.Guid.Empty));
		}
	}
	
	/// <summary>
	/// Run completes before control returns to the ReadElements loop, which then continues from
	/// wherever the shared source was left.
	/// </summary>
	public void ReadSectionOne()
	{
		CommandDispatcher reader = new CommandDispatcher(this.theme.ColorScheme(), this.GetSource());
		reader.Run();
	}
	
	public void ReadSectionTwo()
	{
		CellBinder reader = new CellBinder(this.theme.EffectScheme(), this.GetSource());
		reader.Run();
	}
	
	public void ReadSectionThree()
	{
		ShapeDataNode reader = new ShapeDataNode(this.theme.MajorFontScheme(), this.GetSource());
		reader.Run();
	}
	
	public void ReadSectionFour()
	{
		LayerStyleCommands reader = new LayerStyleCommands(this.theme.MinorFontScheme(), this.GetSource());
		reader.Run();
	}
	
	public void ReadSectionFive()
	{
		ScriptElement reader = new ScriptElement(this.theme.VariantSets(), this.GetSource());
		reader.Run();
	}
	
	public void ReadSectionSix()
	{
		DispatchHandler reader = new DispatchHandler(this.theme.FormatScheme(), this.GetSource());
		reader.Run();
	}
	
	public void ReadSectionSeven()
	{
		azv reader = new azv(this.theme.FillStyles(), this.GetSource());
		reader.Run();
	}
	
	public void ReadSectionEight()
	{
		RelationshipHandler reader = new RelationshipHandler(this.theme.LineStyles(), this.GetSource());
		reader.Run();
	}
}
