/*
 * Scalar-kind field descriptor that stores a label, a value style and hidden, read-only and
 * required flags, all set once in the constructor through private setters.
 */
using System;

internal sealed class FieldDescriptor3 : ContextualHandler2
{
	private string label;

	private ScalarStyle valueType;

	private bool hidden;

	private bool readOnly;

	private bool required;

	[System.Runtime.CompilerServices.SpecialName]
	internal override EventKind Build()
	{
		return EventKind.Scalar;
	}

	public FieldDescriptor3(AnchorValue anchor, PathPattern pattern, string label, ScalarStyle valueType, bool hidden, bool readOnly, LayerGrid first, LayerGrid second, bool required)
		: base(anchor, pattern, first, second)
	{
		SetLabel(label);
		SetValueType(valueType);
		SetHidden(hidden);
		SetReadOnly(readOnly);
		SetRequired(required);
	}

	internal string Label()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}

	internal ScalarStyle ValueType()
	{
		return valueType;
	}

	private void SetValueType(ScalarStyle value)
	{
		valueType = value;
	}

	internal bool IsHidden()
	{
		return hidden;
	}

	private void SetHidden(bool value)
	{
		hidden = value;
	}

	internal bool IsReadOnly()
	{
		return readOnly;
	}

	private void SetReadOnly(bool value)
	{
		readOnly = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool CanHandle()
	{
		// Only a field that is neither hidden nor read-only can be handled.
		if (!IsHidden())
		{
			return !IsReadOnly();
		}
		return false;
	}

	internal bool IsRequired()
	{
		return required;
	}

	private void SetRequired(bool value)
	{
		required = value;
	}

	public override string ToString()
	{
		// Uses the owner, source, label, value type and the hidden and read-only flags. The
		// required flag is not included.
		return $"[{GetOwner()}]  {GetSource()}  Alias:{Label()}  KeepOpAndAliasTogether:{ValueType()}  ReadOnlyCollections:{IsHidden()}  WriteOnlyCollections:{IsReadOnly()}";
	}

	/// <summary>
	/// Double dispatch, so the visitor's overload for FieldDescriptor3 runs.
	/// </summary>
	public override void Accept(IAcceptor visitor)
	{
		visitor.Visit(this);
	}
}
