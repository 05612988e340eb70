/// <summary>
/// Binds ebi objects to script under a fixed element name and namespace. It registers six read-only
/// properties: x, y, width, height, rx and ry. Each getter reads an ElementReference off the item
/// and sends it to Wrap for conversion.
/// </summary>
internal sealed class RectangleBinding : ElementBinding<ebi>
{
	public RectangleBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880901972);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-880875708);
	}

	protected override void RegisterProperties(AttributeRegistry<ebi>.Builder builder)
	{
		// x and y use the same registered names as PointBinding's properties, but here the null
		// setters leave them read-only.
		builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadOnly, this.GetX, null);
		builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadOnly, this.GetY, null);
		builder.cxuh(StringTable.zlf(-881162750), MemberKind.ReadOnly, this.GetWidth, null);
		builder.cxuh(StringTable.zlf(-881163022), MemberKind.ReadOnly, this.GetHeight, null);
		builder.cxuh(StringTable.zlf(-880876691), MemberKind.ReadOnly, this.GetRx, null);
		builder.cxuh(StringTable.zlf(-880876700), MemberKind.ReadOnly, this.GetRy, null);
	}

	private ScriptValue2 GetX(ebi item)
	{
		return this.Wrap(item.X);
	}

	private ScriptValue2 GetY(ebi item)
	{
		return this.Wrap(item.Y);
	}

	private ScriptValue2 GetWidth(ebi item)
	{
		return this.Wrap(item.Width);
	}

	private ScriptValue2 GetHeight(ebi item)
	{
		return this.Wrap(item.Height);
	}

	private ScriptValue2 GetRx(ebi item)
	{
		return this.Wrap(item.Rx);
	}

	private ScriptValue2 GetRy(ebi item)
	{
		return this.Wrap(item.Ry);
	}

	/// <summary>
	/// Null stays null for script. Otherwise dygb converts the reference using ckio()'s result, and
	/// dyfz produces the script value.
	/// </summary>
	private ScriptValue2 Wrap(ElementReference reference)
	{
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
