/*
 * Exposes five attributes of a lighting FilterPrimitive to the binding layer as read-only values.
 * Every getter follows one pattern: it reads a DomNode2 from the element, returns null when that
 * node is absent, and otherwise wraps the node with ValueConverter.Create, using this binder's
 * context, and turns the result into a BindingValue.
 */
using System;

internal sealed class LightingFilterBinder : BindingBase<FilterPrimitive>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringTable.GetString(-74617063);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTargetName()
	{
		return StringTable.GetString(-74615675);
	}

	protected override void BindProperties(BindingContext<FilterPrimitive>.PropertyBuilder builder)
	{
		// target and next both refer to the same builder, so all five registrations land on one
		// builder in call order.
		BindingContext<FilterPrimitive>.PropertyBuilder target = builder;
		target.AddProperty(StringTable.GetString(-74618040), ValueKind.ReadOnly, new Func<FilterPrimitive, BindingValue>(GetIn1), null);
		BindingContext<FilterPrimitive>.PropertyBuilder next = builder;
		next.AddProperty(StringTable.GetString(-74617025), ValueKind.ReadOnly, new Func<FilterPrimitive, BindingValue>(GetSurfaceScale), null);
		builder.AddProperty(StringTable.GetString(-74617054), ValueKind.ReadOnly, new Func<FilterPrimitive, BindingValue>(GetDiffuseConstant), null);
		// The kernel unit length is exposed as two separate properties, X and Y, each backed by
		// its own node.
		builder.AddProperty(StringTable.GetString(-74616923), ValueKind.ReadOnly, new Func<FilterPrimitive, BindingValue>(GetKernelUnitLengthX), null);
		builder.AddProperty(StringTable.GetString(-74616883), ValueKind.ReadOnly, new Func<FilterPrimitive, BindingValue>(GetKernelUnitLengthY), null);
	}

	/// <summary>
	/// A missing node yields null rather than a converted value, so a caller reading an unset
	/// attribute gets no value instead of an exception.
	/// </summary>
	private BindingValue GetIn1(FilterPrimitive element)
	{
		DomNode2 in1 = element.In1;
		// The context is fetched on every call, so the conversion uses whatever context the binder
		// holds at read time.
		return (in1 == null) ? null : ValueConverter.Create(in1, this.GetContext()).ToBindingValue();
	}

	private BindingValue GetSurfaceScale(FilterPrimitive element)
	{
		DomNode2 surfaceScale = element.SurfaceScale;
		return (surfaceScale == null) ? null : ValueConverter.Create(surfaceScale, this.GetContext()).ToBindingValue();
	}

	private BindingValue GetDiffuseConstant(FilterPrimitive element)
	{
		DomNode2 diffuseConstant = element.DiffuseConstant;
		return (diffuseConstant == null) ? null : ValueConverter.Create(diffuseConstant, this.GetContext()).ToBindingValue();
	}

	private BindingValue GetKernelUnitLengthX(FilterPrimitive element)
	{
		DomNode2 kernelUnitLengthX = element.KernelUnitLengthX;
		return (kernelUnitLengthX == null) ? null : ValueConverter.Create(kernelUnitLengthX, this.GetContext()).ToBindingValue();
	}

	private BindingValue GetKernelUnitLengthY(FilterPrimitive element)
	{
		DomNode2 kernelUnitLengthY = element.KernelUnitLengthY;
		return (kernelUnitLengthY == null) ? null : ValueConverter.Create(kernelUnitLengthY, this.GetContext()).ToBindingValue();
	}
}
