/*
 * Base class for processors that read a node's attributes from a token stream into typed cell
 * values. The constructor stores the input as source when it is a TokenStreamReader, or as
 * fallbackSource when it is an EmptyDisposable. Run calls OnProcess and turns any exception into a
 * diagram error that names the owner. Subclasses override the hook methods. Each ApplyValue
 * overload first reads the unit, formula and error attributes, then reads the value attribute,
 * passing the current value as the default.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Diagram;

internal class ProcessorBase
{
	protected ParentContext owner;

	protected TokenStreamReader source;

	protected EmptyDisposable fallbackSource;

	protected HandlerRegistry options = new HandlerRegistry();

	public ProcessorBase(ParentContext owner, DisposableBase input)
	{
		this.owner = owner;
		this.SetSource(input);
	}

	public HandlerRegistry GetOptions()
	{
		return this.options;
	}

	public void SetOptions(HandlerRegistry value)
	{
		this.options = value;
	}

	public ParentContext GetOwner()
	{
		return this.owner;
	}

	public TokenStreamReader GetSource()
	{
		return this.source;
	}

	public virtual void Run()
	{
		try
		{
			this.OnProcess();
		}
		catch (Exception e)
		{
			// The localized message is built from the owner's name and type name. The original
			// exception's message is appended, but the exception object itself is not passed on.
			string message = StringTable.GetString2(-231421885);
			string[] args = new string[2]
			{
				this.GetOwner().GetName(),
				this.GetOwner().GetTypeName()
			};
			DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(message, args) + StringTable.GetString2(-231421870) + e.Message);
		}
		this.OnEnd();
	}

	[ConditionalWrite(true)]
	protected virtual void OnBegin()
	{
	}

	[ConditionalWrite(true)]
	protected virtual void OnProcess()
	{
	}

	[ConditionalWrite(true)]
	protected virtual void OnEnd()
	{
	}

	/// <summary>
	/// The two checks are independent. Input of neither type leaves both fields null, and GetSource
	/// then returns null.
	/// </summary>
	private void SetSource(DisposableBase input)
	{
		if (input is TokenStreamReader)
		{
			this.source = (TokenStreamReader)input;
		}
		if (input is EmptyDisposable)
		{
			this.fallbackSource = (EmptyDisposable)input;
		}
	}

	protected void ApplyValue(DoubleValue value)
	{
		this.ApplyFormulaError(value.UnitFormula);
		// The value attribute is read twice: once parsed as a double and once as raw text. A
		// particular raw text marks the value as themed.
		value.Value = this.GetSource().ReadDoubleAttribute(StringTable.GetString2(-231423295), value.Value);
		string text = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231423295), (string)null);
		if (text == StringTable.GetString2(-231423256))
		{
			value.IsThemed = true;
		}
		if (double.IsNaN(value.Value))
		{
			// A NaN result is replaced by a fixed default.
			value.Value = 0.013888888888888888;
		}
	}

	/// <summary>
	/// Same themed check as the double overload, but without the NaN replacement.
	/// </summary>
	protected void ApplyValue(BoolValue value)
	{
		this.ApplyFormulaError(value.Ufe);
		value.Value = this.GetSource().ReadBoolAttribute(StringTable.GetString2(-231423295), value.Value);
		string text = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231423295), (string)null);
		if (text == StringTable.GetString2(-231423256))
		{
			value.IsThemed = true;
		}
	}

	/// <summary>
	/// Reads the attribute as a string and never sets the themed flag.
	/// </summary>
	protected void ApplyValue(ColorValue value)
	{
		this.ApplyFormulaError(value.UnitFormula);
		value.Value = this.GetSource().ReadStringOr(StringTable.GetString2(-231423295), value.Value);
	}

	protected void ApplyValue(IntValue value)
	{
		this.ApplyFormulaError(value.Ufe);
		value.Value = this.GetSource().ReadIntAttribute(StringTable.GetString2(-231423295), value.Value);
		string text = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231423295), (string)null);
		if (text == StringTable.GetString2(-231423256))
		{
			value.IsThemed = true;
		}
	}

	protected void ApplyValue(StrValue value)
	{
		this.ApplyFormulaError(value.Ufe);
		value.Value = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231423295), value.Value);
	}

	protected void ApplyValue(Str2Value value)
	{
		// Goes through ApplyFormulaErrorValue, which also fills in Detail.
		this.ApplyFormulaErrorValue(value.Ufev);
		value.Value = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231423295), value.Value);
	}

	protected void ApplyValue(DateValue value)
	{
		this.ApplyFormulaError(value.Ufe);
		value.Value = this.GetSource().ReadDateTimeAttribute(StringTable.GetString2(-231423295), value.Value);
	}

	/// <summary>
	/// Runs only when the source is on an empty element. The unit is parsed only from non-empty
	/// text. F and Err keep their current values when their attributes are absent.
	/// </summary>
	protected void ApplyFormulaError(UnitFormulaErr value)
	{
		if (this.GetSource().IsEmptyElement())
		{
			string text = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231363663), string.Empty);
			if (text != string.Empty)
			{
				value.Unit = DiagramValueConverter.ParseMeasureConst(text);
			}
			value.F = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231342403), value.F);
			value.Err = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231412528), value.Err);
		}
	}

	protected void ApplyFormulaErrorValue(UnitFormulaErrV value)
	{
		this.ApplyFormulaError((UnitFormulaErr)value);
		// Detail is read from the same attribute name that the ApplyValue overloads read as the
		// value.
		value.Detail = this.GetSource().ReadAttributeOr(StringTable.GetString2(-231423295), value.Detail);
	}
}
