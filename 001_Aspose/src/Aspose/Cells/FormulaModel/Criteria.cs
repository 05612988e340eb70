/*
 * Describes a comparison criterion as an operator token packed into one integer with option bits,
 * leaving the key, its type and the matching rules to subclasses. The constructors store the
 * operator as its offset from TOK_2007_OPERATOR_CRITERIA in the low three bits, with the options
 * above them. TokenId, OperatorString, Check and the Is* properties all decode those bits.
 * DeriveSwitchInstance mirrors the operator through the subclass's DeriveInstance, and the nested
 * CompareOperator classes are fixed-operator comparers that mirror the same way.
 */
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.Utility;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Base of criteria matching values by a comparison operator.
	/// </summary>
	internal abstract class Criteria : ICompareOperator
	{
		#region fields
		/// <summary>
		/// The operators are stored relative to this base token, so LT through NE map to offsets 1
		/// through 6.
		/// </summary>
		internal const byte TOK_2007_OPERATOR_CRITERIA = 8;
		internal const byte TOK_2007_OPERATOR_CRITERIA_LT = 9;
		internal const byte TOK_2007_OPERATOR_CRITERIA_LE = 10;
		internal const byte TOK_2007_OPERATOR_CRITERIA_EQ = 11;
		internal const byte TOK_2007_OPERATOR_CRITERIA_GE = 12;
		internal const byte TOK_2007_OPERATOR_CRITERIA_GT = 13;
		internal const byte TOK_2007_OPERATOR_CRITERIA_NE = 14;

		/// <summary>
		/// The low three bits hold the operator offset (token minus 8) and the higher bits hold the
		/// options. The field is read-only, so a different operator needs a new instance.
		/// </summary>
		protected readonly int _optValue;
		#endregion
		#region factories
		/// <summary>Sets up instance of same class as this one with different operator.</summary>
		/// <param name="oprToken">Operator token.</param>
		internal abstract Criteria DeriveInstance(byte oprToken);
		#endregion
		#region interface implementations
		public abstract FormulaNodeType KeyType
		{
			get;
		}
		public abstract IFormulaCalcNode Key
		{
			get;
		}
		public abstract bool Match(Aspose.Cells.CellsSs.RawCellValueType plainType, object plainValue);
		public abstract bool Match(IFormulaCalcNode simpleValue);
		public abstract bool MatchValue(IFormulaCalcNode sameTypeValue);
		public abstract int CompareByValue(IFormulaCalcNode sameTypeValue);
		public abstract int CompareValues(IFormulaCalcNode sameTypeValue1, IFormulaCalcNode sameTypeValue2);
		#endregion

		#region VTable
		protected Criteria(byte oprToken, int options)
		{
			// Tokens 9 to 14 are stored as their offset; for example, GE (12) gives 4. Any other
			// token is stored as 1, which TokenId reads back as 9. options is OR-ed in unmasked,
			// so any of its low three bits would merge into the operator code.
			_optValue = ((oprToken >= TOK_2007_OPERATOR_CRITERIA_LT)
				&& (oprToken <= TOK_2007_OPERATOR_CRITERIA_NE)) ?
				(oprToken - TOK_2007_OPERATOR_CRITERIA) :
				0x01;
			_optValue |= options;
		}
		protected Criteria(byte oprToken, Criteria src)
		{
			// Keeps the source's option bits but not its operator, because the mask int.MaxValue -
			// 7 clears the low three bits (and the sign bit). Example: a source GE with option
			// 0x10 holds 0x14, and deriving LE (offset 2) gives 0x12.
			_optValue = ((((oprToken >= TOK_2007_OPERATOR_CRITERIA_LT)
				&& (oprToken <= TOK_2007_OPERATOR_CRITERIA_NE)) ?
				(oprToken - TOK_2007_OPERATOR_CRITERIA) :
				0x01)
				| (src._optValue & (int.MaxValue - 7)));//2147483640
		}

		public virtual IFormulaCalcNode DeniedSample
		{
			get
			{
				// For NE the key itself is returned; for every other operator the shared NA error
				// node is returned.
				IFormulaCalcNode retVal = IsNE ? Key : FormulaNodeError.NAInstance;
				return retVal;
			}
		}

		/// <summary>
		/// These are the defaults for the whole-type shortcuts: an NE criterion reports that it
		/// matches every string and number, and any other operator that it denies them all. The
		/// Finite* lists default to null.
		/// </summary>
		public virtual bool MatchAllString { get { return IsNE; } }
		public virtual bool DenyAllString { get { return !IsNE; } }
		public virtual string[] FiniteMatchedString { get { return null; } }
		public virtual string[] FiniteDeniedString { get { return null; } }
		public virtual bool MatchAllNumber { get { return IsNE; } }
		public virtual bool DenyAllNumber { get { return !IsNE; } }
		public virtual double[] FiniteMatchedNumeric { get { return null; } }
		public virtual double[] FiniteDeniedNumeric { get { return null; } }

		#endregion

		#region ICompareOperator
		/// <summary>
		/// Decodes the low three bits back to a token; for example, 0x14 &amp; 7 = 4, and adding 8
		/// gives 12 (GE).
		/// </summary>
		public byte TokenId { get { return (byte)((_optValue & 0x7) + TOK_2007_OPERATOR_CRITERIA); } }
		#endregion

		#region methods
		internal string OperatorString
		{
			get
			{
				switch (TokenId)
				{
					case TOK_2007_OPERATOR_CRITERIA_EQ:
						return "=";
					case TOK_2007_OPERATOR_CRITERIA_NE:
						return "<>";
					case TOK_2007_OPERATOR_CRITERIA_GE:
						return ">=";
					case TOK_2007_OPERATOR_CRITERIA_LE:
						return "<=";
					case TOK_2007_OPERATOR_CRITERIA_GT:
						return ">";
					case TOK_2007_OPERATOR_CRITERIA_LT:
						return "<";
					// Any token outside 9 to 14 yields an empty string.
					default:
						return "";
				}
			}
		}
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// Appending Key as an object uses its own text, so the result is the operator followed
			// by the key's rendering.
			sb.Append(OperatorString);
			sb.Append(Key);
			return sb.ToString();
		}
		public bool Check(int compareResult)
		{
			// Turns the sign of a comparison result into a match decision for the stored operator.
			// A token outside 9 to 14 is treated as equality.
			switch (TokenId)
			{
				case TOK_2007_OPERATOR_CRITERIA_EQ:
					return compareResult == 0;
				case TOK_2007_OPERATOR_CRITERIA_NE:
					return compareResult != 0;
				case TOK_2007_OPERATOR_CRITERIA_GE:
					return compareResult >= 0;
				case TOK_2007_OPERATOR_CRITERIA_LE:
					return compareResult <= 0;
				case TOK_2007_OPERATOR_CRITERIA_GT:
					return compareResult > 0;
				case TOK_2007_OPERATOR_CRITERIA_LT:
					return compareResult < 0;
				default:
					return compareResult == 0;
			}
		}
		public bool IsEQ { get { return TokenId == TOK_2007_OPERATOR_CRITERIA_EQ; } }
		public bool IsNE { get { return TokenId == TOK_2007_OPERATOR_CRITERIA_NE; } }
		public bool IsExactMatch { get { byte optId = TokenId; return (optId == TOK_2007_OPERATOR_CRITERIA_EQ) || (optId == TOK_2007_OPERATOR_CRITERIA_NE); } }
		public ICompareOperator DeriveSwitchInstance()
		{
			// Returns the operator that gives the same answer when the two operands are swapped:
			// GE and LE trade places, as do GT and LT, while EQ and NE stay. The new instance
			// comes from the subclass's DeriveInstance.
			switch (TokenId)
			{
				case TOK_2007_OPERATOR_CRITERIA_EQ:
					return DeriveInstance(TOK_2007_OPERATOR_CRITERIA_EQ);
				case TOK_2007_OPERATOR_CRITERIA_NE:
					return DeriveInstance(TOK_2007_OPERATOR_CRITERIA_NE);
				case TOK_2007_OPERATOR_CRITERIA_GE:
					return DeriveInstance(TOK_2007_OPERATOR_CRITERIA_LE);
				case TOK_2007_OPERATOR_CRITERIA_LE:
					return DeriveInstance(TOK_2007_OPERATOR_CRITERIA_GE);
				case TOK_2007_OPERATOR_CRITERIA_GT:
					return DeriveInstance(TOK_2007_OPERATOR_CRITERIA_LT);
				case TOK_2007_OPERATOR_CRITERIA_LT:
					return DeriveInstance(TOK_2007_OPERATOR_CRITERIA_GT);
				default:
					return DeriveInstance(TOK_2007_OPERATOR_CRITERIA_EQ);
			}
		}

		#endregion


		/// <summary>
		/// These are stateless fixed-operator comparers. Each DeriveSwitchInstance returns the
		/// mirrored operator, so GE yields LE and GT yields LT, while EQ and NE return a fresh copy
		/// of themselves.
		/// </summary>
		private class CompareOperatorEQ : ICompareOperator
		{
			#region methods
			public bool Check(int compareResult)
			{
				return compareResult == 0;
			}
			public bool IsEQ { get { return true; } }
			public bool IsNE { get { return false; } }
			public bool IsExactMatch { get { return true; } }
			public ICompareOperator DeriveSwitchInstance()
			{
				return new CompareOperatorEQ();
			}
			#endregion
		}
		private class CompareOperatorNE : ICompareOperator
		{
			#region methods
			public bool Check(int compareResult)
			{
				return compareResult != 0;
			}
			public bool IsEQ { get { return false; } }
			public bool IsNE { get { return true; } }
			public bool IsExactMatch { get { return true; } }
			public ICompareOperator DeriveSwitchInstance()
			{
				return new CompareOperatorNE();
			}
			#endregion
		}
		private class CompareOperatorGE : ICompareOperator
		{
			#region methods
			public bool Check(int compareResult)
			{
				return compareResult >= 0;
			}
			public bool IsEQ { get { return false; } }
			public bool IsNE { get { return false; } }
			public bool IsExactMatch { get { return false; } }
			public ICompareOperator DeriveSwitchInstance()
			{
				return new CompareOperatorLE();
			}
			#endregion
		}
		private class CompareOperatorLE : ICompareOperator
		{
			#region methods
			public bool Check(int compareResult)
			{
				return compareResult <= 0;
			}
			public bool IsEQ { get { return false; } }
			public bool IsNE { get { return false; } }
			public bool IsExactMatch { get { return false; } }
			public ICompareOperator DeriveSwitchInstance()
			{
				return new CompareOperatorGE();
			}
			#endregion
		}
		private class CompareOperatorGT : ICompareOperator
		{
			#region methods
			public bool Check(int compareResult)
			{
				return compareResult > 0;
			}
			public bool IsEQ { get { return false; } }
			public bool IsNE { get { return false; } }
			public bool IsExactMatch { get { return false; } }
			public ICompareOperator DeriveSwitchInstance()
			{
				return new CompareOperatorLT();
			}
			#endregion
		}
		private class CompareOperatorLT : ICompareOperator
		{
			#region methods
			public bool Check(int compareResult)
			{
				return compareResult < 0;
			}
			public bool IsEQ { get { return false; } }
			public bool IsNE { get { return false; } }
			public bool IsExactMatch { get { return false; } }
			public ICompareOperator DeriveSwitchInstance()
			{
				return new CompareOperatorGT();
			}
			#endregion
		}
	}
}
