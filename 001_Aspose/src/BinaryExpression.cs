/*
 * Builds and processes binary operator nodes of a formula token tree, each holding Left and Right
 * operand tokens and a Modifiers value. Each nested sealed subclass fixes its operator byte code
 * (PeekByte), precedence, printed symbol and the ReferenceOperator that ReduceTo builds, and the
 * static Create* methods each return a new instance. The passes recurse through operands in a
 * fixed order: ResolveSelf rewrites the tree and may return a different node, Resolve advances
 * buffer.PayloadSize, ReduceWith stores bytes into buffer.Buffer, and ReduceTo builds a value
 * tree. A null result from any pass marks failure and is passed straight back up.
 * SequenceExpression (the space operator) reshapes its operands into cell or area references or
 * ResolvedPairExpression nodes, and DeferredExpression subclasses insist on reference operands and
 * write a length-prefixed header. ResolveName turns a token's text into a RefFactory through
 * parser lookups.
 */
using System;
using System.Text;

internal abstract class BinaryExpression : VisitableNode2
{
	private sealed class EpsilonExpression : BinaryExpression
	{
		public EpsilonExpression()
		{
		}
	}

	/// <summary>
	/// Byte code 5, precedence 4, printed as "=", and reduced through
	/// ReferenceOperator.CreateMultiply.
	/// </summary>
	private sealed class ChoiceExpression : BinaryExpression
	{
		public ChoiceExpression()
		{
		}

		public override byte PeekByte()
		{
			return 5;
		}

		public override int Precedence()
		{
			return 4;
		}

		public override string Symbol()
		{
			return "=";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return ReferenceOperator.CreateMultiply();
		}
	}

	/// <summary>
	/// Byte code 13, precedence 7, printed as "&gt;=", and reduced through
	/// CriteriaExpression.MakeBlank.
	/// </summary>
	private sealed class StarExpression : BinaryExpression
	{
		public StarExpression()
		{
		}

		public override byte PeekByte()
		{
			return 13;
		}

		public override int Precedence()
		{
			return 7;
		}

		public override string Symbol()
		{
			return ">=";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return CriteriaExpression.MakeBlank();
		}
	}

	private sealed class LiteralExpression : BinaryExpression
	{
		public LiteralExpression()
		{
		}
	}

	/// <summary>
	/// Product of the space operator once its operands are settled; it shares byte code 17,
	/// precedence 1 and the " " symbol with SequenceExpression, but inherits the reference-only
	/// checks of DeferredExpression and refuses any later change to its operands.
	/// </summary>
	[InternalMarker]
	private sealed class ResolvedPairExpression : DeferredExpression
	{
		internal ResolvedPairExpression(Token2 left, Token2 right)
		{
			Left = left;
			Right = right;
		}

		public override byte PeekByte()
		{
			return 17;
		}

		public override int Precedence()
		{
			return 1;
		}

		public override string Symbol()
		{
			return " ";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return ReferenceOperator.CreateRange();
		}

		/// <summary>
		/// All three setter paths pass the same message to parser.adsn and return false, so the
		/// operands fixed by the constructor stay in place.
		/// </summary>
		public override bool TrySetLeft(Token2 operand, FormulaParser3 parser)
		{
			parser.adsn("Operands of a resolved intersection must not be replaced.");
			return false;
		}

		public override bool TrySetRight(Token2 operand, FormulaParser3 parser)
		{
			parser.adsn("Operands of a resolved intersection must not be replaced.");
			return false;
		}

		public override bool ReportError(Token2 operand, FormulaParser3 parser)
		{
			parser.adsn("Operands of a resolved intersection must not be replaced.");
			return false;
		}

