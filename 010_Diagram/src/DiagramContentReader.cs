/*
 * Reads a diagram's top-level content from a token stream into a Diagram. Construction adds four
 * default fonts before any input is read. Run checks the first token against a fixed root name,
 * runs the base processing and always disposes the source. OnEnd hands each recognized section
 * name to a method that either fills a diagram collection itself or passes the shared source to a
 * dedicated reader.
 */
using Aspose.Diagram;

internal sealed class DiagramContentReader : ProcessorBase
{
	private Diagram diagram;

	public DiagramContentReader(Diagram diagram, TokenStreamReader reader) : base(diagram.adjz(), reader)
	{
		this.diagram = diagram;
		// Called before any input is read, so these fonts are already in the collection when
		// ProcessFont runs its name check.
		AddDefaultFonts();
	}

	private void AddDefaultFonts()
	{
		string[] names = {
			StringTable.GetString2(-231344046),
			StringTable.GetString2(-231460685),
			StringTable.GetString2(-231423235),
			StringTable.GetString2(-231460713)
		};

		Font font;
		foreach (string name in names)
		{
			font = new Font(diagram.Fonts.adth());
			font.Name = name;
			// The ID is the value returned by Add plus one; for example, a return of 0 gives ID 1.
			font.ID = (diagram.Fonts.Add(font) + 1);
		}
	}

	/// <summary>
	/// Keeps reading while ReadOptionalText returns true for the owner's wom() value. Each token
	/// name is compared with a fixed list in order, and a name that matches none is passed over.
	/// </summary>
	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.ooh(string.Empty);
		while (source.ReadOptionalText(token, GetOwner().wom()))
		{
			if (token.ooh() == StringTable.GetString2(-231436958))
			{
				ProcessDocumentSettings();
			}
			else if (token.ooh() == StringTable.GetString2(-231423671))
			{
				SkipLegacy();
			}
			else if (token.ooh() == StringTable.GetString2(-231423624))
			{
				ProcessColor();
			}
			else if (token.ooh() == StringTable.GetString2(-231437198))
			{
				SkipPlaceholder();
			}
			else if (token.ooh() == StringTable.GetString2(-231436974))
			{
				ProcessFont();
			}
			else if (token.ooh() == StringTable.GetString2(-231437023))
			{
				ProcessStyles();
			}
			else if (token.ooh() == StringTable.GetString2(-231437005))
			{
				ProcessMasters();
			}
			else if (token.ooh() == StringTable.GetString2(-231436836))
			{
				SkipCustom();
			}
			else if (token.ooh() == StringTable.GetString2(-231436884))
			{
				ProcessEventItem();
			}
			else if (token.ooh() == StringTable.GetString2(-231436868))
			{
				ProcessHeaderFooter();
			}
		}
	}

	/// <summary>
	/// Maps each section name that OnEnd checks to one MethodInvoker on this instance, named by a
	/// string-table entry. Keep both lists in step when adding a section.
	/// </summary>
	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231436958), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437142)) });
		GetOptions().Register(StringTable.GetString2(-231423671), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437168)) });
		GetOptions().Register(StringTable.GetString2(-231423624), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437454)) });
		GetOptions().Register(StringTable.GetString2(-231437198), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437473)) });
		GetOptions().Register(StringTable.GetString2(-231436974), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437513)) });
		GetOptions().Register(StringTable.GetString2(-231437023), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437566)) });
		GetOptions().Register(StringTable.GetString2(-231437005), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437322)) });
		GetOptions().Register(StringTable.GetString2(-231436836), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437823)) });
		GetOptions().Register(StringTable.GetString2(-231436884), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437575)) });
		GetOptions().Register(StringTable.GetString2(-231436868), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231437627)) });
	}

	public override void Run()
	{
		try
		{
			TokenReader token = new TokenReader();
			token.ooh(string.Empty);
			// A failed read and a wrong first name both raise the error. Its message is formatted
			// with the expected name as the only argument.
			if (!GetSource().ReadText(token) || token.ooh() != StringTable.GetString2(-231421833))
			{
				string message = StringTable.GetString2(-231437214);
				string[] args = { StringTable.GetString2(-231421833) };
				DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(message, args));
			}

			base.Run();
		}
		finally
		{
			GetSource().Dispose();
		}
	}

	public void ProcessDocumentSettings()
	{
		new DocumentSettingsReader(diagram.DocumentSettings, source).Run();
	}

	public void SkipLegacy()
	{
	}

	/// <summary>
	/// A missing index attribute yields int.MinValue. An entry found for that index is reused and
	/// only its color is replaced; otherwise a new entry takes the index and is added first. A
	/// missing color attribute falls back to a fixed default string.
	/// </summary>
	public void ProcessColor()
	{
		int index = GetSource().ReadIntAttribute(StringTable.GetString2(-231419198), int.MinValue);
		ColorEntry entry = diagram.Colors.acyt(index);
		if (entry == null)
		{
			entry = new ColorEntry(diagram.Colors.acyt());
			entry.IX = index;
			diagram.Colors.Add(entry);
		}

		entry.Color = DiagramValueConverter.ParseHtmlColor(GetSource().ReadAttributeOr(StringTable.GetString2(-231423650), StringTable.GetString2(-231423664)));
	}

	public void SkipPlaceholder()
	{
	}

	/// <summary>
	/// FontMapper fills a new font from the source, and the font is added only when no font of that
	/// name is found; otherwise the font just read is dropped.
	/// </summary>
	public void ProcessFont()
	{
		Font font = new Font(diagram.Fonts.adth());
		new FontMapper(font, source).Run();
		if (diagram.Fonts.adth(font.Name) == null)
		{
			font.ID = diagram.Fonts.Add(font) + 1;
		}
	}

	public void ProcessStyles()
	{
		new ri(diagram, diagram.StyleSheets, source).Run();
	}

	public void ProcessMasters()
	{
		new DocumentSheetSection(diagram, source).Run();
	}

	public void ProcessHeaderFooter()
	{
		new HeaderFooterBinder(diagram.HeaderFooter, source).Run();
	}

	public void SkipCustom()
	{
	}

	/// <summary>
	/// The item is added only after EventItemWriter2 has read it, so an exception while reading
	/// leaves the collection unchanged.
	/// </summary>
	public void ProcessEventItem()
	{
		EventItem item = new EventItem(diagram.EventItems.adrg());
		new EventItemWriter2(item, source).Run();
		diagram.EventItems.Add(item);
	}
}
