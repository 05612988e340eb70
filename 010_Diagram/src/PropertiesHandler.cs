/// <summary>
/// Loads a style holder's left, right and top values and its pattern from markup. OnProcess parses
/// the three integer attributes and leaves a field unchanged when its attribute is missing or
/// empty. OnEnd walks child elements up to the owner's end tag and sends three element names to
/// ReadSubElement, ReadPrefixedValue and ReadValue. RegisterHandlers records the same
/// name-to-method pairs in the options registry for callers that dispatch by name.
/// </summary>
sealed class PropertiesHandler : ProcessorBase
{
	private StyleHolder styleHolder;


	public PropertiesHandler(StyleHolder styleHolder, DisposableBase owner)
		: base(styleHolder.GetStyleSource(), owner)
	{
		this.styleHolder = styleHolder;
	}

	protected override void OnProcess()
	{
		// With the empty default, a missing attribute looks the same as an empty one, so
		// ParseIntStrict is called only when there is text.
		string text = GetSource().ReadAttribute(StringTable.GetString2(-231457817), "");
		if (text != null && text.Length != 0)
		{
			styleHolder.left = ValueFormatter.ParseIntStrict(text);
		}
		string text2 = GetSource().ReadAttribute(StringTable.GetString2(-231457803), "");
		if (text2 != null && text2.Length != 0)
		{
			styleHolder.right = ValueFormatter.ParseIntStrict(text2);
		}
		string text3 = GetSource().ReadAttribute(StringTable.GetString2(-231469974), "");
		if (text3 != null && text3.Length != 0)
		{
			styleHolder.top = ValueFormatter.ParseIntStrict(text3);
		}
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.SetName("");
		while (source.ReadChildElement(reader, GetOwner().GetName()))
		{
			if (reader.GetName() == StringTable.GetString2(-231446119))
			{
				ReadSubElement();
			}
			else if (reader.GetName() == StringTable.GetString2(-231446133))
			{
				ReadPrefixedValue();
			}
			else if (reader.GetName() == StringTable.GetString2(-231457848))
			{
				ReadValue();
			}
		}
	}

	protected void RegisterHandlers()
	{
		HandlerRegistry registry = GetOptions();
		string key = StringTable.GetString2(-231446119);
		MethodInvoker[] array = new MethodInvoker[1];
		array[0] = new MethodInvoker(this, StringTable.GetString2(-231446412));
		registry.Register(key, array);
		HandlerRegistry registry2 = GetOptions();
		string key2 = StringTable.GetString2(-231446133);
		MethodInvoker[] array2 = new MethodInvoker[1];
		array2[0] = new MethodInvoker(this, StringTable.GetString2(-231457828));
		registry2.Register(key2, array2);
		HandlerRegistry registry3 = GetOptions();
		string key3 = StringTable.GetString2(-231457848);
		MethodInvoker[] array3 = new MethodInvoker[1];
		array3[0] = new MethodInvoker(this, StringTable.GetString2(-231457874));
		registry3.Register(key3, array3);
	}

	public void ReadSubElement()
	{
		// Hands the nested element to a SheetNodeHandler that fills the holder's pattern object
		// from the same source.
		new SheetNodeHandler(styleHolder.Pattern(), GetSource()).Run();
	}

	/// <summary>
	/// Reads the same attribute as ReadValue but treats it as a color, adding a fixed prefix before
	/// HTML color parsing.
	/// </summary>
	public void ReadPrefixedValue()
	{
		string text = GetSource().ReadAttribute(StringTable.GetString2(-231446462), "");
		if (text.Length > 0)
		{
			styleHolder.SetPattern(DiagramValueConverter.ParseHtmlColor(StringTable.GetString2(-231446444) + text));
		}
	}

	/// <summary>
	/// Here the attribute is parsed as an integer. An empty value leaves the pattern untouched.
	/// </summary>
	public void ReadValue()
	{
		string text = GetSource().ReadAttribute(StringTable.GetString2(-231446462), "");
		if (text.Length > 0)
		{
			styleHolder.SetPattern(ValueFormatter.ParseIntStrict(text));
		}
	}
}
