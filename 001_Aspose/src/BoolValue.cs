/*
 * Represents the formula boolean values as shared singletons handed out by Of, each reporting
 * itself as a scalar of kind Boolean. Casting, coercion, reduction and resolution return the same
 * instance, which is what lets IsSameAs compare by reference. Text comes from fixed strings unless
 * FormatOptions supplies its own wording through pfq.
 */
using System;
using System.Diagnostics;
using System.Text;

internal abstract class BoolValue : ExpressionBase2, Token2, IFormulaToken
{
	private sealed class FalseValue : BoolValue
	{
		public FalseValue()
		{
		}

		/// <summary>
		/// The same instance gives 0, and a non-scalar value orders by 3 minus its value kind. Any
		/// other scalar, TRUE included, ranks above FALSE, so the result is -1. The cast throws
		/// InvalidCastException if o is not a FormulaValue2.
		/// </summary>
		public override int CompareTo(object o)
		{
			if (o == this)
			{
				return 0;
			}
			FormulaValue2 value = (FormulaValue2)o;
			if (!value.IsScalar())
			{
				return 3 - (int)value.GetValueKind();
			}
			return -1;
		}

		public override string ToString()
		{
			return StringTable.xjd(-301351972);
		}
	}

	private sealed class TrueValue : BoolValue
	{
		public TrueValue()
		{
		}

		/// <summary>
		/// Mirrors FalseValue.CompareTo: any other scalar ranks below TRUE, so the result is 1.
		/// </summary>
		public override int CompareTo(object o)
		{
			if (o == this)
			{
				return 0;
			}
			FormulaValue2 value = (FormulaValue2)o;
			if (!value.IsScalar())
			{
				return 3 - (int)value.GetValueKind();
			}
			return 1;
		}

		public override string ToString()
		{
			return StringTable.xjd(-301351961);
		}
	}

	public abstract bool IsTrue();

	public abstract BoolValue Invert();

	public abstract Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer frame);

	protected BoolValue()
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly BoolValue TrueInstance = new TrueValue();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly BoolValue FalseInstance = new FalseValue();

	/// <summary>
	/// Returns one of the two shared instances rather than a new object.
	/// </summary>
	internal static BoolValue Of(bool val)
	{
		if (!val) return FalseInstance;
		return TrueInstance;
	}

	public override byte PeekByte()
	{
		return 29;
	}

	public override ValueKind4 GetValueKind()
	{
		return ValueKind4.Boolean;
	}

	public override bool IsScalar()
	{
		return true;
	}

	public override BoolValue CastTo(EvalContext3 context)
	{
		return this;
	}

	public override Token2 Coerce(EvalContext2 context)
	{
		return this;
	}

	public override bool IsSameAs(FormulaValue2 other)
	{
		// Reference equality works here because Of hands out shared instances.
		return (object)other == this;
	}

	public override void AppendTo(StringBuilder builder, FormatOptions options)
	{
		// Without options, the fixed strings are used, the same ones ToString returns in the
		// nested classes.
		builder.Append(options == null ? (IsTrue() ? StringTable.xjd(-301351961) : StringTable.xjd(-301351972)) : options.pfq(IsTrue()));
	}

	public override string Format(FormatOptions options)
	{
		if (options != null)
		{
			return options.pfq(IsTrue());
		}
		if (!IsTrue())
		{
			return StringTable.xjd(-301351972);
		}
		return StringTable.xjd(-301351961);
	}

	public FormulaValue2 ReduceTo(char[] text, FormulaParser3 parser)
	{
		return this;
	}

	public void AppendTo(char[] text, FormulaParser3 parser, StringBuilder builder)
	{
		builder.Append(this);
	}

	public void AppendTo(StringBuilder builder)
	{
		builder.Append(this);
	}

	public Token2 Accept(PassThroughFilter filter)
	{
		// The filter is applied only when its blic field is zero; otherwise the value passes
		// unchanged.
		if (filter.blic == 0)
		{
			return filter.Apply(this);
		}
		return this;
	}

	public void VisitChildren(PassThroughFilter filter)
	{
	}

	public Token2 ResolveSelf(char[] text, FormulaParser3 parser)
	{
		return this;
	}

	public virtual Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer frame)
	{
		// Adds 2 to the frame's payload size and returns the value unchanged.
		frame.PayloadSize += 2;
		return this;
	}

	public virtual int Index()
	{
		return 0;
	}

	/// <summary>
	/// Index 0 keeps the shared instance; any other index wraps the same truth value in a new
	/// ExtensionFlags.
	/// </summary>
	public virtual Token2 FromIndex(int index)
	{
		if (index == 0)
		{
			return this;
		}
		return new ExtensionFlags(IsTrue(), index);
	}

	public virtual Token2 Reset()
	{
		return this;
	}

	public bool IsTerminal()
	{
		return false;
	}

	public bool CanContinue()
	{
		return true;
	}

	public bool IsEmpty()
	{
		return false;
	}

	public bool ReportError(Token2 token, FormulaParser3 parser)
	{
		// Reports the error through the parser and returns false.
		parser.adsn(StringTable.xjd(-301438996));
		return false;
	}
}
