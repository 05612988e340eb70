/*
 * Applies one of four StyleProp switches chosen by element name. Line, fill and text property
 * enabling and hide-for-apply each pass through ApplyValue. Dispatch picks the method by comparing
 * the local name with four table strings, and RegisterHandlers registers the same four names
 * against method-name invokers.
 */
using Aspose.Diagram;

internal sealed class StyleWriter2 : ProcessorBase
{
	// FieldOfs
	private StyleProp styleProp;

	// Constructors
	public StyleWriter2(StyleProp prop, DisposableBase context) : base(prop.GetParentContext(), context)
	{
		styleProp = prop;
	}

	// Functions
	public void Dispatch(string localName)
	{
		// Comparison is exact and ordinal through string ==, and a name that matches none of the
		// four is ignored.
		if (localName == StringTable.GetString2(-231455991))
		{
			WriteLineProps();
		}
		else if (localName == StringTable.GetString2(-231455977))
		{
			WriteFillProps();
		}
		else if (localName == StringTable.GetString2(-231455747))
		{
			WriteTextProps();
		}
		else if (localName == StringTable.GetString2(-231455797))
		{
			WriteHideForApply();
		}
	}

	protected void RegisterHandlers()
	{
		// Each registration pairs an element name with a MethodInvoker that names the handler on
		// this object.
		GetOptions().Register(StringTable.GetString2(-231455991), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231279426)) });
		GetOptions().Register(StringTable.GetString2(-231455977), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231279488)) });
		GetOptions().Register(StringTable.GetString2(-231455747), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231279766)) });
		GetOptions().Register(StringTable.GetString2(-231455797), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231279796)) });
	}

	public void WriteLineProps()
	{
		ApplyValue(styleProp.EnableLineProps);
	}

	public void WriteFillProps()
	{
		ApplyValue(styleProp.EnableFillProps);
	}

	public void WriteTextProps()
	{
		ApplyValue(styleProp.EnableTextProps);
	}

	public void WriteHideForApply()
	{
		ApplyValue(styleProp.HideForApply);
	}
}
