/*
 * Exposes host objects to a binding layer and registers named members for it. KeyedValueProvider
 * adds a function under its key that returns the current value. The binders list properties, and
 * one method, on Page, PageRect and Rectangle through a PropertyBuilder, each passing a getter
 * delegate and, for writable ones, a setter delegate. Getters either wrap a plain value with
 * ChooseObjectFromValue or convert a DomNode2 through ValueConverter, giving null when the node is
 * absent. The two registrars add property members by name for PdfDocument and PageWithRuntimeType,
 * with the type set in a static constructor.
 */
using System;

internal sealed class KeyedValueProvider : StructureBase
{
	// コンストラクタ
	public KeyedValueProvider(string key)
	{
		this.key = key;
	}

	public override void Build()
	{
		// The result type is read from the scope when Build runs. Resolve is stored as the
		// function body.
		GetFunctions()[this.Key] = new FunctionValue(this.Key, GetFunctions().GetScope().GetResultType(), new Func<string, BindingValue, BindingValue[], BindingValue>(Resolve));
	}

	/// <summary>
	/// All three parameters are ignored, so the result depends only on GetCurrentValue at call
	/// time, not at Build time.
	/// </summary>
	protected BindingValue Resolve(string name, BindingValue self, BindingValue[] arguments)
	{
		return GetCurrentValue();
	}

	public override string Key
	{
		get { return key; }
	}

	// インスタンス変数
	private string key;
}

/// <summary>
/// Exposes two read-only properties and one method on Page.
/// </summary>
internal sealed class PanelBinder : BindingBase<Page>
{
	public override string Name
	{
		get { return StringTable.GetString(-74641862); }
	}

	public override string Description
	{
		get { return StringTable.GetString(-74627006); }
	}

	protected override void RegisterFields(BindingContext<Page>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.GetString(-74893729), ValueKind.Read, new Func<Page, BindingValue>(GetView), null);
		builder.AddProperty(StringTable.GetString(-74641878), ValueKind.Read, new Func<Page, BindingValue>(GetDetail), null);
		// Arguments are read by position and must number at least three: a string, a PageSize,
		// then a number. Fewer arguments throw IndexOutOfRangeException, and a wrong type in the
		// first two slots throws InvalidCastException.
		builder.AddMethod(StringTable.GetString(-74641881), new Action<Page, BindingValue[]>((Page presentation, BindingValue[] arguments) => {
			string data = (string)arguments[0].GetValue();
			PageSize size = (PageSize)arguments[1].GetValue();
			// ChangeType accepts any convertible value here, so an int 5 or a double 5.0 both
			// become 5L.
			long slideId = (long)System.Convert.ChangeType(arguments[2].GetValue(), typeof(long));
			presentation.Add(data, size, slideId);
		}));
	}

	private BindingValue GetView(Page pres)
	{
		// Casting through object with "as" turns a View of any other type, or a null View, into a
		// null result instead of an exception.
		DomNode2 node = (object)pres.View as DomNode2;
		if (node == null)
		{
			return null;
		}
		// UseRawValue() is passed on, so the converter decides between raw and wrapped output.
		return ValueConverter.GetObjectRepositoryFromObject(node, UseRawValue()).GetPropertyValue();
	}

	private BindingValue GetDetail(Page p)
	{
		return ChooseObjectFromValue(p.Detail);
	}
}

/// <summary>
/// Exposes four read-write float coordinates on PageRect.
/// </summary>
internal sealed class PositionBinder2 : BindingBase<PageRect>
{
	public override string Name
	{
		get { return StringTable.GetString(-74637731); }
	}

	public override string Description
	{
		get { return StringTable.GetString(-74637474); }
	}

	protected override void RegisterFields(BindingContext<PageRect>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.GetString(-74897088), ValueKind.ReadWrite, new Func<PageRect, BindingValue>(GetX), new Action<PageRect, BindingValue>(SetX));
		builder.AddProperty(StringTable.GetString(-74897035), ValueKind.ReadWrite, new Func<PageRect, BindingValue>(GetY), new Action<PageRect, BindingValue>(SetY));
		builder.AddProperty(StringTable.GetString(-74619302), ValueKind.ReadWrite, new Func<PageRect, BindingValue>(GetX1), new Action<PageRect, BindingValue>(SetX1));
		builder.AddProperty(StringTable.GetString(-74619309), ValueKind.ReadWrite, new Func<PageRect, BindingValue>(GetY1), new Action<PageRect, BindingValue>(SetY1));
	}

	private BindingValue GetX(PageRect x)
	{
		return ChooseObjectFromValue(x.X);
	}
	private void SetX(PageRect x, BindingValue y)
	{
		// Each setter converts the primitive value to float, so an int 3 is stored as 3.0f. A
		// value that cannot be converted throws.
		x.X = (float)System.Convert.ChangeType(y.GetPrimitiveValue(), typeof(float));
	}
	private BindingValue GetY(PageRect x)
	{
		return ChooseObjectFromValue(x.Y);
	}
	private void SetY(PageRect x, BindingValue y)
	{
		x.Y = (float)System.Convert.ChangeType(y.GetPrimitiveValue(), typeof(float));
	}
	private BindingValue GetX1(PageRect x)
	{
		return ChooseObjectFromValue(x.X1);
	}
	private void SetX1(PageRect x, BindingValue y)
	{
		x.X1 = (float)System.Convert.ChangeType(y.GetPrimitiveValue(), typeof(float));
	}
	private BindingValue GetY1(PageRect x)
	{
		return ChooseObjectFromValue(x.Y1);
	}
	private void SetY1(PageRect x, BindingValue y)
	{
		x.Y1 = (float)System.Convert.ChangeType(y.GetPrimitiveValue(), typeof(float));
	}
}

