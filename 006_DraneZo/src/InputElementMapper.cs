/*
 * Exposes an input element's name, type, value and value type to script as four read-write string
 * properties. Each getter passes its member to ToCssValue as an object. Each setter converts the
 * script value to a string with Convert.ChangeType and assigns it, so a number arrives in its
 * string form. RegisterHandlers binds the handlers once, and they then run for each element.
 */
using System;

internal sealed class InputElementMapper : StylePropertyGroupBase<InputElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.GetString(990678661);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.GetString(990690106);
	}

	protected override void RegisterHandlers(PropertyCollectionBase<InputElement>.PropertyRegistrar registrar)
	{
		registrar.RegisterProperty(ResourceStrings.GetString(990426436), ValueKind.ReadWrite, new PropertyGetter<InputElement, CssValue>(GetName), new PropertySetter<InputElement, CssValue>(SetName));
		registrar.RegisterProperty(ResourceStrings.GetString(990416495), ValueKind.ReadWrite, new PropertyGetter<InputElement, CssValue>(GetType), new PropertySetter<InputElement, CssValue>(SetType));
		// The value setter is an anonymous delegate that does the same string conversion as the
		// named setters; a value that is not IConvertible throws InvalidCastException before the
		// element is changed.
		registrar.RegisterProperty(ResourceStrings.GetString(990425675), ValueKind.ReadWrite, new PropertyGetter<InputElement, CssValue>(GetValue), new PropertySetter<InputElement, CssValue>(delegate(InputElement input, CssValue value)
		{
			input.Value = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		}));
		registrar.RegisterProperty(ResourceStrings.GetString(990678780), ValueKind.ReadWrite, new PropertyGetter<InputElement, CssValue>(GetValueType), new PropertySetter<InputElement, CssValue>(SetValueType));
	}

	private CssValue GetName(InputElement input)
	{
		return ToCssValue((object)input.Name);
	}

	private void SetName(InputElement input, CssValue value)
	{
		// A null underlying value converts to null and is assigned as is, while a null CssValue
		// fails at the GetValue call.
		input.Name = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private CssValue GetType(InputElement input)
	{
		return ToCssValue((object)input.Type);
	}

	private void SetType(InputElement input, CssValue value)
	{
		input.Type = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private CssValue GetValue(InputElement input)
	{
		return ToCssValue((object)input.Value);
	}

	private void SetValue(InputElement input, CssValue value)
	{
		input.Value = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private CssValue GetValueType(InputElement input)
	{
		return ToCssValue((object)input.ValueType);
	}

	private void SetValueType(InputElement input, CssValue value)
	{
		input.ValueType = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}
}
