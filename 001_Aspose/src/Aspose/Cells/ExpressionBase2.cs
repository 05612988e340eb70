/*
 * Abstract base for formula expression tokens that supplies default answers, so a subclass
 * overrides only what differs from a plain, non-constant, non-reference value. The evaluation
 * methods defer to Reduce and follow the reduced token until one returns itself. Spans are longs
 * packing two ints, built by Combine, read back by GetHigh and GetLow, and joined by Merge. Text
 * is produced by the subclass's AppendTo, through Format, which ToString calls with null options.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
	internal abstract class ExpressionBase2 : FormulaValue2, IFormulaToken, IComparable
	{
		/// <summary>
		/// Equals Combine(1, 1), since 4294967297 is 2^32 + 1. GetSpan returns it by default, and
		/// Merge treats it as a neutral value.
		/// </summary>
		private const long SingleCellSpan = 4294967297L;

		public abstract void AppendTo(StringBuilder builder, FormatOptions options);

		public abstract byte PeekByte();

		public virtual bool IsConstant()
		{
			return false;
		}

		public abstract ValueKind4 DataType();

		public abstract object GetValue();

		/// <summary>
		/// The low value is sign-extended before the OR, so a negative low fills the upper half
		/// with ones. The result keeps both halves only when low is non-negative.
		/// </summary>
		internal static long Combine(int high, int low)
		{
			return ((long)high << 32) | (long)low;
		}

		internal static long Merge(long first, long second)
		{
			if (first == second)
			{
				return first;
			}
			if (first == SingleCellSpan)
			{
				return second;
			}
			if (second == SingleCellSpan)
			{
				return first;
			}
			// Takes the larger of each half separately, both masked to 28 bits, so
			// Merge(Combine(3, 1), Combine(1, 5)) gives Combine(3, 5).
			return Math.Max(first & 0xFFFFFFF00000000L, second & 0xFFFFFFF00000000L) | Math.Max(first & 0xFFFFFFFL, second & 0xFFFFFFFL);
		}

		internal static int GetHigh(long value)
		{
			return (int)(value >> 32);
		}

		/// <summary>
		/// Masks to 28 bits, unlike GetHigh, which keeps all 32 upper bits. For example,
		/// GetLow(Combine(2, 7)) is 7.
		/// </summary>
		internal static int GetLow(long value)
		{
			return (int)(value & 0xFFFFFFF);
		}

		public virtual bool IsVolatile()
		{
			return false;
		}

		public virtual bool IsReference()
		{
			return false;
		}

		public virtual bool IsError()
		{
			return false;
		}

		public virtual bool IsBlank()
		{
			return false;
		}

		public virtual bool IsLiteral()
		{
			return false;
		}

		public virtual bool IsShared()
		{
			return false;
		}

		public virtual bool IsSingleCell()
		{
			return false;
		}

		public virtual bool IsRange()
		{
			return false;
		}

		public virtual ValueKind6 Peek()
		{
			return ValueKind6.Any;
		}

		public virtual ValueKind6 GetCategoryIn(EvalContext3 context)
		{
			return ValueKind6.Any;
		}

		public virtual void Clear()
		{
		}

		/// <summary>
		/// Ignores the context and returns the context-free value.
		/// </summary>
		public virtual object GetValueIn(EvalContext3 context)
		{
			return GetValue();
		}

		public abstract Token2 Bind(EvalContext2 context);

		public virtual bool IsEmptyIn(EvalContext3 context)
		{
			return false;
		}

		public virtual FormulaValue2 Simplify(EvalContext3 context)
		{
			return this;
		}

		public virtual FormulaValue2 Normalize(EvalContext3 context)
		{
			return this;
		}

		public virtual FormulaValue2 Reduce(EvalContext3 context)
		{
			return this;
		}

		/// <summary>
		/// Defaults to true, which makes Evaluate, EvaluateReference and Dereference return null
		/// unless a subclass overrides this.
		/// </summary>
		public virtual bool IsArray()
		{
			return true;
		}

		public virtual bool IsMissing()
		{
			return false;
		}

		public virtual bool CanAccept(EvalContext3 context, int index)
		{
			return true;
		}

		public virtual bool CanAssign(EvalContext3 context, int index)
		{
			return true;
		}

		public virtual bool CanConvert(EvalContext3 context, int index)
		{
			return true;
		}

		public virtual long GetSpan(EvalContext3 context, int index)
		{
			return SingleCellSpan;
		}

		/// <summary>
		/// The array must hold at least two elements, because both dimensions are set to 1.
		/// InitializeSingle and Prepare need only one element.
		/// </summary>
		public virtual FormulaValue2 Initialize(int[] size, EvalContext3 context, int index)
		{
			size[0] = 1;
			size[1] = 1;
			return this;
		}

		public virtual FormulaValue2 InitializeSingle(int[] size, EvalContext3 context, int index)
		{
			size[0] = 1;
			return this;
		}

		public virtual FormulaValue2 Prepare(int[] size, EvalContext3 context, int index)
		{
			size[0] = 1;
			return this;
		}

		/// <summary>
		/// Wraps this token in a cursor typed by its own DataType.
		/// </summary>
		public virtual Cursor2 CreateCursor(EvalContext3 context, int index)
		{
			return new ArrayReference(this, ValueKind6.Any, DataType(), false);
		}

		/// <summary>
		/// The recursion ends when Reduce returns this same object, and then the result is null.
		/// EvaluateReference and Dereference follow the same pattern.
		/// </summary>
		public virtual NumberValue Evaluate(EvalContext3 context, ConversionMode mode)
		{
			if (IsArray())
			{
				return null;
			}
			FormulaValue2 reduced = Reduce(context);
			if (reduced != this)
			{
				return reduced.Evaluate(context, mode);
			}
			return null;
		}

		public virtual StringValue2 EvaluateReference(EvalContext3 context)
		{
			if (IsArray())
			{
				return null;
			}
			FormulaValue2 reduced = Reduce(context);
			if (reduced != this)
			{
				return reduced.EvaluateReference(context);
			}
			return null;
		}

		public virtual BoolValue Dereference(EvalContext3 context)
		{
			if (IsArray())
			{
				return null;
			}
			FormulaValue2 reduced = Reduce(context);
			if (reduced != this)
			{
				return reduced.Dereference(context);
			}
			return null;
		}

		/// <summary>
		/// When options are given, they are prepared through phc before appending. Null options are
		/// passed straight on to AppendTo.
		/// </summary>
		public virtual string Format(FormatOptions options)
		{
			if (options != null)
			{
				options.phc();
			}
			StringBuilder text = new StringBuilder();
			AppendTo(text, options);
			return text.ToString();
		}

		public override string ToString()
		{
			return Format(null);
		}

		public virtual bool HasValue()
		{
			return false;
		}

		public virtual void SetIndex(int index)
		{
		}

		public virtual CalcCache GetFormat()
		{
			return null;
		}

		public virtual void SetScope(CalcCache cache)
		{
		}

		public virtual bool IsCompatible(EvalContext3 context, int index)
		{
			return false;
		}

		public virtual CacheKind GetRelation(EvalContext3 context, bool flag)
		{
			return CacheKind.None;
		}

		public virtual bool IsWithin(EvalContext3 context, int row, int column, bool flag)
		{
			return false;
		}

		public virtual bool IsDefined(EvalContext3 context, bool flag)
		{
			return false;
		}

		public virtual FormulaValue2 WithIndex(int index)
		{
			return this;
		}

		public virtual void Normalize()
		{
		}

		public virtual AccessKind GetKind(EvalContext3 context, int index)
		{
			return AccessKind.None;
		}

		public virtual FormulaValue2 AttachWorkbook(EvalContext3 context, int index, Workbook workbook)
		{
			return this;
		}

		/// <summary>
		/// Equivalence needs the same DataType and then either two null values or values that are
		/// equal by Equals. The other token must not be null, because its DataType is read first.
		/// </summary>
		public virtual bool IsEquivalentTo(FormulaValue2 other)
		{
			if (other.DataType() != DataType())
			{
				return false;
			}
			object obj = GetValue();
			object obj2 = other.GetValue();
			if (obj == null)
			{
				if (obj2 != null)
				{
					return false;
				}
			}
			else
			{
				if (obj2 == null)
				{
					return false;
				}
				if (!obj.Equals(obj2))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns this token when the two are equivalent, and null when they differ.
		/// </summary>
		public virtual FormulaValue2 IntersectWith(FormulaValue2 other)
		{
			if (IsEquivalentTo(other))
			{
				return this;
			}
			return null;
		}

		/// <summary>
		/// Always throws a formula CellsException, so sorting tokens through IComparable fails
		/// unless a subclass overrides this.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301438108));
		}

		public virtual void Visit(NodeBase node)
		{
		}
	}
}
