/// <summary>
/// Binds rbt document objects to script. Title, referrer, domain and URL are wrapped directly with
/// cxub. The root element and the style sheets go through ValueConverter, so object values become
/// script values. A style lookup is registered as a method that takes two script arguments. Every
/// property is read-only.
/// </summary>
internal sealed class DocumentBinding : ElementBinding<rbt>
{
	public DocumentBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880877055);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-880884391);
	}

	protected override void RegisterProperties(AttributeRegistry<rbt>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-881155059), MemberKind.ReadOnly, this.GetTitle, null);
		builder.cxuh(StringTable.zlf(-880878832), MemberKind.ReadOnly, this.GetReferrer, null);
		builder.cxuh(StringTable.zlf(-880878623), MemberKind.ReadOnly, this.GetDomain, null);
		builder.cxuh(StringTable.zlf(-880877037), MemberKind.ReadOnly, this.GetUrl, null);
		builder.cxuh(StringTable.zlf(-880876819), MemberKind.ReadOnly, this.GetRootElement, null);
		builder.cxuh(StringTable.zlf(-880878657), MemberKind.ReadOnly, this.GetStyleSheets, null);
		builder.cxug(StringTable.zlf(-880878719), this.GetElementStyle);
	}

	private ScriptValue2 GetTitle(rbt item)
	{
		return this.cxub(item.Title);
	}

	private ScriptValue2 GetReferrer(rbt item)
	{
		return this.cxub(item.Referrer);
	}

	private ScriptValue2 GetDomain(rbt item)
	{
		return this.cxub(item.Domain);
	}

	private ScriptValue2 GetUrl(rbt item)
	{
		return this.cxub(item.URL);
	}

	private ScriptValue2 GetRootElement(rbt item)
	{
		ElementReference reference = item.RootElement;
		ScriptValue2 result;
		if (reference == null)
		{
			result = null;
		}
		else
		{
			result = ValueConverter.dygb(reference, this.ckio()).dyfz();
		}
		return result;
	}

	private ScriptValue2 GetStyleSheets(rbt item)
	{
		// The as cast yields null when StyleSheets is not an ElementReference, and the null check
		// below turns that into a null script value.
		ElementReference reference = (object)item.StyleSheets as ElementReference;
		ScriptValue2 result;
		if (reference == null)
		{
			result = null;
		}
		else
		{
			result = ValueConverter.dygb(reference, this.ckio()).dyfz();
		}
		return result;
	}

	/// <summary>
	/// args[0] must unwrap to a DomElement and args[1] to a string. A wrong type makes the casts
	/// throw, and fewer than two arguments makes the array access throw.
	/// </summary>
	private ScriptValue2 GetElementStyle(rbt item, ScriptValue2[] args)
	{
		DomElement element = (DomElement)args[0].zoz();
		string type = (string)args[1].zoz();
		// Whatever borg returns reaches script as null unless it is an ElementReference.
		ElementReference reference = (object)item.borg(element, type) as ElementReference;
		ScriptValue2 result;
		if (reference == null)
		{
			result = null;
		}
		else
		{
			result = ValueConverter.dygb(reference, this.ckio()).dyfz();
		}
		return result;
	}
}
