/*
 * A boolean formula constant that also carries attribute-space data, packed into one int. Bit 24
 * holds the value and the lower bits hold the space value. The accessors mask that int apart.
 * Opposite and CombineAttrSpace build new instances rather than changing this one. ToSize and
 * ToBinary emit the space attribute first and then a two-byte token.
 */
using System;
using System.Linq;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaTreeNodeBooleanWithSpaces : FormulaNodeBoolean
	{
		/// <summary>
		/// Packed state. For true with space value 5 this is 0x1000005, so BooleanValue reads true
		/// and AttrSpaceValue reads 5.
		/// </summary>
		private readonly int _value;

		internal FormulaTreeNodeBooleanWithSpaces(bool boolValue, int attrSpaceValue)
		{
			// The space value is OR-ed in below bit 24, so it must leave that bit clear, or it
			// would read as the boolean.
			_value = (boolValue ? (int)(0x1 << 24) : 0) | attrSpaceValue;
		}

		private FormulaTreeNodeBooleanWithSpaces(int innerValue)
		{
			_value = innerValue;
		}

		public override bool BooleanValue
		{
			get
			{
				return (_value & 0x1000000) != 0;
			}
		}

		public override FormulaNodeBoolean Opposite
		{
			get
			{
				// Flipping bit 24 inverts the value while the space bits pass through unchanged.
				return new FormulaTreeNodeBooleanWithSpaces(_value ^ 0x1000000);
			}
		}


		public override object NodeValue
		{
			get
			{
				return BooleanValue ? Constants.True : Constants.False;
			}
		}

		public override FormulaCalcNodeDouble ToDoubleValue(FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type)
		{
			if (FormulaNodeValueUtil.AcceptBoolean(type) || relInfo.Sheet.CalculatedConsistentWithLotus)
			{
				// Converts to 1 or 0 only when the caller accepts booleans or the sheet calculates
				// like Lotus; otherwise null means no numeric value.
				return BooleanValue ? FormulaCalcNodeDouble.VALUENODE_ONE : FormulaCalcNodeDouble.VALUENODE_ZERO;
			}
			return null;
		}

		public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo)
		{
			return BooleanValue ? FormulaCalcNodeString.VALUENODE_TRUE : FormulaCalcNodeString.VALUENODE_FALSE;
		}

		public override int CompareTo(object another)
		{
			IFormulaCalcNode n = (IFormulaCalcNode)another;
			if (n.IsBooleanNode)
			{
				if (BooleanValue)
				{
					return ((FormulaNodeBoolean)n).BooleanValue ? 0 : 1;
				}
				else
				{
					return ((FormulaNodeBoolean)n).BooleanValue ? -1 : 0;
				}
			}
			// Between booleans, false orders below true; against other node kinds only the other
			// node's NodeType decides.
			return 3 - (int)n.NodeType;
		}

		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo,
				FormulaBinaryBuffer buffer)
		{
			FormulaAttrSpace.ToSize(_value, buffer);
			// Two bytes: the token byte and the value byte that ToBinary writes.
			buffer.DataSize += 2;
			return this;
		}

		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo,
				FormulaBinaryBuffer buffer)
		{
			FormulaAttrSpace.ToBinary(_value, buffer, 0);
			buffer.Buffer[buffer.DataSize++] = 0x1d;
			buffer.Buffer[buffer.DataSize++] = (byte)((_value >> 24) & 0x01);
			return this;
		}

		public override int AttrSpaceValue
		{
			get
			{
				return _value & ~0x1000000;
			}
		}

		public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
		{
			if (attrSpaceValue == 0)
			{
				return this;
			}
			return new FormulaTreeNodeBooleanWithSpaces(
					FormulaAttrSpace.Combine(_value, attrSpaceValue));
		}

		public override IFormulaTreeNode RemoveAttrSpace()
		{
			// Dropping the spaces returns the shared plain instance for the same value.
			return BooleanValue ? TrueInstance : FalseInstance;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			FormulaAttrSpace.ToString(_value, sb);
			sb.Append(BooleanValue ? "TRUE" : "FALSE");
			return sb.ToString();
		}
	}
}