/// <summary>
/// Registers two named property members for PdfDocument, based on FunctionRegistry.RootType.
/// </summary>
internal sealed class PropertyRegistrar : TypeRegistrationBase
{
	static PropertyRegistrar()
	{
		// Runs once, before the class is first used, so ElementType is already set when Register
		// is called.
		elementType = typeof(PdfDocument);
	}

	public override void Register()
	{
		AddMember(StringTable.GetString(-74710698), RegistrationKind.Property);
		AddMember(StringTable.GetString(-75355184), RegistrationKind.Property);
	}

	// T の型を問い合わせる
	public override Type ElementType
	{
		get { return elementType; }
	}

	// 基準型を問い合わせる
	protected override Type BaseType
	{
		get { return FunctionRegistry.RootType; }
	}

	private static Type elementType;
}

/// <summary>
/// Registers five named property members for PageWithRuntimeType. The last two use the same string
/// ids as PropertyRegistrar.
/// </summary>
internal sealed class ComponentRegistrar : TypeRegistrationBase
{
	static ComponentRegistrar()
	{
		componentType = typeof(PageWithRuntimeType);
	}

	public override void Register()
	{
		AddMember(StringTable.GetString(-75354903), RegistrationKind.Property);
		AddMember(StringTable.GetString(-74898535), RegistrationKind.Property);
		AddMember(StringTable.GetString(-74891450), RegistrationKind.Property);
		AddMember(StringTable.GetString(-74710698), RegistrationKind.Property);
		AddMember(StringTable.GetString(-75355184), RegistrationKind.Property);
	}

	// T の型を問い合わせる
	public override Type ComponentType
	{
		get { return componentType; }
	}

	// 基準型を問い合わせる
	protected override Type BaseType
	{
		get { return FunctionRegistry.RootType; }
	}

	private static Type componentType;
}

/// <summary>
/// Exposes five read-only DomNode2 values on Rectangle. X and Y use the same string ids as in
/// PositionBinder2.
/// </summary>
internal sealed class TransformBinder : BindingBase<Rectangle>
{
	public override string Name
	{
		get { return StringTable.GetString(-74642686); }
	}

	public override string Description
	{
		get { return StringTable.GetString(-74642654); }
	}

	protected override void RegisterFields(BindingContext<Rectangle>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.GetString(-74897088), ValueKind.Read, new Func<Rectangle, BindingValue>(GetX), null);
		builder.AddProperty(StringTable.GetString(-74897035), ValueKind.Read, new Func<Rectangle, BindingValue>(GetY), null);
		builder.AddProperty(StringTable.GetString(-74617152), ValueKind.Read, new Func<Rectangle, BindingValue>(GetDx), null);
		builder.AddProperty(StringTable.GetString(-74617095), ValueKind.Read, new Func<Rectangle, BindingValue>(GetDy), null);
		builder.AddProperty(StringTable.GetString(-74953045), ValueKind.Read, new Func<Rectangle, BindingValue>(GetRotate), null);
	}

	private BindingValue GetX(Rectangle ring)
	{
		// Every getter here follows one pattern: a null node gives null, otherwise ValueConverter
		// converts the node.
		DomNode2 node = ring.X;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.GetObjectRepositoryFromObject(node, UseRawValue()).GetPropertyValue();
	}
	private BindingValue GetY(Rectangle ring)
	{
		DomNode2 node = ring.Y;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.GetObjectRepositoryFromObject(node, UseRawValue()).GetPropertyValue();
	}
	private BindingValue GetDx(Rectangle ring)
	{
		DomNode2 node = ring.Dx;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.GetObjectRepositoryFromObject(node, UseRawValue()).GetPropertyValue();
	}
	private BindingValue GetDy(Rectangle ring)
	{
		DomNode2 node = ring.Dy;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.GetObjectRepositoryFromObject(node, UseRawValue()).GetPropertyValue();
	}
	private BindingValue GetRotate(Rectangle ring)
	{
		DomNode2 node = ring.Rotate;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.GetObjectRepositoryFromObject(node, UseRawValue()).GetPropertyValue();
	}
}