		public override Token2 Resolve(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
		{
			// Code 30 is the operand kind that SequenceExpression casts to NumericExpression; a
			// pair holding one is reported and fails here rather than being sized or written.
			if (Left.PeekByte() == 30 || Right.PeekByte() == 30)
			{
				ReportNilOperand(formula, parser);
				return null;
			}
			return base.Resolve(formula, parser, buffer);
		}

		public override Token2 ReduceWith(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
		{
			if (Left.PeekByte() == 30 || Right.PeekByte() == 30)
			{
				ReportNilOperand(formula, parser);
				return null;
			}
			return base.ReduceWith(formula, parser, buffer);
		}

		/// <summary>
		/// Formats both operands as "left:right" after the fixed prefix and hands the text to
		/// parser.adsp; unlike the SequenceExpression version it assumes both operands are
		/// non-null.
		/// </summary>
		private void ReportNilOperand(char[] formula, FormulaParser3 parser)
		{
			StringBuilder message = new StringBuilder("Unexpected 'nil' operand: ");
			Left.AppendTo(formula, parser, message);
			message.Append(':');
			Right.AppendTo(formula, parser, message);
			parser.adsp(message);
		}
	}

	/// <summary>
	/// Byte code 9, precedence 7, printed as "&lt;=", and reduced through
	/// CriteriaExpression.MakeReference.
	/// </summary>
	private sealed class PlusExpression : BinaryExpression
	{
		public PlusExpression()
		{
		}

		public override byte PeekByte()
		{
			return 9;
		}

		public override int Precedence()
		{
			return 7;
		}

		public override string Symbol()
		{
			return "<=";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return CriteriaExpression.MakeReference();
		}
	}

	private sealed class AssertExpression : BinaryExpression
	{
		public AssertExpression()
		{
		}
	}

	/// <summary>
	/// Byte code 7, precedence 3, printed as "&amp;", and reduced through
	/// ReferenceOperator.CreatePower.
	/// </summary>
	private sealed class ConcatExpression : BinaryExpression
	{
		public ConcatExpression()
		{
		}

		public override byte PeekByte()
		{
			return 7;
		}

		public override int Precedence()
		{
			return 3;
		}

		public override string Symbol()
		{
			return "&";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return ReferenceOperator.CreatePower();
		}
	}

	/// <summary>
	/// Byte code 15, precedence 2, printed as ":", reduced through ReferenceOperator.CreateUnion;
	/// as a DeferredExpression it accepts only reference-kind operands.
	/// </summary>
	[InternalMarker]
	private sealed class GroupExpression : DeferredExpression
	{
		public GroupExpression()
		{
		}

		public override byte PeekByte()
		{
			return 15;
		}

		public override int Precedence()
		{
			return 2;
		}

		public override string Symbol()
		{
			return ":";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return ReferenceOperator.CreateUnion();
		}
	}

	private sealed class BracketExpression : BinaryExpression
	{
		public BracketExpression()
		{
		}
	}

	/// <summary>
	/// Space operator node: it reports the Reference kind and, instead of emitting itself, every
	/// pass first rewrites it through ResolveIntersection and then runs on the node that comes
	/// back.
	/// </summary>
	private sealed class SequenceExpression : BinaryExpression
	{
		public SequenceExpression()
		{
		}

		public override byte PeekByte()
		{
			return 17;
		}

		public override ValueKind6 Peek()
		{
			return ValueKind6.Reference;
		}

		public override int Precedence()
		{
			return 1;
		}

		public override string Symbol()
		{
			return " ";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return ReferenceOperator.CreateRange();
		}

		/// <summary>
		/// Empty operands are accepted outright; otherwise the operand's byte code decides, with
		/// code 28 and code 30 passing only conditionally, the listed codes refused, and every
		/// other code accepted.
		/// </summary>
		public override bool TrySetLeft(Token2 operand, FormulaParser3 parser)
		{
			if (operand.IsEmpty())
			{
				Left = operand;
				return true;
			}
			switch (operand.PeekByte())
			{
			case 28:
				// Code 28 is accepted only when it is the very ErrorValue.agsb instance, compared
				// by reference.
				if (operand == ErrorValue.agsb)
				{
					Left = operand;
					return true;
				}
				break;
			case 30:
			{
				// A code-30 operand is taken as a 1-based row number: with parser.MaxRowIndex =
				// 99, values 1 to 100 pass while 0 and 101 are refused.
				int rowNumber = ((NumericExpression)operand).ToInt();
				if (rowNumber > 0 && rowNumber <= parser.MaxRowIndex + 1)
				{
					Left = operand;
					return true;
				}
				break;
			}
			// These codes fall out of the switch to the error message below.
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 18:
			case 19:
			case 20:
			case 22:
			case 23:
			case 24:
			case 25:
			case 29:
			case 31:
			case 32:
			case 64:
			case 96:
			case 247:
				break;
			default:
				Left = operand;
				return true;
			}
			StringBuilder message = new StringBuilder("Invalid left-hand operand of (space) operator: ");
			operand.AppendTo(message);
			parser.adsp(message);
			return false;
		}

		/// <summary>
		/// Unlike TrySetLeft it checks for null first; Left must already be set, because the
		/// row-number case reads Left's code.
		/// </summary>
		public override bool TrySetRight(Token2 operand, FormulaParser3 parser)
		{
			if (operand == null)
			{
				parser.adsn("Right hand operand of (space) operator is null");
				return false;
			}
			if (operand.IsEmpty())
			{
				Right = operand;
				return true;
			}
			switch (operand.PeekByte())
			{
			case 28:
				if (operand == ErrorValue.agsb)
				{
					Right = operand;
					return true;
				}
				break;
			case 30:
			{
				int rowNumber = ((NumericExpression)operand).ToInt();
				// A row number on the right needs a matching left side: another row number (30), a
				// cell token (255), or a code-252 node whose Right is a row number.
				if (rowNumber > 0 && rowNumber <= parser.MaxRowIndex + 1 && (Left.PeekByte() == 30 || Left.PeekByte() == byte.MaxValue || (Left.PeekByte() == 252 && ((BinaryExpression)Left).Right.PeekByte() == 30)))
				{
					Right = operand;
					return true;
				}
				break;
			}
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 18:
			case 19:
			case 20:
			case 22:
			case 23:
			case 24:
			case 25:
			case 29:
			case 31:
			case 32:
			case 64:
			case 96:
			case 247:
				break;
			default:
				Right = operand;
				return true;
			}
			StringBuilder message = new StringBuilder("Invalid right-hand operand of (space) operator: ");
			operand.AppendTo(message);
			parser.adsp(message);
			return false;
		}

		/// <summary>
		/// Routes right-operand errors through the same validation as TrySetRight.
		/// </summary>
		public override bool ReportError(Token2 operand, FormulaParser3 parser)
		{
			return TrySetRight(operand, parser);
		}

		/// <summary>
		/// Resolve, ReduceWith and ReduceTo share one shape: rewrite with ResolveSelf, stop on
		/// null, then run the same pass on the returned node, which may be a reference, a
		/// ResolvedPairExpression or another node.
		/// </summary>
		public override Token2 Resolve(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
		{
			Token2 resolved = ResolveSelf(formula, parser);
			if (resolved == null)
			{
				return null;
			}
			return resolved.Resolve(formula, parser, buffer);
		}

		public override Token2 ReduceWith(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
		{
			Token2 resolved = ResolveSelf(formula, parser);
			if (resolved == null)
			{
				return null;
			}
			return resolved.ReduceWith(formula, parser, buffer);
		}

		public override FormulaValue2 ReduceTo(char[] formula, FormulaParser3 parser)
		{
			Token2 resolved = ResolveSelf(formula, parser);
			if (resolved == null)
			{
				return null;
			}
			return resolved.ReduceTo(formula, parser);
		}

		/// <summary>
		/// Calls ResolveIntersection with keepRight false, so Right is resolved as part of the
		/// rewrite.
		/// </summary>
		public override Token2 ResolveSelf(char[] formula, FormulaParser3 parser)
		{
			return ResolveIntersection(formula, parser, false);
		}

		/// <summary>
		/// Dispatches on Left's byte code and returns the rewritten node, or null after reporting
		/// through parser.adsp or parser.adsn; keepRight true leaves Right unresolved (and for code
		/// 252 returns this untouched), and is used when a nested left-hand space node is resolved
		/// from case 17.
		/// </summary>
		private Token2 ResolveIntersection(char[] formula, FormulaParser3 parser, bool keepRight)
		{
			switch (Left.PeekByte())
			{
			case byte.MaxValue:
			{
				// buko yields an encoded reference; the constant 13510798882111488 equals
				// 0x30000000000000, the two flag bits that the masks below test, and the branch is
				// taken only when buko returns something else.
				long leftRef = ((CellRefToken)Left).buko(formula, parser);
				if (leftRef != 13510798882111488L)
				{
					// Right codes with no case below keep this value.
					long rightRef = 13510798882111488L;
					switch (Right.PeekByte())
					{
					case byte.MaxValue:
						rightRef = ((CellRefToken)Right).buko(formula, parser);
						break;
					case 30:
						// With parser.byec set, a row number after a cell token is refused;
						// otherwise it is combined only when leftRef carries the 0x10000000000000
						// bit.
						if (parser.byec)
						{
							ReportUnexpectedNilOperand(formula, parser);
							return null;
						}
						if ((leftRef & 0x10000000000000L) != 0L)
						{
							// The row number is 1-based and EncodeRowRef takes it 0-based, so row
							// 5 becomes EncodeRowRef(4, true); an equal result gives a single cell
							// reference, anything else an area from leftRef to it, and Left's
							// index is carried over.
							rightRef = CellRefFactory.EncodeRowRef(((NumericExpression)Right).ToInt() - 1, true);
							Token2 rowRef = ((leftRef == rightRef) ? CellRefFactory.CreateCellRef(leftRef) : CellRefFactory.CreateAreaRef(leftRef, rightRef));
							if (Left.Index() != 0)
							{
								return rowRef.FromIndex(Left.Index());
							}
							return rowRef;
						}
						rightRef = 13510798882111488L;
						break;
					case 253:
						if (parser.byec)
						{
							rightRef = ((StructuredReference)Right).ParseConstant(formula, parser);
						}
						break;
					// Rotation when both cell names pass IsCachedName: "A space (B x C)" becomes
					// "(A space B) x C", and the code-252 node is resolved from its new shape.
					case 252:
					{
						BinaryExpression union = (BinaryExpression)Right;
						if (union.Left.PeekByte() == byte.MaxValue && parser.IsCachedName(((CellRefToken)Left).bukn(formula)) && parser.IsCachedName(((CellRefToken)union.Left).bukn(formula)))
						{
							Right = union.Left;
							union.Left = this;
							return union.ResolveSelf(formula, parser);
						}
						break;
					}
					}
					// Same encoding on both sides with either flag bit set collapses to one cell
					// reference.
					if (leftRef == rightRef && (leftRef & 0x30000000000000L) != 0L)
					{
						Token2 cellRef = CellRefFactory.CreateCellRef(leftRef);
						if (Left.Index() != 0)
						{
							return cellRef.FromIndex(Left.Index());
						}
						return cellRef;
					}
					// Equal flag bits under the 0x30000000000000 mask give an area from leftRef to
					// rightRef, keeping Left's index.
					if ((leftRef & 0x30000000000000L) == (rightRef & 0x30000000000000L))
					{
						Token2 areaRef = CellRefFactory.CreateAreaRef(leftRef, rightRef);
						if (Left.Index() != 0)
						{
							return areaRef.FromIndex(Left.Index());
						}
						return areaRef;
					}
					// A left reference with the 0x10000000000000 bit that found no compatible
					// right side is reported as a nil operand.
					if ((leftRef & 0x10000000000000L) != 0L)
					{
						ReportUnexpectedNilOperand(formula, parser);
						return null;
					}
					if (!keepRight)
					{
						Right = Right.ResolveSelf(formula, parser);
						if (Right == null)
						{
							return null;
						}
					}
					// With the 0x20000000000000 bit the left text is resolved as a name via
					// ResolveNameRef; Left's index goes on the name reference and this node's
					// Modifiers on the new pair.
					if ((leftRef & 0x20000000000000L) != 0L)
					{
						Token2 nameRef = CellRefFactory.ResolveNameRef(null, ((CellRefToken)Left).bukn(formula), parser);
						if (nameRef == null)
						{
							return null;
						}
						Token2 namePair = new ResolvedPairExpression(nameRef.FromIndex(Left.Index()), Right);
						if (Modifiers != 0)
						{
							return namePair.FromIndex(Modifiers);
						}
						return namePair;
					}
					// Otherwise the left encoding becomes a plain cell reference paired with the
					// resolved Right.
					Token2 cellPair = new ResolvedPairExpression(CellRefFactory.CreateCellRef(leftRef).FromIndex(Left.Index()), Right);
					if (Modifiers != 0)
					{
						return cellPair.FromIndex(Modifiers);
					}
					return cellPair;
				}
				// When buko returned the constant, only the code-252 rotation is tried here;
				// anything else falls through to the generic pair at the end.
				if (Right.PeekByte() == 252)
				{
					BinaryExpression rightUnion = (BinaryExpression)Right;
					if (rightUnion.Left.PeekByte() == byte.MaxValue && parser.IsCachedName(((CellRefToken)Left).bukn(formula)) && parser.IsCachedName(((CellRefToken)rightUnion.Left).bukn(formula)))
					{
						Right = rightUnion.Left;
						rightUnion.Left = this;
						return rightUnion.ResolveSelf(formula, parser);
					}
				}
				break;
			}
			case 253:
			{
				if (parser.byec)
				{
					// Structured references are turned into encodings only with parser.byec set,
					// mirroring the cell-token case: compatible flag bits give an area, otherwise
					// a cell reference paired with Right.
					long startRef = ((StructuredReference)Left).ParseConstant(formula, parser);
					if (startRef != 13510798882111488L)
					{
						long endRef = 13510798882111488L;
						switch (Right.PeekByte())
						{
						case byte.MaxValue:
							endRef = ((CellRefToken)Right).buko(formula, parser);
							break;
						case 253:
							endRef = ((StructuredReference)Right).ParseConstant(formula, parser);
							break;
						}
						if ((startRef & 0x30000000000000L) == (endRef & 0x30000000000000L))
						{
							return CellRefFactory.CreateAreaRef(startRef, endRef).FromIndex(Left.Index());
						}
						if (!keepRight)
						{
							Right = Right.ResolveSelf(formula, parser);
							if (Right == null)
							{
								return null;
							}
						}
						return new ResolvedPairExpression(CellRefFactory.CreateCellRef(startRef).FromIndex(Left.Index()), Right);
					}
				}
				// For Xlsx export, a structured reference with a suffix followed by a code-252
				// node whose Left is a cell token gets the same rotation as cell tokens, without
				// the IsCachedName checks.
				if (parser.ExportMode == CellFlags2.Xlsx && Right.PeekByte() == 252 && ((StructuredReference)Left).GetSuffix() != null)
				{
					BinaryExpression union = (BinaryExpression)Right;
					if (union.Left.PeekByte() == byte.MaxValue)
					{
						Right = union.Left;
						union.Left = this;
						return union.ResolveSelf(formula, parser);
					}
				}
				break;
			}
			// Two row numbers become an area of whole rows: Left 3 and Right 7 give
			// EncodeRowRef(2, true) to EncodeRowRef(6, true).
			case 30:
				if (parser.byec)
				{
					StringBuilder message = new StringBuilder("Unexpected nil operand of : operator: ");
					Left.AppendTo(formula, parser, message);
					parser.adsp(message);
					return null;
				}
				if (Right.PeekByte() == 30)
				{
					Token2 rowsRef = CellRefFactory.CreateAreaRef(CellRefFactory.EncodeRowRef(((NumericExpression)Left).ToInt() - 1, true), CellRefFactory.EncodeRowRef(((NumericExpression)Right).ToInt() - 1, true));
					if (Left.Index() != 0)
					{
						rowsRef = rowsRef.FromIndex(Left.Index());
					}
					return rowsRef;
				}
				// A row number may also join a cell token carrying the 0x10000000000000 bit; every
				// other right side is reported.
				if (Right.PeekByte() == byte.MaxValue)
				{
					long endRef = ((CellRefToken)Right).buko(formula, parser);
					if (endRef != 13510798882111488L && (endRef & 0x10000000000000L) != 0L)
					{
						Token2 rowsToCellRef = CellRefFactory.CreateAreaRef(CellRefFactory.EncodeRowRef(((NumericExpression)Left).ToInt() - 1, true), endRef);
						if (Left.Index() != 0)
						{
							return rowsToCellRef.FromIndex(Left.Index());
						}
						return rowsToCellRef;
					}
				}
				ReportUnexpectedNilOperand(formula, parser);
				return null;
			case 252:
			{
				// Left is a code-252 node, cast here to BranchExpression.
				BranchExpression branch = (BranchExpression)Left;
				if (Right.PeekByte() == 252)
				{
					bool resolveBoth = true;
					// For Xlsb with parser.byen set, when both code-252 sides start with cell
					// tokens of equal length and equal text, the repeated head is dropped by
					// taking only the right node's Right.
					if (parser.byen && parser.adrn == ActionKind.Xlsb && branch.Left.PeekByte() == byte.MaxValue)
					{
						BranchExpression rightBranch = (BranchExpression)Right;
						if (rightBranch.Left.PeekByte() == byte.MaxValue)
						{
							CellRefToken leftCell = (CellRefToken)branch.Left;
							CellRefToken rightCell = (CellRefToken)rightBranch.Left;
							if (leftCell.buko() == rightCell.buko() && leftCell.bukn(formula).Equals(rightCell.bukn(formula)))
							{
								resolveBoth = false;
								Right = rightBranch.Right;
							}
						}
					}
					if (resolveBoth)
					{
						// Otherwise both code-252 sides are resolved in place and this node is
						// returned as it is, without a pair wrapper.
						if (keepRight)
						{
							return this;
						}
						Left = branch.ResolveSelf(formula, parser);
						if (Left == null)
						{
							return null;
						}
						Right = Right.ResolveSelf(formula, parser);
						if (Right == null)
						{
							return null;
						}
						return this;
					}
				}
				// Tries "(X op Y) space Z" as "X op (Y space Z)" by recursing with Y as this
				// node's Left; if the recursion yields code 250 or 251, the rebuilt branch is kept
				// and resolved.
				Left = branch.Right;
				branch.Right = ResolveIntersection(formula, parser, false);
				if (branch.Right == null)
				{
					return null;
				}
				if (branch.Right.PeekByte() == 251 || branch.Right.PeekByte() == 250)
				{
					return branch.ResolveSelf(formula, parser);
				}
				// Otherwise the branch gets back this node's current Left, and the branch as a
				// whole is paired with the resolved Right.
				branch.Right = Left;
				if (!keepRight)
				{
					Right = Right.ResolveSelf(formula, parser);
					if (Right == null)
					{
						return null;
					}
				}
				Token2 resolvedBranch = branch.ResolveSelf(formula, parser);
				if (resolvedBranch == null)
				{
					return null;
				}
				Token2 branchPair = new ResolvedPairExpression(resolvedBranch, Right);
				if (Modifiers != 0)
				{
					return branchPair.FromIndex(Modifiers);
				}
				return branchPair;
			}
			case 17:
			{
				// Left is itself a code-17 node; the rotations below apply when its Right is a
				// code-252 node starting with a cell token and this node's Right is not code 252.
				BinaryExpression inner = (BinaryExpression)Left;
				if (inner.Right.PeekByte() == 252)
				{
					BinaryExpression union = (BinaryExpression)inner.Right;
					if (union.Left.PeekByte() == byte.MaxValue && Right.PeekByte() != 252)
					{
						if (inner.Left.PeekByte() == byte.MaxValue)
						{
							// With both names cached, "(a space (b U c)) space d" becomes "(a
							// space b) U (c space d)", where U stands for the code-252 node.
							if (parser.IsCachedName(((CellRefToken)inner.Left).bukn(formula)) && parser.IsCachedName(((CellRefToken)union.Left).bukn(formula)))
							{
								inner.Right = union.Left;
								union.Left = inner;
								Left = union.Right;
								union.Right = this;
								return union.ResolveSelf(formula, parser);
							}
						}
						else if (inner.Left.IsTerminal())
						{
							// When inner.Left is itself a binary node with precedence at least 1,
							// the same rotation is pushed under its right side: "((p op a) space
							// (b U c)) space d" becomes "p op ((a space b) U (c space d))".
							BinaryExpression outer = (BinaryExpression)inner.Left;
							if (outer.Precedence() >= Precedence())
							{
								if (outer.Right.PeekByte() == byte.MaxValue)
								{
									if (parser.IsCachedName(((CellRefToken)outer.Right).bukn(formula)) && parser.IsCachedName(((CellRefToken)union.Left).bukn(formula)))
									{
										inner.Right = union.Left;
										inner.Left = outer.Right;
										union.Left = inner;
										Left = union.Right;
										union.Right = this;
										outer.Right = union;
										return outer.ResolveSelf(formula, parser);
									}
								}
								else if (parser.ExportMode == CellFlags2.Xlsx && outer.Right.PeekByte() == 253)
								{
									// For Xlsx, a structured reference whose suffix is a cell
									// token takes the space node into its suffix, so suffix s
									// becomes "s space b".
									StructuredReference structured = (StructuredReference)outer.Right;
									Token2 suffix = structured.GetSuffix();
									if (suffix != null && suffix.PeekByte() == byte.MaxValue)
									{
										inner.Right = union.Left;
										inner.Left = suffix;
										structured.SetSuffix(inner);
										union.Left = structured;
										Left = union.Right;
										union.Right = this;
										outer.Right = union;
										return outer.ResolveSelf(formula, parser);
									}
								}
							}
						}
						else if (parser.ExportMode == CellFlags2.Xlsx && inner.Left.PeekByte() == 253)
						{
							StructuredReference structured = (StructuredReference)inner.Left;
							Token2 suffix = structured.GetSuffix();
							if (suffix != null && suffix.PeekByte() == byte.MaxValue)
							{
								inner.Right = union.Left;
								inner.Left = suffix;
								structured.SetSuffix(inner);
								union.Left = structured;
								Left = union.Right;
								union.Right = this;
								return union.ResolveSelf(formula, parser);
							}
						}
						// Fallback rotation: "a space (b U c) space d" becomes "a space (b U (c
						// space d))", resolving the code-252 node before the outer node.
						Left = union.Right;
						union.Right = this;
						inner.Right = union.ResolveSelf(formula, parser);
						if (inner.Right == null)
						{
							return null;
						}
						return inner.ResolveSelf(formula, parser);
					}
				}
				// The nested left space node is resolved first without touching its Right.
				Left = ((SequenceExpression)Left).ResolveIntersection(formula, parser, true);
				if (Left == null)
				{
					return null;
				}
				// If it is still code 17, "(x space y) space z" is retried as "x space (y space
				// z)"; when that resolves to a binary node R, it is re-associated so R takes x as
				// its left and its old left as its right, and this node pairs R with R's old
				// right.
				if (Left.PeekByte() == 17)
				{
					inner = (BinaryExpression)Left;
					Left = inner.Right;
					inner.Right = ResolveIntersection(formula, parser, false);
					if (inner.Right == null)
					{
						return null;
					}
					if (!inner.Right.IsTerminal())
					{
						return inner;
					}
					Left = inner.Left;
					inner = (BinaryExpression)inner.Right;
					Right = inner.Right;
					inner.Right = inner.Left;
					inner.Left = Left;
					Left = inner;
				}
				break;
			}
			}
			// Generic ending: resolve Right unless keepRight is set, then wrap both sides in a
			// ResolvedPairExpression carrying this node's Modifiers.
			if (!keepRight)
			{
				Right = Right.ResolveSelf(formula, parser);
				if (Right == null)
				{
					return null;
				}
			}
			Token2 pair = new ResolvedPairExpression(Left, Right);
			if (Modifiers != 0)
			{
				return pair.FromIndex(Modifiers);
			}
			return pair;
		}

		/// <summary>
		/// Same "left:right" message as ResolvedPairExpression, but each side is skipped when it is
		/// null.
		/// </summary>
		private void ReportUnexpectedNilOperand(char[] formula, FormulaParser3 parser)
		{
			StringBuilder message = new StringBuilder("Unexpected 'nil' operand: ");
			if (Left != null)
			{
				Left.AppendTo(formula, parser, message);
			}
			message.Append(':');
			if (Right != null)
			{
				Right.AppendTo(formula, parser, message);
			}
			parser.adsp(message);
		}
	}

	/// <summary>
	/// Byte code 10, precedence 7, printed as "&lt;=" like PlusExpression, and reduced through
	/// CriteriaExpression.MakeDate.
	/// </summary>
	private sealed class OptionalExpression : BinaryExpression
	{
		public OptionalExpression()
		{
		}

		public override byte PeekByte()
		{
			return 10;
		}

		public override int Precedence()
		{
			return 7;
		}

		public override string Symbol()
		{
			return "<=";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return CriteriaExpression.MakeDate();
		}
	}

	private sealed class LookupExpression : BinaryExpression
	{
		public LookupExpression()
		{
		}
	}

	/// <summary>
	/// Byte code 14, precedence 7, printed as "&lt;", and reduced through
	/// CriteriaExpression.MakeError.
	/// </summary>
	private sealed class RepeatExpression : BinaryExpression
	{
		public RepeatExpression()
		{
		}

		public override byte PeekByte()
		{
			return 14;
		}

		public override int Precedence()
		{
			return 7;
		}

		public override string Symbol()
		{
			return "<";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return CriteriaExpression.MakeError();
		}
	}

	/// <summary>
	/// Base for operators whose operands must be references; its Resolve and ReduceWith either emit
	/// the operands inline or wrap them in a header whose size depends on operandKind.
	/// </summary>
	[InternalMarker]
	private abstract class DeferredExpression : BinaryExpression
	{
		/// <summary>
		/// Cached result of ClassifyOperand; 0 means not yet computed, since that method returns
		/// only 6, 7 or 9.
		/// </summary>
		private byte operandKind;

		protected DeferredExpression()
		{
		}

		/// <summary>
		/// Operands must report the Reference kind; anything else is reported with this node's
		/// symbol and refused.
		/// </summary>
		public override bool TrySetLeft(Token2 operand, FormulaParser3 parser)
		{
			if (operand.Peek() == ValueKind6.Reference)
			{
				Left = operand;
				return true;
			}
			ReportExpectedReference(parser);
			return false;
		}

		public override bool TrySetRight(Token2 operand, FormulaParser3 parser)
		{
			if (operand.Peek() == ValueKind6.Reference)
			{
				Right = operand;
				return true;
			}
			ReportExpectedReference(parser);
			return false;
		}

		public override ValueKind6 Peek()
		{
			return ValueKind6.Reference;
		}

		/// <summary>
		/// Resolves Left before Right and stops at the first null; empty operands pass, and a
		/// non-reference result fails.
		/// </summary>
		public override Token2 ResolveSelf(char[] formula, FormulaParser3 parser)
		{
			Left = Left.ResolveSelf(formula, parser);
			if (Left == null)
			{
				return null;
			}
			if (!Left.IsEmpty() && Left.Peek() != ValueKind6.Reference)
			{
				ReportExpectedReference(parser);
				return null;
			}
			Right = Right.ResolveSelf(formula, parser);
			if (Right == null)
			{
				return null;
			}
			if (!Right.IsEmpty() && Right.Peek() != ValueKind6.Reference)
			{
				ReportExpectedReference(parser);
				return null;
			}
			return this;
		}

		/// <summary>
		/// For GroupExpression the text handed to parser.adsp reads "Expected reference operand of
		/// :'".
		/// </summary>
		private void ReportExpectedReference(FormulaParser3 parser)
		{
			StringBuilder message = new StringBuilder("Expected reference operand of ");
			message.Append(Symbol());
			message.Append('\'');
			parser.adsp(message);
		}

		/// <summary>
		/// Counting pass that mirrors ReduceWith; if ResolveSelf replaced the node, the replacement
		/// does the counting instead.
		/// </summary>
		public override Token2 Resolve(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
		{
			Token2 resolved = ResolveSelf(formula, parser);
			if (resolved == null)
			{
				return null;
			}
			if (resolved != this)
			{
				return resolved.Resolve(formula, parser, buffer);
			}
			// Code-28 operands are not resolved but counted as 5 bytes (legacy) or 7, matching the
			// byte 42 plus 4 or 6 that ReduceWith writes, except when parser.adrn is Odf12.
			if (Left.PeekByte() == 28 && parser.adrn != ActionKind.Odf12)
			{
				if (Left.Index() != 0)
				{
					BitOps.awxg(Left.Index(), buffer);
				}
				if (Right.PeekByte() == 28)
				{
					if (Right.Index() != 0)
					{
						BitOps.awxg(Right.Index(), buffer);
					}
					// Two code-28 operands take 10 or 14 bytes, and the increment below adds the
					// trailing operator byte.
					buffer.PayloadSize += (parser.IsLegacyFormat ? 10 : 14);
				}
				else
				{
					buffer.PayloadSize += (parser.IsLegacyFormat ? 5 : 7);
					Right = Right.Resolve(formula, parser, buffer);
				}
				buffer.PayloadSize++;
			}
			else if (Right.PeekByte() == 28 && parser.adrn != ActionKind.Odf12)
			{
				// Here the 6 or 8 already includes the operator byte, so there is no separate
				// increment.
				if (Right.Index() != 0)
				{
					BitOps.awxg(Right.Index(), buffer);
				}
				Left = Left.Resolve(formula, parser, buffer);
				buffer.PayloadSize += (parser.IsLegacyFormat ? 6 : 8);
			}
			else if (parser.IsNumberParsed)
			{
				// Inside another deferred header only the operands and the operator byte are
				// counted.
				Left = Left.Resolve(formula, parser, buffer);
				if (Left == null)
				{
					return null;
				}
				Right = Right.Resolve(formula, parser, buffer);
				if (Right == null)
				{
					return null;
				}
				buffer.PayloadSize++;
			}
			else
			{
				// The classification is computed once per node; under Odf the kind 6 is replaced
				// by 9 at that first computation and stays cached.
				if (operandKind == 0)
				{
					operandKind = ClassifyOperand(this);
					if (operandKind == 6 && parser.adrn == ActionKind.Odf)
					{
						operandKind = 9;
					}
				}
				// Kind 9 takes 3 header bytes plus the operator byte; the other kinds take 7 plus
				// 1, and kind 6 also reserves 20 bytes at PreviousSize.
				if (operandKind == 9)
				{
					buffer.PayloadSize += 4;
				}
				else if (operandKind == 6)
				{
					buffer.PayloadSize += 8;
					buffer.PreviousSize += 20;
				}
				else
				{
					buffer.PayloadSize += 8;
				}
				// While the flag is set, nested deferred nodes take the inline branch and write no
				// header of their own; it is cleared after both operands succeed.
				parser.IsNumberParsed = true;
				Left = Left.Resolve(formula, parser, buffer);
				if (Left == null)
				{
					return null;
				}
				Right = Right.Resolve(formula, parser, buffer);
				if (Right == null)
				{
					return null;
				}
				parser.IsNumberParsed = false;
			}
			if (Modifiers != 0)
			{
				BitOps.awxg(Modifiers, buffer);
			}
			return this;
		}

		/// <summary>
		/// Writing pass; parseFlags is switched to Reference for the operands and restored before
		/// the operator byte is written.
		/// </summary>
		public override Token2 ReduceWith(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
		{
			Token2 resolved = ResolveSelf(formula, parser);
			if (resolved == null)
			{
				return null;
			}
			if (resolved != this)
			{
				return resolved.ReduceWith(formula, parser, buffer);
			}
			ValueKind6 previousKind = parser.parseFlags;
			parser.parseFlags = ValueKind6.Reference;
			if (Left.PeekByte() == 28 && parser.adrn != ActionKind.Odf12)
			{
				if (Left.Index() != 0)
				{
					BitOps.awxg(Left.Index(), buffer, 0);
				}
				// A code-28 operand is written as the byte 42 followed by 4 (legacy) or 6 bytes
				// that PayloadSize skips without writing.
				buffer.Buffer[buffer.PayloadSize++] = 42;
				buffer.PayloadSize += (parser.IsLegacyFormat ? 4 : 6);
				if (Right.PeekByte() == 28)
				{
					if (Right.Index() != 0)
					{
						BitOps.awxg(Right.Index(), buffer, 0);
					}
					buffer.Buffer[buffer.PayloadSize++] = 42;
					buffer.PayloadSize += (parser.IsLegacyFormat ? 4 : 6);
				}
				else
				{
					Right = Right.ReduceWith(formula, parser, buffer);
				}
			}
			else if (Right.PeekByte() == 28 && parser.adrn != ActionKind.Odf12)
			{
				Left = Left.ReduceWith(formula, parser, buffer);
				if (Right.Index() != 0)
				{
					BitOps.awxg(Right.Index(), buffer, 0);
				}
				buffer.Buffer[buffer.PayloadSize++] = 42;
				buffer.PayloadSize += (parser.IsLegacyFormat ? 4 : 6);
			}
			else if (parser.IsNumberParsed)
			{
				Left = Left.ReduceWith(formula, parser, buffer);
				if (Left == null)
				{
					return null;
				}
				Right = Right.ReduceWith(formula, parser, buffer);
				if (Right == null)
				{
					return null;
				}
			}
			else
			{
				if (operandKind == 0)
				{
					operandKind = ClassifyOperand(this);
					if (operandKind == 6 && parser.adrn == ActionKind.Odf)
					{
						operandKind = 9;
					}
				}
				// offset marks the header start; the header byte combines the operand kind with
				// the caller's parseFlags through a bitwise OR.
				int offset = buffer.PayloadSize;
				if (operandKind == 9)
				{
					buffer.Buffer[offset] = (byte)(9 | (int)previousKind);
					buffer.PayloadSize += 3;
					// For kind 9 the 16-bit length goes right after the header byte, at offset +
					// 1.
					offset++;
				}
				else
				{
					// For the 7-byte header the length goes at offset + 5; kind 7 also stores 23
					// at offset + 1, and kind 6 stores 1 at the slot reserved at PreviousSize.
					buffer.Buffer[offset] = (byte)(operandKind | (int)previousKind);
					switch (operandKind)
					{
					case 7:
						buffer.Buffer[offset + 1] = 23;
						break;
					case 6:
						buffer.Buffer[buffer.PreviousSize] = 1;
						buffer.PreviousSize += 20;
						break;
					}
					buffer.PayloadSize += 7;
					offset += 5;
				}
				parser.IsNumberParsed = true;
				Left = Left.ReduceWith(formula, parser, buffer);
				if (Left == null)
				{
					return null;
				}
				Right = Right.ReduceWith(formula, parser, buffer);
				if (Right == null)
				{
					return null;
				}
				parser.IsNumberParsed = false;
				parser.parseFlags = previousKind;
				if (Modifiers != 0)
				{
					BitOps.awxg(Modifiers, buffer, 0);
				}
				// The length counts everything after the 16-bit field, including modifiers and the
				// operator byte written next: with offset 101 and PayloadSize 113 it stores 11,
				// covering bytes 103 to 113.
				ValueConverter.WriteInt16(buffer.Buffer, offset, (short)(buffer.PayloadSize - offset - 1));
				buffer.Buffer[buffer.PayloadSize++] = PeekByte();
				return this;
			}
			parser.parseFlags = previousKind;
			if (Modifiers != 0)
			{
				BitOps.awxg(Modifiers, buffer, 0);
			}
			buffer.Buffer[buffer.PayloadSize++] = PeekByte();
			return this;
		}

		/// <summary>
		/// Classifies an operand tree as 9, 7 or 6: for example a code-28 left side gives 7, while
		/// a code-250 left side without a sheet reference (6) followed by a cell token gives 9.
		/// </summary>
		private byte ClassifyOperand(Token2 operand)
		{
			switch (operand.PeekByte())
			{
			case 33:
			case 34:
			case 35:
			case 57:
			case 58:
			case 59:
			case 65:
			case 66:
			case 67:
			case 89:
			case 90:
			case 91:
			case 97:
			case 98:
			case 99:
			case 121:
			case 122:
			case 123:
			case 248:
			case 249:
			case 252:
			case byte.MaxValue:
				return 9;
			case 21:
				// Code 21 wrappers are classified by their inner token.
				return ClassifyOperand(((PatternNodeBase)operand).GetInner());
			case 250:
			case 251:
				if (CellRefFactory.GetSheetRefOf(operand) != null)
				{
					return 9;
				}
				return 6;
			case 28:
				return 7;
			}
			// For binary nodes the left result wins unless it is 6, in which case the right side
			// decides; all other tokens give 6.
			if (operand.IsTerminal())
			{
				byte kind = ClassifyOperand(((BinaryExpression)operand).Left);
				if (kind != 6)
				{
					return kind;
				}
				return ClassifyOperand(((BinaryExpression)operand).Right);
			}
			return 6;
		}
	}

	private sealed class BranchExpression : BinaryExpression
	{
		public BranchExpression()
		{
		}
	}

	/// <summary>
	/// Byte code 16, precedence 8, printed as "!", reduced through ReferenceOperator.CreateBlank;
	/// unlike other deferred nodes its setters accept any operand and the reference checks happen
	/// in ResolveSelf.
	/// </summary>
	[InternalMarker]
	private sealed class RangeExpression : DeferredExpression
	{
		internal RangeExpression()
		{
		}

		/// <summary>
		/// Creates the node with preset modifiers instead of calling FromIndex afterwards.
		/// </summary>
		internal RangeExpression(int modifiers)
		{
			Modifiers = modifiers;
		}

		public override byte PeekByte()
		{
			return 16;
		}

		public override int Precedence()
		{
			return 8;
		}

		public override string Symbol()
		{
			return "!";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return ReferenceOperator.CreateBlank();
		}

		public override bool TrySetLeft(Token2 operand, FormulaParser3 parser)
		{
			Left = operand;
			return true;
		}

		public override bool TrySetRight(Token2 operand, FormulaParser3 parser)
		{
			Right = operand;
			return true;
		}

		public override Token2 ResolveSelf(char[] formula, FormulaParser3 parser)
		{
			Left = Left.ResolveSelf(formula, parser);
			if (Left == null)
			{
				parser.adsn("Expect reference operand of '!' operator.");
				return null;
			}
			// When Left is not a reference, the walk follows right children looking for one, so
			// "(x op s) ! r" becomes "x op (s ! r)" and the original Left root is returned.
			if (!Left.IsEmpty() && Left.Peek() != ValueKind6.Reference)
			{
				Token2 root = Left;
				Token2 current = Left;
				while (true)
				{
					if (current.IsTerminal())
					{
						BinaryExpression binary = (BinaryExpression)current;
						// Nodes of precedence 2 or lower (the ":" and space operators) stop the
						// walk with an error.
						if (binary.Precedence() <= 2)
						{
							break;
						}
						if (binary.Right.Peek() == ValueKind6.Reference)
						{
							Left = binary.Right;
							binary.Right = ResolveSelf(formula, parser);
							if (binary.Right == null)
							{
								return null;
							}
							return root;
						}
						current = binary.Right;
						continue;
					}
					// Code 18 and 19 wrappers are opened: a reference inside is replaced by the
					// resolved "!" node through ReplaceInner, otherwise the walk continues inside.
					if (current.PeekByte() != 18 && current.PeekByte() != 19)
					{
						break;
					}
					PatternNodeBase wrapper = (PatternNodeBase)current;
					Left = wrapper.GetInner();
					if (Left.Peek() == ValueKind6.Reference)
					{
						current = ResolveSelf(formula, parser);
						if (current != null)
						{
							wrapper.ReplaceInner(current);
							return root;
						}
						return null;
					}
					current = Left;
				}
				parser.adsn("Expect reference operand of '!' operator.");
				return null;
			}
			// A chain of "!" nodes on the right is folded leftwards: "a ! (b ! c)" becomes "(a !
			// b) ! c", each step checking that the new middle operand is a reference.
			if (Right.PeekByte() == 16)
			{
				BinaryExpression chained;
				do
				{
					chained = (BinaryExpression)Right;
					// If the inner left is a binary node with precedence above 2 other than "!",
					// it is rotated instead: "a ! ((p op q) ! r)" becomes "(a ! p) op (q ! r)".
					if (chained.Left.IsTerminal() && chained.Left.PeekByte() != 16)
					{
						BinaryExpression nested = (BinaryExpression)chained.Left;
						if (nested.Precedence() > 2)
						{
							Right = nested.Left;
							nested.Left = this;
							chained.Left = nested.Right;
							nested.Right = chained;
							return nested.ResolveSelf(formula, parser);
						}
					}
					Right = chained.Right;
					chained.Right = chained.Left.ResolveSelf(formula, parser);
					if (chained.Right == null)
					{
						return null;
					}
					if (!chained.Right.IsEmpty() && chained.Right.Peek() != ValueKind6.Reference)
					{
						parser.adsn("Expect reference operand of '!' operator.");
						return null;
					}
					chained.Left = Left;
					Left = chained;
				}
				while (Right.PeekByte() == 16);
			}
			// A right operand that binds looser than "!" is split, so "a ! (p op q)" becomes "(a !
			// p) op q", and the rebuilt node is resolved.
			if (Right.IsTerminal())
			{
				BinaryExpression rightBinary = (BinaryExpression)Right;
				if (rightBinary.Precedence() > 2)
				{
					Right = rightBinary.Left;
					rightBinary.Left = this;
					return rightBinary.ResolveSelf(formula, parser);
				}
			}
			Right = Right.ResolveSelf(formula, parser);
			if (Right == null)
			{
				return null;
			}
			if (!Right.IsEmpty() && Right.Peek() != ValueKind6.Reference)
			{
				parser.adsn("Expect reference operand of '!' operator.");
				return null;
			}
			return this;
		}

		/// <summary>
		/// Runs ResolveSelf first so that rotations are applied before the value tree is built by
		/// the base ReduceTo.
		/// </summary>
		public override FormulaValue2 ReduceTo(char[] formula, FormulaParser3 parser)
		{
			Token2 resolved = ResolveSelf(formula, parser);
			if (resolved == null)
			{
				return null;
			}
			if (resolved != this)
			{
				return resolved.ReduceTo(formula, parser);
			}
			return base.ReduceTo(formula, parser);
		}
	}

	private sealed class CaptureExpression : BinaryExpression
	{
		public CaptureExpression()
		{
		}
	}

	/// <summary>
	/// Byte code 4, precedence 5, printed as "&lt;", and reduced through
	/// ReferenceOperator.CreateSubtract.
	/// </summary>
	private sealed class AnchorExpression : BinaryExpression
	{
		public AnchorExpression()
		{
		}

		public override byte PeekByte()
		{
			return 4;
		}

		public override int Precedence()
		{
			return 5;
		}

		public override string Symbol()
		{
			return "<";
		}

		protected override ReferenceOperator CreateBuilder()
		{
			return ReferenceOperator.CreateSubtract();
		}
	}

	/// <summary>
	/// Bits added through FromIndex with BitOps.awxh, returned by Index and cleared by Reset; the
	/// passes emit them after the operands through BitOps.awxg when non-zero.
	/// </summary>
	internal int Modifiers;

	internal Token2 Left;

	internal Token2 Right;

	/// <summary>
	/// Each call returns a fresh ReferenceOperator for ReduceTo to fill with the two operand
	/// values.
	/// </summary>
	protected abstract ReferenceOperator CreateBuilder();

	public abstract int Precedence();

	public abstract string Symbol();

	protected BinaryExpression()
	{
	}

	public static BinaryExpression CreateEpsilon()
	{
		return new EpsilonExpression();
	}

	public static BinaryExpression CreateAssert()
	{
		return new AssertExpression();
	}

	public static BinaryExpression CreateBracket()
	{
		return new BracketExpression();
	}

	public static BinaryExpression CreateLiteral()
	{
		return new LiteralExpression();
	}

	public static BinaryExpression CreateCapture()
	{
		return new CaptureExpression();
	}

	public static BinaryExpression CreateStar()
	{
		return new StarExpression();
	}

	public static BinaryExpression CreateGroup()
	{
		return new GroupExpression();
	}

	public static BinaryExpression CreateOptional()
	{
		return new OptionalExpression();
	}

	public static BinaryExpression CreateRange()
	{
		return new RangeExpression();
	}

	public static BinaryExpression CreatePlus()
	{
		return new PlusExpression();
	}

	public static BinaryExpression CreateAnchor()
	{
		return new AnchorExpression();
	}

	public static BinaryExpression CreateChoice()
	{
		return new ChoiceExpression();
	}

	public static BinaryExpression CreateRepeat()
	{
		return new RepeatExpression();
	}

	public static BinaryExpression CreateConcat()
	{
		return new ConcatExpression();
	}

	public static BinaryExpression CreateSequence()
	{
		return new SequenceExpression();
	}

	public static BinaryExpression CreateBranch()
	{
		return new BranchExpression();
	}

	public static BinaryExpression CreateLookup()
	{
		return new LookupExpression();
	}

	/// <summary>
	/// Reduces Left then Right; a null from either stops the work before CreateBuilder is called.
	/// </summary>
	public override FormulaValue2 ReduceTo(char[] formula, FormulaParser3 parser)
	{
		FormulaValue2 leftValue = Left.ReduceTo(formula, parser);
		if (leftValue == null)
		{
			return null;
		}
		FormulaValue2 rightValue = Right.ReduceTo(formula, parser);
		if (rightValue == null)
		{
			return null;
		}
		ReferenceOperator result = CreateBuilder();
		result.SetLeft(leftValue);
		result.SetRight(rightValue);
		return result;
	}

	/// <summary>
	/// Every binary node answers true here, and the code above relies on that before casting a
	/// token to BinaryExpression.
	/// </summary>
	public override bool IsTerminal()
	{
		return true;
	}

	/// <summary>
	/// True only when both operands are set.
	/// </summary>
	public override bool CanContinue()
	{
		if (Left != null)
		{
			return Right != null;
		}
		return false;
	}

	public override ValueKind6 Peek()
	{
		return ValueKind6.Value;
	}

	/// <summary>
	/// A null operand is refused with, for ConcatExpression, "Right child of &amp; is null";
	/// anything else replaces Right without checks.
	/// </summary>
	public override bool ReportError(Token2 operand, FormulaParser3 parser)
	{
		if (operand == null)
		{
			parser.adsn("Right child of " + Symbol() + " is null");
			return false;
		}
		Right = operand;
		return true;
	}

	public override int Index()
	{
		return Modifiers;
	}

	/// <summary>
	/// Zero leaves Modifiers unchanged; the node itself is returned, so calls can be chained.
	/// </summary>
	public override Token2 FromIndex(int index)
	{
		if (index != 0)
		{
			Modifiers = BitOps.awxh(Modifiers, index);
		}
		return this;
	}

	public override Token2 Reset()
	{
		Modifiers = 0;
		return this;
	}

	/// <summary>
	/// Each operand is replaced by whatever Accept returns, left first.
	/// </summary>
	public override void VisitChildren(PassThroughFilter filter)
	{
		Left = Left.Accept(filter);
		Right = Right.Accept(filter);
	}

	public override Token2 ResolveSelf(char[] formula, FormulaParser3 parser)
	{
		Left = Left.ResolveSelf(formula, parser);
		if (Left == null)
		{
			return null;
		}
		Right = Right.ResolveSelf(formula, parser);
		if (Right == null)
		{
			return null;
		}
		return this;
	}

	public Token2 GetLeft()
	{
		return Left;
	}

	public Token2 GetRight()
	{
		return Right;
	}

	public void SetLeft(Token2 operand)
	{
		Left = operand;
	}

	public void SetRight(Token2 operand)
	{
		Right = operand;
	}

	public virtual bool TrySetLeft(Token2 operand, FormulaParser3 parser)
	{
		Left = operand;
		return true;
	}

	public virtual bool TrySetRight(Token2 operand, FormulaParser3 parser)
	{
		Right = operand;
		return true;
	}

	/// <summary>
	/// Counts the operands and any modifiers, then one byte for the operator that ReduceWith writes
	/// as PeekByte.
	/// </summary>
	public override Token2 Resolve(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
	{
		Left = Left.Resolve(formula, parser, buffer);
		if (Left == null)
		{
			return null;
		}
		Right = Right.Resolve(formula, parser, buffer);
		if (Right == null)
		{
			return null;
		}
		if (Modifiers != 0)
		{
			BitOps.awxg(Modifiers, buffer);
		}
		buffer.PayloadSize++;
		return this;
	}

	/// <summary>
	/// The operand kind in parser.parseFlags is chosen per context before the operands are written,
	/// and the operator byte is written last.
	/// </summary>
	public override Token2 ReduceWith(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
	{
		// In a volatile result both operands are written under the Array kind and the previous
		// kind is restored afterwards.
		if (parser.IsVolatileResult)
		{
			ValueKind6 previousKind = parser.parseFlags;
			parser.parseFlags = ValueKind6.Array;
			Left = Left.ReduceWith(formula, parser, buffer);
			if (Left == null)
			{
				return null;
			}
			Right = Right.ReduceWith(formula, parser, buffer);
			if (Right == null)
			{
				return null;
			}
			parser.parseFlags = previousKind;
		}
		else if (parser.parseFlags == ValueKind6.Reference)
		{
			// In a reference context each operand is resolved first so its code can be checked: a
			// code-250 or 251 operand is written with IsReferenceContext false, and the flag is
			// set back to true afterwards.
			if (parser.IsReferenceContext && !parser.IsArrayResult)
			{
				parser.parseFlags = ValueKind6.Value;
				Left = Left.ResolveSelf(formula, parser);
				if (Left == null)
				{
					return null;
				}
				if (Left.PeekByte() == 251 || Left.PeekByte() == 250)
				{
					parser.IsReferenceContext = false;
				}
				Left = Left.ReduceWith(formula, parser, buffer);
				if (Left == null)
				{
					return null;
				}
				Right = Right.ResolveSelf(formula, parser);
				if (Right == null)
				{
					return null;
				}
				parser.IsReferenceContext = Right.PeekByte() != 251 && Right.PeekByte() != 250;
				Right = Right.ReduceWith(formula, parser, buffer);
				if (Right == null)
				{
					return null;
				}
				parser.IsReferenceContext = true;
			}
			else
			{
				// Otherwise operands use Array for array results and Value elsewhere.
				parser.parseFlags = (parser.IsArrayResult ? ValueKind6.Array : ValueKind6.Value);
				Left = Left.ReduceWith(formula, parser, buffer);
				if (Left == null)
				{
					return null;
				}
				Right = Right.ReduceWith(formula, parser, buffer);
				if (Right == null)
				{
					return null;
				}
			}
			// The branch was entered with Reference, so that value is put back for the caller.
			parser.parseFlags = ValueKind6.Reference;
		}
		else
		{
			Left = Left.ReduceWith(formula, parser, buffer);
			if (Left == null)
			{
				return null;
			}
			Right = Right.ReduceWith(formula, parser, buffer);
			if (Right == null)
			{
				return null;
			}
		}
		if (Modifiers != 0)
		{
			BitOps.awxg(Modifiers, buffer, 0);
		}
		buffer.Buffer[buffer.PayloadSize++] = PeekByte();
		return this;
	}

	/// <summary>
	/// Writes infix text "left, modifiers, symbol, right", skipping null operands; a
	/// ConcatExpression over A1 and B1 with no modifiers prints "A1&amp;B1".
	/// </summary>
	public override void AppendTo(char[] formula, FormulaParser3 parser, StringBuilder builder)
	{
		if (Left != null)
		{
			Left.AppendTo(formula, parser, builder);
		}
		if (Modifiers != 0)
		{
			BitOps.awxg(Modifiers, builder);
		}
		builder.Append(Symbol());
		if (Right != null)
		{
			Right.AppendTo(formula, parser, builder);
		}
	}

	public override void AppendTo(StringBuilder builder)
	{
		if (Left != null)
		{
			Left.AppendTo(builder);
		}
		if (Modifiers != 0)
		{
			BitOps.awxg(Modifiers, builder);
		}
		builder.Append(Symbol());
		if (Right != null)
		{
			Right.AppendTo(builder);
		}
	}

	/// <summary>
	/// Builds a name text and the index of its split colon from the token, then asks
	/// parser.GetCachedValueByName; a separatorIndex of -1 means there is no split point.
	/// </summary>
	internal static RefFactory ResolveName(Token2 token, char[] formula, FormulaParser3 parser, bool splitAtColon)
	{
		int separatorIndex;
		string text;
		switch (token.PeekByte())
		{
		case 22:
			return parser.GetSameWorkbookReference(false);
		case byte.MaxValue:
		{
			CellRefToken cellToken = (CellRefToken)token;
			// With parser.byen set, a leading run of '$' is skipped: one '$' alone, or every
			// consecutive '$' when the second character is also '$'; a token that is all '$' gives
			// null.
			if (parser.byen && cellToken.bukp(formula, 0) == '$')
			{
				int length = cellToken.buko();
				int skipped = 1;
				if (length > 1 && cellToken.bukp(formula, 1) == '$')
				{
					skipped = 2;
					while (skipped < length && cellToken.bukp(formula, skipped) == '$')
					{
						skipped++;
					}
				}
				if (skipped == length)
				{
					return null;
				}
				cellToken = CellRefToken.bukm(cellToken.bukm(), cellToken.buko(formula, skipped));
			}
			// A non-null text from this buko overload is looked up as a DDE or OLE link instead of
			// a name.
			text = cellToken.buko(formula);
			if (text != null)
			{
				return parser.GetDdeOrOleLinkReference(text, false);
			}
			text = cellToken.bukn(formula);
			RefFactory reference = parser.GetCachedValueOrResolve(text);
			if (reference != null)
			{
				return reference;
			}
			// After a ']' that is neither first nor among the last two characters, the colon is
			// searched from two places past it: in "ab]cd:ef" the search starts at 4 and finds 5.
			if ((separatorIndex = text.LastIndexOf(']')) > 0 && separatorIndex < text.Length - 2)
			{
				separatorIndex = text.IndexOf(':', separatorIndex + 2);
			}
			else
			{
				// In a function call the text goes straight to RefFactory.bqfq without a colon
				// search.
				if (parser.IsFunctionCall)
				{
					return RefFactory.bqfq(text, parser.byeg.cjey(), text, text);
				}
				// Only with splitAtColon is the last colon used, and not when it is followed by
				// '/' or '\\'.
				if (splitAtColon)
				{
					if ((separatorIndex = text.LastIndexOf(':')) > 0 && separatorIndex < text.Length - 1)
					{
						char next = text[separatorIndex + 1];
						if (next == '/' || next == '\\')
						{
							separatorIndex = -1;
						}
					}
				}
				else
				{
					separatorIndex = -1;
				}
			}
			// With parser.byen set, one '$' right after the colon is dropped and the lookup
			// retried, so "a:$b" is looked up as "a:b".
			if (parser.byen && separatorIndex > 0 && text[separatorIndex + 1] == '$')
			{
				text = text.Substring(0, separatorIndex + 1) + text.Substring(separatorIndex + 2);
				reference = parser.GetCachedValueOrResolve(text);
				if (reference != null)
				{
					return reference;
				}
			}
			break;
		}
		// A space node is rendered as "left:right" with the colon as separator, after the same '$'
		// trimming on each side.
		case 17:
		{
			StringBuilder builder = new StringBuilder();
			((BinaryExpression)token).Left.AppendTo(formula, parser, builder);
			if (parser.byen && builder[0] == '$')
			{
				int skipped = 1;
				if (builder.Length > 1 && builder[1] == '$')
				{
					skipped = 2;
					while (skipped < builder.Length && builder[skipped] == '$')
					{
						skipped++;
					}
				}
				// If the left side is only '$', the text starts empty and there is no separator.
				if (skipped == builder.Length)
				{
					builder.Length = 0;
					separatorIndex = -1;
				}
				else
				{
					builder.Remove(0, skipped);
					separatorIndex = builder.Length;
					builder.Append(':');
				}
			}
			else
			{
				separatorIndex = builder.Length;
				builder.Append(':');
			}
			((BinaryExpression)token).Right.AppendTo(formula, parser, builder);
			// On the right side one '$' is removed, or the whole run when it is doubled; a right
			// side made only of '$' cuts the text back to the left part.
			if (parser.byen && builder[separatorIndex + 1] == '$')
			{
				int end = separatorIndex + 2;
				if (builder.Length > end && builder[end] == '$')
				{
					end++;
					while (end < builder.Length && builder[end] == '$')
					{
						end++;
					}
				}
				if (end == builder.Length)
				{
					builder.Length = separatorIndex;
					separatorIndex = -1;
				}
				else
				{
					builder.Remove(separatorIndex + 1, end - separatorIndex - 1);
				}
			}
			text = builder.ToString();
			break;
		}
		// A structured reference is rendered as start, "[", key, "]" and suffix, with missing
		// parts left out.
		case 253:
		{
			StructuredReference structured = (StructuredReference)token;
			StringBuilder builder = new StringBuilder();
			Token2 part = structured.GetStart();
			if (part != null)
			{
				part.AppendTo(formula, parser, builder);
			}
			builder.Append('[');
			part = structured.GetKey();
			if (part != null)
			{
				part.AppendTo(formula, parser, builder);
			}
			builder.Append(']');
			part = structured.GetSuffix();
			if (part == null)
			{
				separatorIndex = -1;
				text = builder.ToString();
			}
			else if (part.PeekByte() == 17)
			{
				((BinaryExpression)part).Left.AppendTo(formula, parser, builder);
				// A code-17 suffix supplies the separator directly as the colon placed between its
				// two sides.
				separatorIndex = builder.Length;
				builder.Append(':');
				((BinaryExpression)part).Right.AppendTo(formula, parser, builder);
				text = builder.ToString();
			}
			else
			{
				// For any other suffix the last colon counts only when it lies past the bracketed
				// prefix and is not followed by '/' or '\\'.
				int prefixLength = builder.Length;
				part.AppendTo(formula, parser, builder);
				text = builder.ToString();
				if ((separatorIndex = text.LastIndexOf(':')) <= prefixLength)
				{
					separatorIndex = -1;
				}
				else if (separatorIndex < text.Length - 1)
				{
					char next = text[separatorIndex + 1];
					if (next == '/' || next == '\\')
					{
						separatorIndex = -1;
					}
				}
				text = builder.ToString();
			}
			break;
		}
		// A code-28 token is looked up as the text "#REF!" with no separator.
		case 28:
			text = "#REF!";
			separatorIndex = -1;
			break;
		// Any other token is looked up by its full rendered text.
		default:
		{
			StringBuilder builder = new StringBuilder();
			token.AppendTo(formula, parser, builder);
			text = builder.ToString();
			separatorIndex = -1;
			break;
		}
		}
		return parser.GetCachedValueByName(text, separatorIndex, false);
	}
}
