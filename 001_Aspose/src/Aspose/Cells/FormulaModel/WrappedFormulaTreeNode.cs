/*
 * Wraps another formula tree node with a token id of its own, passing most queries and operations
 * to the wrapped node while reporting its own id and a return mode decoded from that id. Parse,
 * sizing and binary output set the shared relInfo.TokenId to this id around the inner call and
 * then reset it. After each such call the wrapper keeps whatever node the inner call returned, so
 * it stays in its place in the tree.
 */
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
	internal class WrappedFormulaTreeNode : AbstractFormulaTreeNode
	{
		public WrappedFormulaTreeNode(byte tokenId, IFormulaTreeNode node)
		{
			this.mTokenId = tokenId;
			this.mNode = node;
		}

		public override byte TokenId
		{
			get
			{
				return this.mTokenId;
			}
		}

		public override RefMode RetMode
		{
			get
			{
				// Mask 112 keeps bits 4 to 6 of the id: 32 or 48 give Reference, 96 or 112 give
				// Array, and anything else gives Value; for example, id 65 masks to 64 and yields
				// Value.
				int b = this.mTokenId & 112;
				if (b == 32 || b == 48)
				{
					return RefMode.Reference;
				}
				if (b == 96 || b == 112)
				{
					return RefMode.Array;
				}
				return RefMode.Value;
			}
		}

		public override bool IsOperatorTwo
		{
			get
			{
				return this.mNode.IsOperatorTwo;
			}
		}

		public override bool IsClosed
		{
			get
			{
				return this.mNode.IsClosed;
			}
		}

		public override bool IsBinary
		{
			get
			{
				// Reports binary whatever the wrapped node is.
				return true;
			}
		}

		public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
		{
			return this.mNode.AttachChild(child, relInfo);
		}

		public override int AttrSpaceValue
		{
			get
			{
				return this.mNode.AttrSpaceValue;
			}
		}

		public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
		{
			this.mNode = this.mNode.CombineAttrSpace(attrSpaceValue);
			return this;
		}

		public override IFormulaTreeNode RemoveAttrSpace()
		{
			this.mNode = this.mNode.RemoveAttrSpace();
			return this;
		}

		public override void ToString(StringBuilder res)
		{
			this.mNode.ToString(res);
		}

		public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
		{
			this.mNode.ToString(cs, relInfo, res);
		}

		public override IFormulaTreeNode Process(FormulaTreeNodeHandler visitor)
		{
			// With handler type 1 the wrapper drops out and the visitor's result for the inner
			// node replaces it; other types keep the wrapper and store that result inside it.
			if (visitor.HandlerType == 1)
			{
				return this.mNode.Process(visitor);
			}
			this.mNode = this.mNode.Process(visitor);
			return this;
		}

		public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
		{
			relInfo.TokenId = this.mTokenId;
			IFormulaTreeNode formulaTreeNode = this.mNode.Parse(cs, relInfo);
			// Resetting to byte.MaxValue stops this wrapper's id from reaching later nodes; a null
			// result is passed up and mNode keeps its old value.
			relInfo.TokenId = byte.MaxValue;
			if (formulaTreeNode == null)
			{
				return null;
			}
			this.mNode = formulaTreeNode;
			return this;
		}

		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			relInfo.TokenId = this.mTokenId;
			IFormulaTreeNode formulaTreeNode = this.mNode.ToSize(cs, relInfo, buffer);
			relInfo.TokenId = byte.MaxValue;
			if (formulaTreeNode == null)
			{
				return null;
			}
			this.mNode = formulaTreeNode;
			return this;
		}

		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			relInfo.TokenId = this.mTokenId;
			IFormulaTreeNode formulaTreeNode = this.mNode.ToBinary(cs, relInfo, buffer);
			relInfo.TokenId = byte.MaxValue;
			if (formulaTreeNode == null)
			{
				return null;
			}
			this.mNode = formulaTreeNode;
			return this;
		}

		public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
		{
			// The calc node comes from the inner node alone, without this wrapper's token id.
			return this.mNode.ToFormulaCalcNode(cs, relInfo);
		}

		private readonly byte mTokenId;

		internal IFormulaTreeNode mNode;
	}
}
