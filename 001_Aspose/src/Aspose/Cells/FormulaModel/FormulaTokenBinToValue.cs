/*
 * Turns a tokenized binary formula into a tree of IFormulaCalcNode objects, or, when calculating
 * just in time, into partly evaluated results. A FormulaTokenVisitor (2003 or 2007 flavour, chosen
 * by the workbook format) walks the byte range and calls back the Process methods here, one per
 * token. Operand tokens push a node onto _stack, and operator and function tokens pop their
 * operands and push the combined node. In JIT mode value-returning operators and functions are
 * calculated at once, and IF and CHOOSE with a scalar selector parse only the chosen branch. A
 * Process method returns true to stop the walk, and Convert accepts the result only when the walk
 * ends with exactly one node left.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.Formulas;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaTokenBinToValue : AbstractSkipTokenHandler
	{
		/// <summary>
		/// Source of the workbook format, base row and column and error reporting; it is cast to
		/// FormulaCalcRelInfo wherever a calculation is run.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private readonly FormulaBaseRelInfo _relInfo;
		/// <summary>
		/// JIT setting fixed at construction. Unlike _currJIT it never changes, so CalcuateFunction
		/// can tell a suspended JIT run from one that was never on.
		/// </summary>
		private readonly bool _globalJIT;
		private readonly byte[] _buffer;
		/// <summary>
		/// Live JIT switch. ProcessName and ProcessNameX turn it off for an AGGREGATE name, and
		/// CalcuateFunction turns it back on once that call is built.
		/// </summary>
		private bool _currJIT;

		/// <summary>
		/// Operand stack of the reverse Polish token stream; it holds IFormulaCalcNode items, cast
		/// on every Pop and Peek.
		/// </summary>
		private readonly Stack _stack = new Stack();

		/// <summary>
		/// Stack count right after the AGGREGATE name that suspended JIT was pushed, or -1 when JIT
		/// is not suspended.
		/// </summary>
		private int _stackSizeJIT = - 1;

		/// <summary>
		/// Absolute end offset of the last recorded mem-func subexpression; reference operators met
		/// before this offset are kept unevaluated in array mode.
		/// </summary>
		private int _memEndPos = - 1;

		/// <summary>
		/// Picks the visitor for the workbook format, limits it to buffer[startPos..endPos] and
		/// builds the tree, with JIT decided by the calculation options.
		/// </summary>
		internal static IFormulaCalcNode Convert(FormulaBaseRelInfo relInfo, byte[] buffer, int startPos, int endPos)
		{
			FormulaTokenVisitor visitor;
			if (relInfo.IsXlsFormat)
			{
				visitor = new FormulaTokenVisitor2003();
			}
			else
			{
				visitor = new FormulaTokenVisitor2007();
			}
			visitor.ResetFormula(buffer, startPos, endPos);
			FormulaTokenBinToValue v2v = new FormulaTokenBinToValue(relInfo, visitor);
			return v2v.Convert();
		}

		/// <summary>
		/// Same as the overload above, but JIT follows the jit argument (and applies only to
		/// calculation).
		/// </summary>
		internal static IFormulaCalcNode Convert(FormulaBaseRelInfo relInfo, byte[] buffer, int startPos, int endPos, bool jit)
		{
			FormulaTokenVisitor visitor;
			if (relInfo.IsXlsFormat)
			{
				visitor = new FormulaTokenVisitor2003();
			}
			else
			{
				visitor = new FormulaTokenVisitor2007();
			}
			visitor.ResetFormula(buffer, startPos, endPos);
			FormulaTokenBinToValue v2v = new FormulaTokenBinToValue(relInfo, visitor, jit);
			return v2v.Convert();
		}

		/// <summary>
		/// Builds from a visitor the caller has already positioned, so the same visitor can
		/// continue afterwards.
		/// </summary>
		internal static IFormulaCalcNode Convert(FormulaCalcRelInfo relInfo, FormulaTokenVisitor visitor)
		{
			FormulaTokenBinToValue v2v = new FormulaTokenBinToValue(relInfo, visitor);
			return v2v.Convert();
		}

		internal static IFormulaCalcNode Convert(FormulaCalcRelInfo relInfo, FormulaTokenVisitor visitor, bool jit)
		{
			FormulaTokenBinToValue v2v = new FormulaTokenBinToValue(relInfo, visitor, jit);
			return v2v.Convert();
		}

		/// <summary>
		/// JIT is on only when relInfo is a calculation context whose options do not ask to keep
		/// the tree structure; otherwise the full tree is built.
		/// </summary>
		private FormulaTokenBinToValue(FormulaBaseRelInfo relInfo, FormulaTokenVisitor visitor)
			: base(visitor)
		{
			_relInfo = relInfo;
			_buffer = visitor.FormulaData;
			if (relInfo.InfoType == FormulaRelInfoType.Calculate && ((FormulaCalcRelInfo)relInfo).Cache.CalcOptions.KeepTreeStructure == false)
			{
				_globalJIT = true;
				_currJIT = true;
			}
			else
			{
				_globalJIT = false;
				_currJIT = false;
			}
		}

		/// <summary>
		/// JIT is on only when both jit is set and relInfo is a calculation context; a
		/// non-calculation context never evaluates, whatever jit says.
		/// </summary>
		private FormulaTokenBinToValue(FormulaBaseRelInfo relInfo, FormulaTokenVisitor visitor, bool jit)
			: base(visitor)
		{
			_relInfo = relInfo;
			_buffer = visitor.FormulaData;
			if (jit && relInfo.InfoType == FormulaRelInfoType.Calculate)
			{
				_globalJIT = true;
				_currJIT = true;
			}
			else
			{
				_globalJIT = false;
				_currJIT = false;
			}
		}

		/// <summary>
		/// Visit returns true when a handler stopped the walk, and HasToken is true when bytes were
		/// left unread; both count as corrupt data. A well-formed formula reduces to one node. For
		/// example 1+2 pushes 1, pushes 2, then Add pops both and pushes one node (or the value 3
		/// under JIT).
		/// </summary>
		private IFormulaCalcNode Convert()
		{
			if (mVisitor.Visit(this) || mVisitor.HasToken)
			{
				_relInfo.OnFormulaError("Unknown data, formula data should have been corrupted.");
				return null;
			}
			else if (_stack.Count == 1)
			{
				return (IFormulaCalcNode)_stack.Pop();
			}
			else
			{
				_relInfo.OnFormulaError(_stack.Count < 1 ? "No token in stack" : "More than one token in stack");
				return null;
			}
		}

		/// <summary>
		/// A shared-formula header must not occur inside the formula body, so its presence ends the
		/// conversion with an error.
		/// </summary>
		public override bool ProcessHeaderExp()
		{
			_relInfo.OnFormulaError("Unexpected EXP token, formula data should have been corrupted.");
			// stop the process
			return true;
		}

		public override bool ProcessHeaderTbl()
		{
			_relInfo.OnFormulaError("Unexpected TBL token, formula data should have been corrupted.");
			// stop the process
			return true;
		}

		/// <summary>
		/// The visitor is advanced past the operator before the node is built, so
		/// CalcuateValueOperator sees through HasToken whether more tokens follow.
		/// </summary>
		public override bool ProcessOprAdd()
		{
			mVisitor.ProcessOprAdd();
			return CalcuateValueOperator(FormulaCalcNodeOperatorTwo.CreateInstanceAdd());
		}

		public override bool ProcessOprMinus()
		{
			mVisitor.ProcessOprMinus();
			return CalcuateValueOperator(FormulaCalcNodeOperatorTwo.CreateInstanceMinus());
		}

		public override bool ProcessOprMultiply()
		{
			mVisitor.ProcessOprMultiply();
			return CalcuateValueOperator(FormulaCalcNodeOperatorTwo.CreateInstanceMultiply());
		}

		public override bool ProcessOprDiv()
		{
			mVisitor.ProcessOprDiv();
			return CalcuateValueOperator(FormulaCalcNodeOperatorTwo.CreateInstanceDiv());
		}

		public override bool ProcessOprPower()
		{
			mVisitor.ProcessOprPower();
			return CalcuateValueOperator(FormulaCalcNodeOperatorTwo.CreateInstancePower());
		}

		public override bool ProcessOprConcat()
		{
			mVisitor.ProcessOprConcat();
			return CalcuateValueOperator(FormulaCalcNodeOperatorTwo.CreateInstanceConcat());
		}

		public override bool ProcessOprLT()
		{
			mVisitor.ProcessOprLT();
			return CalcuateValueOperator(FormulaCalcNodeOperatorCompare.CreateInstanceLT());
		}

		public override bool ProcessOprLE()
		{
			mVisitor.ProcessOprLE();
			return CalcuateValueOperator(FormulaCalcNodeOperatorCompare.CreateInstanceLE());
		}

		public override bool ProcessOprEQ()
		{
			mVisitor.ProcessOprEQ();
			return CalcuateValueOperator(FormulaCalcNodeOperatorCompare.CreateInstanceEQ());
		}

		public override bool ProcessOprGE()
		{
			mVisitor.ProcessOprGE();
			return CalcuateValueOperator(FormulaCalcNodeOperatorCompare.CreateInstanceGE());
		}

		public override bool ProcessOprGT()
		{
			mVisitor.ProcessOprGT();
			return CalcuateValueOperator(FormulaCalcNodeOperatorCompare.CreateInstanceGT());
		}

		public override bool ProcessOprNE()
		{
			mVisitor.ProcessOprNE();
			return CalcuateValueOperator(FormulaCalcNodeOperatorCompare.CreateInstanceNE());
		}

		/// <summary>
		/// Intersection, union and range operators go through CalculateRefOperator, which can keep
		/// them unevaluated inside a mem-func region.
		/// </summary>
		public override bool ProcessOprIntersect()
		{
			mVisitor.ProcessOprIntersect();
			return CalculateRefOperator(FormulaCalcNodeOperatorTwo.CreateInstanceIntersect());
		}

		public override bool ProcessOprList()
		{
			mVisitor.ProcessOprList();
			return CalculateRefOperator(FormulaCalcNodeOperatorTwo.CreateInstanceList());
		}

		public override bool ProcessOprRange()
		{
			mVisitor.ProcessOprRange();
			return CalculateRefOperator(FormulaCalcNodeOperatorTwo.CreateInstanceRange());
		}

		/// <summary>
		/// Parentheses become an explicit unary node, so the tree keeps the grouping.
		/// </summary>
		public override bool ProcessOprParen()
		{
			mVisitor.ProcessOprParen();
			return CalcuateValueOperatorUnary(FormulaCalcNodeOperatorUnary.CreateInstanceParen());
		}

		public override bool ProcessOprUminus()
		{
			mVisitor.ProcessOprUminus();
			return CalcuateValueOperatorUnary(FormulaCalcNodeOperatorUnary.CreateInstanceUminus());
		}

		public override bool ProcessOprUplus()
		{
			mVisitor.ProcessOprUplus();
			return CalcuateValueOperatorUnary(FormulaCalcNodeOperatorUnary.CreateInstanceUplus());
		}

		public override bool ProcessOprPercent()
		{
			mVisitor.ProcessOprPercent();
			return CalcuateValueOperatorUnary(FormulaCalcNodeOperatorUnary.CreateInstancePercent());
		}

		/// <summary>
		/// An omitted argument pushes the shared null node, so the function still counts it as a
		/// parameter.
		/// </summary>
		public override bool ProcessMiss()
		{
			mVisitor.ProcessMiss();
			_stack.Push(FormulaCalcNodeNull.Instance);
			return false;
		}

		/// <summary>
		/// Skips the one-byte token id, then reads the string operand; the visitor ends past the
		/// string.
		/// </summary>
		public override bool ProcessString()
		{
			mVisitor.Jump(1);
			_stack.Push(new FormulaCalcNodeString(mVisitor.ReadString(false)));
			return false;
		}

		/// <summary>
		/// The byte after the token id selects the kind. Table references occupy 14 bytes and take
		/// their extra data position from the visitor, the other kinds occupy 6 bytes. Unknown
		/// kinds still push a null node, which keeps the operand count right.
		/// </summary>
		public override bool ProcessElf()
		{

			switch (_buffer[mVisitor.TokenPosition + 1])
			{
				case 0x19: // ElfTable
					_stack.Push(new FormulaCalcNodeTable(_buffer, mVisitor.TokenPosition, mVisitor.AdditionalDataPosition));
					mVisitor.Jump(14);
					break;
				case 0x1D:
					// pivot elf radial data
					_stack.Push(new FormulaCalcNodeSxName(_buffer, mVisitor.TokenPosition));
					mVisitor.Jump(6);
					break;
				case 0x07: //elf van
					_stack.Push(new FormulaCalcNodeBinary(_buffer, mVisitor.TokenPosition, 6));
					mVisitor.Jump(6);
					break;
				default:
					_stack.Push(FormulaCalcNodeNull.Instance);
					mVisitor.Jump(6);
					break;
			}
			return false;
		}

		/// <summary>
		/// The byte after the token id selects the attribute kind; each case keeps the visitor in
		/// step by jumping over the attribute's own bytes.
		/// </summary>
		public override bool ProcessAttr()
		{
			switch (_buffer[mVisitor.TokenPosition + 1])
			{
				// Wraps the single operand on the stack into a one-argument SUM function node, so
				// it needs at least one node on the stack.
				case 0x10:
					// SUM function
					FormulaCalcNodeFunction node = new FormulaCalcNodeFunction(RefMode.Value, Function.GetFunction(4));
					node.SetParams(new IFormulaCalcNode[] { (IFormulaCalcNode)_stack.Pop() }, null);
					if (_currJIT)
					{
						_stack.Push(node.Calculate((FormulaCalcRelInfo)_relInfo));
					}
					else
					{
						_stack.Push(node);
					}
					mVisitor.Jump(4);
					break;
				case 0x02:
					// IF function: evaluate only the chosen branch when possible
					IFormulaCalcNode node1 = (IFormulaCalcNode)_stack.Peek();
					if (_currJIT && node1.RetMode == RefMode.Value && !node1.ArrayEquivalent((FormulaCalcRelInfo)_relInfo))
					{
						// ProcessTAttrIF returns true on success, while this method must return
						// true to stop, hence the negation.
						return !ProcessTAttrIF();
					}
					else
					{
						mVisitor.Jump(4);
					}
					break;
				case 0x04:
					// CHOOSE
					IFormulaCalcNode node2 = (IFormulaCalcNode)_stack.Peek();
					if (_currJIT && node2.RetMode == RefMode.Value && !node2.ArrayEquivalent((FormulaCalcRelInfo)_relInfo))
					{
						return !ProcessTAttrChoose();
					}
					else
					{
						// skip all spaces of the CHOOSE function
						mVisitor.SkipAttrChoose();
					}
					break;
				default:
					mVisitor.Jump(4);
					break;
			}
			return false;
		}

		/// <summary>
		/// The error code is read from the byte after the token id before the visitor moves on.
		/// </summary>
		public override bool ProcessErr()
		{
			_stack.Push(FormulaNodeError.GetInstance(_buffer[mVisitor.TokenPosition + 1]));
			mVisitor.ProcessErr();
			return false;
		}

		public override bool ProcessBool()
		{
			// Any non-zero byte after the token id gives the shared TRUE node, zero gives FALSE.
			_stack.Push(_buffer[mVisitor.TokenPosition + 1] != 0 ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
			mVisitor.ProcessBool();
			return false;
		}

		public override bool ProcessInt()
		{
			// Integer constants are two unsigned little-endian bytes after the token id, so the
			// value is 0 to 65535, stored as a double node.
			_stack.Push(new FormulaCalcNodeDouble(BitConverter.ToUInt16(_buffer, mVisitor.TokenPosition + 1)));
			mVisitor.ProcessInt();
			return false;
		}

		public override bool ProcessDouble()
		{
			_stack.Push(new FormulaCalcNodeDouble(BitConverter.ToDouble(_buffer, mVisitor.TokenPosition + 1)));
			mVisitor.ProcessDouble();
			return false;
		}

		/// <summary>
		/// The dimension comes packed as rows in the high 32 bits and columns in the low 32; for
		/// example a value of (2 &lt;&lt; 32) | 3 gives 2 rows and 3 columns and so the 2D branch.
		/// Items are read one by one from the array data in row order.
		/// </summary>
		public override bool ProcessArray()
		{
			FormulaTokenVisitor.SkipArrayToken();
			long di = FormulaTokenVisitor.ReadArrayDimension();
			int rowCount = (int)((di >> 32) & 0xFFFFFFFFL);
			int colCount = (int)((long)((ulong)di & 0xFFFFFFFFL));
			// Negative counts or a cell count larger than the whole buffer cannot be real, and the
			// check is done in long so the product cannot overflow int.
			if (rowCount < 0 || colCount < 0 || (long)rowCount * colCount > _buffer.Length)
			{
				_relInfo.OnFormulaError("Invalid array dimension, formula data should have been corrupted.");
				return true;
			}
			// One row, including the 1x1 case, becomes a horizontal 1D array (flag false).
			// rowCount is reused as the loop index, so after the loop only pvs.Length holds the
			// size.
			if (rowCount == 1)
			{
				IFormulaCalcNode[] pvs = new IFormulaCalcNode[colCount];
				for (rowCount = 0; rowCount < colCount; rowCount++)
				{
					pvs[rowCount] = FormulaTokenVisitor.ReadArrayItem();
				}
				_stack.Push(new FormulaCalcNodeArray1D(FormulaNodeValueUtil.BuildArray(pvs, 0, pvs.Length, FormulaCalcNodeNull.Instance), false, RefMode.Array, FormulaNodeType.Array, true));
			}
			else if (colCount == 1)
			{
				IFormulaCalcNode[] pvs = new IFormulaCalcNode[rowCount];
				for (colCount = 0; colCount < rowCount; colCount++)
				{
					pvs[colCount] = FormulaTokenVisitor.ReadArrayItem();
				}
				_stack.Push(new FormulaCalcNodeArray1D(FormulaNodeValueUtil.BuildArray(pvs, 0, pvs.Length, FormulaCalcNodeNull.Instance), true, RefMode.Array, FormulaNodeType.Array, true));
			}
			else
			{
				IFormulaArray1DWrapper[] vs = new IFormulaArray1DWrapper[rowCount];
				for (int i = 0; i < rowCount; i++)
				{
					IFormulaCalcNode[] pvs = new IFormulaCalcNode[colCount];
					for (int j = 0; j < colCount; j++)
					{
						pvs[j] = FormulaTokenVisitor.ReadArrayItem();
					}
					vs[i] = FormulaNodeValueUtil.BuildArray(pvs, 0, pvs.Length, FormulaCalcNodeNull.Instance);
				}
				_stack.Push(new FormulaCalcNodeArray2D(new FormulaArray2DOf1Ds(vs), RefMode.Array, FormulaNodeType.Array, true));
			}
			return false;
		}

		/// <summary>
		/// A fixed-arity function has its id right after the token id, and -1 tells
		/// CalcuateFunction to take the count from the function's minimum parameter count. The id
		/// is read before the visitor advances, since TokenPosition still points at the token.
		/// </summary>
		public override bool ProcessFunctionFix()
		{
			if (!CalcuateFunction(BitConverter.ToUInt16(_buffer, mVisitor.TokenPosition + 1), - 1))
			{
				return true;
			}
			mVisitor.ProcessFunctionFix();
			return false;
		}

		/// <summary>
		/// A variable-arity function stores the argument count first, so its id sits two bytes
		/// after the token id.
		/// </summary>
		public override bool ProcessFunctionVar()
		{
			if (!CalcuateFunction(BitConverter.ToUInt16(_buffer, mVisitor.TokenPosition + 2), mVisitor.GetArgsCountOfFuncVar()))
			{
				return true;
			}
			mVisitor.ProcessFunctionVar();
			return false;
		}

		/// <summary>
		/// Pushes the name node, then checks it. In JIT mode a name with an invalid formula that is
		/// AGGREGATE (with or without the _xlfn. prefix) suspends evaluation, so the arguments that
		/// follow stay unevaluated trees. The stack size is recorded so CalcuateFunction can resume
		/// JIT when that call consumes the name.
		/// </summary>
		public override bool ProcessName()
		{
			FormulaCalcNodeName nameNode = mVisitor.ReadName(_relInfo.GetWorkbook());
			_stack.Push(nameNode);
			if (_currJIT && nameNode.NameProps.InvalidFormula(_relInfo))
			{
				if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(nameNode.NameProps.Name, "_xlfn.AGGREGATE") || Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(nameNode.NameProps.Name, "AGGREGATE"))
				{
					_currJIT = false;
					_stackSizeJIT = _stack.Count;
				}
			}
			return false;
		}

		/// <summary>
		/// Same as ProcessName for an external name token.
		/// </summary>
		public override bool ProcessNameX()
		{
			FormulaCalcNodeName nameNode = mVisitor.ReadNameX(_relInfo.GetWorkbook());
			_stack.Push(nameNode);
			if (_currJIT && nameNode.NameProps.InvalidFormula(_relInfo))
			{
				if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(nameNode.NameProps.Name, "_xlfn.AGGREGATE") || Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(nameNode.NameProps.Name, "AGGREGATE"))
				{
					_currJIT = false;
					_stackSizeJIT = _stack.Count;
				}
			}
			return false;
		}

		/// <summary>
		/// Plain references keep their absolute address; the ref mode is taken from the visitor's
		/// current token class.
		/// </summary>
		public override bool ProcessRef()
		{
			RefMode refMode = mVisitor.CurrentRefMode;
			_stack.Push(new FormulaCalcNodeReference(refMode, mVisitor.ReadAddressA()));
			return false;
		}

		public override bool ProcessArea()
		{
			RefMode refMode = mVisitor.CurrentRefMode;
			_stack.Push(new FormulaCalcNodeReference(refMode, mVisitor.ReadRangeA().ToValid()));
			return false;
		}

		/// <summary>
		/// Relative references are resolved against the base row and column of the cell that owns
		/// the formula.
		/// </summary>
		public override bool ProcessRefN()
		{
			RefMode refMode = mVisitor.CurrentRefMode;
			_stack.Push(new FormulaCalcNodeReference(refMode, mVisitor.ReadAddressB(_relInfo.BaseRow, _relInfo.BaseColumn)));
			return false;
		}

		public override bool ProcessAreaN()
		{
			RefMode refMode = mVisitor.CurrentRefMode;
			_stack.Push(new FormulaCalcNodeReference(refMode, mVisitor.ReadRangeB(_relInfo.BaseRow, _relInfo.BaseColumn).ToValid()));
			return false;
		}

		/// <summary>
		/// 3D references need relInfo to resolve the sheet part of the address.
		/// </summary>
		public override bool ProcessRef3D()
		{
			RefMode refMode = mVisitor.CurrentRefMode;
			_stack.Push(new FormulaCalcNodeReference(refMode, mVisitor.ReadAddressWithRef(_relInfo)));
			return false;
		}

		public override bool ProcessArea3D()
		{
			RefMode refMode = mVisitor.CurrentRefMode;
			_stack.Push(new FormulaCalcNodeReference(refMode, mVisitor.ReadRangeWithRef(_relInfo).ToValid()));
			return false;
		}

		/// <summary>
		/// Only the token id 0x69 records an end offset: token start plus the signed 16-bit size
		/// after the id plus 4. For example a token at 10 with size 20 gives 34, so reference
		/// operators before offset 34 are built in array mode.
		/// </summary>
		public override bool ProcessMemFunc()
		{
			int t = mVisitor.TokenPosition;
			if (_buffer[t] == 0x69)
			{
				_memEndPos = t + BitConverter.ToInt16(_buffer, t + 1) + 4;
			}
			mVisitor.ProcessMemFunc();
			return false;
		}

		/// <summary>
		/// Each of the deleted-reference tokens stands as a #REF! operand and is then skipped by
		/// the visitor.
		/// </summary>
		public override bool ProcessRefErr()
		{
			_stack.Push(FormulaNodeError.RefInstance);
			mVisitor.ProcessRefErr();
			return false;
		}

		public override bool ProcessAreaErr()
		{
			_stack.Push(FormulaNodeError.RefInstance);
			mVisitor.ProcessAreaErr();
			return false;
		}

		public override bool ProcessRefErr3D()
		{
			_stack.Push(FormulaNodeError.RefInstance);
			mVisitor.ProcessRefErr3D();
			return false;
		}

		public override bool ProcessAreaErr3D()
		{
			_stack.Push(FormulaNodeError.RefInstance);
			mVisitor.ProcessAreaErr3D();
			return false;
		}

		internal FormulaTokenVisitor FormulaTokenVisitor
		{
			get
			{
				return mVisitor;
			}
		}

		/// <summary>
		/// Evaluates CHOOSE(index, ...) by parsing only the selected choice. The attribute holds
		/// maxChoice at +2 and, from +4, a table of two-byte offsets relative to that point.
		/// Returns true when the walk may go on and false after reporting an error.
		/// </summary>
		private bool ProcessTAttrChoose()
		{
			int attrToken = mVisitor.TokenPosition;
			int maxChoice = BitConverter.ToUInt16(_buffer, attrToken + 2);

			FormulaCalcRelInfo myCalcRelInfo = (FormulaCalcRelInfo)_relInfo;
			// The index is popped here and replaced by the chosen value or an error, so no CHOOSE
			// node is ever built in this path.
			IFormulaCalcNode indexNode = ((IFormulaCalcNode)_stack.Pop()).GetSingleValue(myCalcRelInfo);
			if (indexNode == null)
			{
				_stack.Push(FormulaNodeError.ValueInstance);
			}
			else if (indexNode.IsErrorNode)
			{
				_stack.Push((object)indexNode);
			}
			else
			{
				FormulaCalcNodeDouble indexValue = indexNode.ToDoubleValue(myCalcRelInfo, FormulaValueAcceptedType.SBN);
				if (indexValue != null)
				{
					// The index is truncated, so 2.9 picks choice 2; zero, negative and values
					// above maxChoice fall through to #VALUE!.
					int index = (int)indexValue.DoubleValue;
					if (index > 0 && index <= maxChoice)
					{
						// For index 2: attrToken moves to the table start and index becomes byte
						// offset 4. The choice starts at attrToken plus the entry at offset 2, and
						// ends 4 bytes before attrToken plus the entry at offset 4.
						attrToken += 4;
						index <<= 1;
						int oldEndPos = mVisitor.EndPosition;
						mVisitor.EndPosition = attrToken + BitConverter.ToUInt16(_buffer, attrToken + index - 2);
						// Skips the earlier choices without building nodes; if that skip stops
						// early, the position is forced to the start of the chosen choice.
						if (mVisitor.Visit(new AbstractSkipTokenHandler(mVisitor)) || mVisitor.HasToken)
						{
							mVisitor.TokenPosition = mVisitor.EndPosition;
						}
						mVisitor.EndPosition = attrToken + BitConverter.ToUInt16(_buffer, attrToken + index) - 4;
						int size = _stack.Count;
						bool rootMark = myCalcRelInfo.IsRoot;
						bool r15Mark = myCalcRelInfo.Require15Digits;
						// The choice is a sub-expression, so root and 15-digit flags are cleared
						// while it is built and restored on both exits.
						myCalcRelInfo.IsRoot = false;
						myCalcRelInfo.Require15Digits = false;
						if (mVisitor.Visit(this) || mVisitor.HasToken)
						{
							myCalcRelInfo.IsRoot = rootMark;
							myCalcRelInfo.Require15Digits = r15Mark;
							myCalcRelInfo.OnFormulaError("Absent parameter for CHOOSE function");
							return false;
						}
						myCalcRelInfo.IsRoot = rootMark;
						myCalcRelInfo.Require15Digits = r15Mark;
						// A lone reference produced by the choice is marked as a calculated
						// result.
						if (size + 1 == _stack.Count && ((IFormulaCalcNode)_stack.Peek()).IsReferenceNode)
						{
							((FormulaCalcNodeReference)_stack.Peek()).IsCalculatedResult = true;
						}
						// The 4 bytes excluded above start a skip token whose stored distance,
						// plus 5, jumps past the remaining choices; the outer end position is then
						// restored for the caller's walk.
						mVisitor.TokenPosition = mVisitor.EndPosition + BitConverter.ToUInt16(_buffer, mVisitor.EndPosition + 2) + 5;
						mVisitor.EndPosition = oldEndPos;
						return true;
					}
				}
				_stack.Push(FormulaNodeError.ValueInstance);
			}
			// Skip the formula for error processing.
			mVisitor.TokenPosition = attrToken + 8 + BitConverter.ToUInt16(_buffer, attrToken + 4 + (maxChoice << 1));
			return true;
		}

		/// <summary>
		/// Evaluates IF by building only the branch the condition selects. The offset at +2 of the
		/// IF attribute gives trueEnd, where the skip token after the true branch must start. The
		/// distance stored in that skip token, plus 5, is where the whole IF ends. Returns false
		/// only after reporting an error.
		/// </summary>
		private bool ProcessTAttrIF()
		{
			FormulaCalcRelInfo myCalcRelInfo = (FormulaCalcRelInfo)_relInfo;
			IFormulaCalcNode node = ((IFormulaCalcNode)_stack.Pop()).GetSingleValue(myCalcRelInfo);
			int attrToken = mVisitor.TokenPosition;
			int trueEnd = attrToken + BitConverter.ToUInt16(_buffer, attrToken + 2);
			// These two bytes must be the skip attribute the error message names; without them the
			// branch limits cannot be known.
			if (_buffer[trueEnd] != 0x19 || _buffer[trueEnd + 1] != 0x08)
			{
				myCalcRelInfo.OnFormulaError("Absent TAttrSkip for tAttrIf");
				return false;
			}
			bool flag = false;
			bool err = false;
			// An error condition is the IF result; a condition that cannot become a boolean gives
			// #VALUE!. Either way both branches are skipped.
			if (node.IsErrorNode)
			{
				err = true;
				_stack.Push(node);
			}
			else
			{
				FormulaNodeBoolean nodeBoolean = node.ToBooleanValue(myCalcRelInfo);
				if (nodeBoolean == null)
				{
					err = true;
					_stack.Push(FormulaNodeError.ValueInstance);
				}
				else
				{
					flag = nodeBoolean.BooleanValue;
				}
			}
			if (err)
			{
				// error, skip all
				mVisitor.TokenPosition = trueEnd + BitConverter.ToUInt16(_buffer, trueEnd + 2) + 5;
				return true;
			}
			if (flag)
			{
				// True branch: it runs from just after the 4-byte IF attribute up to trueEnd, with
				// root and 15-digit flags cleared and restored as in CHOOSE.
				int oldEndPos = mVisitor.EndPosition;
				mVisitor.TokenPosition = attrToken + 4;
				mVisitor.EndPosition = trueEnd;
				int size = _stack.Count;
				bool rootMark = myCalcRelInfo.IsRoot;
				bool r15Mark = myCalcRelInfo.Require15Digits;
				myCalcRelInfo.IsRoot = false;
				myCalcRelInfo.Require15Digits = false;
				if (mVisitor.Visit(this) || mVisitor.HasToken)
				{
					myCalcRelInfo.IsRoot = rootMark;
					myCalcRelInfo.Require15Digits = r15Mark;
					myCalcRelInfo.OnFormulaError("Absent parameter for TRUE of IF function");
					return false;
				}
				myCalcRelInfo.IsRoot = rootMark;
				myCalcRelInfo.Require15Digits = r15Mark;
				if (size + 1 == _stack.Count && ((IFormulaCalcNode)_stack.Peek()).IsReferenceNode)
				{
					((FormulaCalcNodeReference)_stack.Peek()).IsCalculatedResult = true;
				}
				// After the true branch, the false branch is skipped up to the end of the whole IF
				// without building nodes.
				mVisitor.EndPosition = trueEnd + BitConverter.ToUInt16(_buffer, trueEnd + 2) + 5;
				if (mVisitor.Visit(new AbstractSkipTokenHandler(mVisitor)) || mVisitor.HasToken)
				{
					mVisitor.TokenPosition = mVisitor.EndPosition;
				}
				mVisitor.EndPosition = oldEndPos;
			}
			else
			{
				// is there a valid parameter?
				int a0 = BitConverter.ToUInt16(_buffer, trueEnd + 2) + 1;
				if (a0 == 4)
				{
					// false parameter is absent
					_stack.Push(FormulaNodeBoolean.FalseInstance);
					mVisitor.TokenPosition = trueEnd + 8;
				}
				else
				{
					// With a false branch, trueEnd moves past the skip token and a0 becomes the
					// absolute end of the whole IF, the same point the error path uses. The true
					// branch is skipped first, and the false branch is then built up to 8 bytes
					// before that end, which leaves out the tokens that close the IF.
					trueEnd += 4;
					a0 += trueEnd;
					int oldEndPos = mVisitor.EndPosition;
					mVisitor.EndPosition = trueEnd;
					if (mVisitor.Visit(new AbstractSkipTokenHandler(mVisitor)) || mVisitor.HasToken)
					{
						mVisitor.TokenPosition = mVisitor.EndPosition;
					}
					mVisitor.EndPosition = a0 - 8;
					int begin = _stack.Count;
					bool flagx = myCalcRelInfo.IsRoot;
					bool flag0 = myCalcRelInfo.Require15Digits;
					myCalcRelInfo.IsRoot = false;
					myCalcRelInfo.Require15Digits = false;
					if (mVisitor.Visit(this) || mVisitor.HasToken)
					{
						myCalcRelInfo.IsRoot = flagx;
						myCalcRelInfo.Require15Digits = flag0;
						myCalcRelInfo.OnFormulaError("Absent parameter for FALSE of IF function");
						return false;
					}
					myCalcRelInfo.IsRoot = flagx;
					myCalcRelInfo.Require15Digits = flag0;
					if (begin + 1 == _stack.Count && ((IFormulaCalcNode)_stack.Peek()).IsReferenceNode)
					{
						((FormulaCalcNodeReference)_stack.Peek()).IsCalculatedResult = true;
					}
					mVisitor.TokenPosition = a0;
					mVisitor.EndPosition = oldEndPos;
				}
			}
			return true;
		}

		/// <summary>
		/// Builds, or under JIT evaluates, a function call from the top operands. Unlike the
		/// Process methods it returns true on success and false after reporting an error, so
		/// callers negate it. Arguments pop in reverse, so pvs[0] is the first argument written.
		/// </summary>
		private bool CalcuateFunction(int id, int numOfArguments)
		{
			FormulaCalcNodeFunction fNode = null;
			// For this id the callee is itself an operand: it sits under the numOfArguments - 1
			// real arguments, and is a name, a LAMBDA function node or an error.
			if (id == 0xFF)
			{
				if (numOfArguments > _stack.Count || _stack.Count < 1)
				{
					OnInvalidFunctionParam(id, numOfArguments - 1);
					return false;
				}
				IFormulaCalcNode[] variables = null;
				if (numOfArguments > 1)
				{
					variables = new IFormulaCalcNode[numOfArguments - 1];
					for (int i = variables.Length - 1; i > -1; i--)
					{
						variables[i] = (IFormulaCalcNode)_stack.Pop();
					}
				}
				IFormulaCalcNode x = (IFormulaCalcNode)_stack.Pop();
				switch (x.NodeType)
				{
					case FormulaNodeType.Name:
						FormulaCalcNodeName name = (FormulaCalcNodeName)x;
						// A defined name that is not already being calculated and whose value is a
						// LAMBDA is called directly with the popped arguments. LambdaFlag is set
						// on the name first.
						if (!name.NameProps.InCalc && !name.NameProps.InvalidFormula(_relInfo) && _relInfo.InfoType == FormulaRelInfoType.Calculate)
						{
							FormulaCalcRelInfo calcRelInfo = (FormulaCalcRelInfo)_relInfo;
							IFormulaCalcNode lambdaNode = name.Calculate(calcRelInfo);
							if (lambdaNode.NodeType == FormulaNodeType.Function)
							{
								FormulaCalcNodeFunction lambdaFunc = (FormulaCalcNodeFunction)lambdaNode;
								if (lambdaFunc.Function.Index == FunctionIndex.LAMBDA)
								{
									name.NameProps.LambdaFlag = 0x300000;
									// If the name's cached result is this very node, a deep clone
									// is used instead, so the cached node itself is not handed on.
									if (lambdaFunc == name.NameProps.CachedResult)
									{
										// clone
										lambdaFunc = (FormulaCalcNodeFunction)lambdaFunc.DeepClone(0);
									}
									_stack.Push(CalculateLambda(calcRelInfo, lambdaFunc, variables ?? new IFormulaCalcNode[0]));
									return true;
								}
							}
						}
						// Otherwise the name is resolved as a built-in function. Missing
						// functions, and functions with index 485 or above (above 476 for xls)
						// written without a prefix, become unknown functions.
						string funcName = Function.RemovePrefix(name.NameProps.Name);
						Function fNodef = Function.GetFunction(funcName);
						if (fNodef == null || (((int)fNodef.Index >= 485 || (_relInfo.IsXlsFormat && (int)fNodef.Index > 476)) && funcName.Length == name.NameProps.Name.Length))
						{
							fNodef = Function.CreateUnknownFunction(funcName);
						}
						else if (_globalJIT && !_currJIT && fNodef.Index == FunctionIndex.AGGREGATE && _stackSizeJIT >= _stack.Count)
						{
							_currJIT = true;
							_stackSizeJIT = -1;
						}
						fNode = new FormulaCalcNodeFunction(mVisitor.CurrentRefMode, fNodef);
						if (numOfArguments > 1)
						{
							fNode.SetParams(variables, _relInfo.InfoType == FormulaRelInfoType.Calculate ? (FormulaCalcRelInfo)_relInfo : null);
						}
						// LAMBDA(x, y, expression) is not evaluated here; GetLambdaParam is called
						// on each parameter except the body, and the node is pushed as it is.
						if (fNodef.Index == FunctionIndex.LAMBDA)
						{
							// LAMBDA(x,y,expression)
							if (numOfArguments > 2)
							{
								for (int i = variables.Length - 2; i > -1; i--)
								{
									FormulaCalcNodeFunction.GetLambdaParam(variables[i]);
								}
							}
							_stack.Push(fNode);
							return true;
						}
						// LET is rewritten through the lambda update algorithms instead of being
						// built as a call. variables holds name/value pairs followed by the final
						// formula.
						if (fNodef.Index == FunctionIndex.LET && _relInfo.InfoType == FormulaRelInfoType.Calculate)
						{
							// LET
							FormulaCalcRelInfo r = (FormulaCalcRelInfo)_relInfo;
							// Four arguments, (name, value, formula), give variables of length 3:
							// the name binds value variables[1] inside formula variables[2].
							if (numOfArguments == 4)
							{
								// name, calc, formula
								NameCommonInfo a = FormulaCalcNodeFunction.GetLambdaParam(variables[0]);
								if (a == null)
								{
									_stack.Push(FormulaNodeError.ValueInstance);
								}
								else
								{
									CombinedAlgorithmLambdaUpdateSingle v = new CombinedAlgorithmLambdaUpdateSingle(r, variables[2], a);
									_stack.Push(v.UpdateLambda(variables[1]));
								}
								return true;
							}
							else if (numOfArguments == 6)
							{
								NameCommonInfo a = FormulaCalcNodeFunction.GetLambdaParam(variables[0]);
								if (a == null)
								{
									_stack.Push(FormulaNodeError.ValueInstance);
									return true;
								}
								NameCommonInfo b = FormulaCalcNodeFunction.GetLambdaParam(variables[2]);
								if (b == null)
								{
									_stack.Push(FormulaNodeError.ValueInstance);
									return true;
								}
								CombinedAlgorithmLambdaUpdateSingle v = new CombinedAlgorithmLambdaUpdateSingle(r, variables[3], a);
								CombinedAlgorithmLambdaUpdateTwo v2 = new CombinedAlgorithmLambdaUpdateTwo(r, variables[4], a, b);
								_stack.Push(v2.UpdateLambda(variables[1], v.UpdateLambda(variables[1])));
								return true;
							}
							// General form: for 8 arguments variables holds 7 entries, 3 pairs and
							// the formula, so nodes has 3 slots. Each value is cached and then
							// evaluated with all earlier names bound, and the formula (the last
							// entry, variables[numOfArguments - 2]) is evaluated with every name
							// bound.
							IFormulaCalcNode[] nodes = new IFormulaCalcNode[numOfArguments / 2 - 1];
							IFormulaCalcNode[] retNodes = new IFormulaCalcNode[nodes.Length];
							// calculate each scalar variable:such as "a=1"
							for (int i = nodes.Length - 1; i > -1; i--)
							{
								nodes[i] = variables[i << 1];
								if (FormulaCalcNodeFunction.GetLambdaParam(nodes[i]) == null)
								{
									_stack.Push(FormulaNodeError.ValueInstance);
									return true;
								}
								retNodes[i] = variables[(i << 1) + 1];
								retNodes[i].Cache(true);
							}
							var v0 = new CombinedAlgorithmLambdaUpdateSingle(r, retNodes[1], ((FormulaCalcNodeName)nodes[0]).NameProps);
							retNodes[1] = v0.UpdateLambda(retNodes[0]);
							var v1 = new CombinedAlgorithmLambdaUpdateTwo(r, retNodes[2], ((FormulaCalcNodeName)nodes[0]).NameProps, ((FormulaCalcNodeName)nodes[1]).NameProps);
							retNodes[2] = v1.UpdateLambda(retNodes[0], retNodes[1]);
							if (nodes.Length > 3)
							{
								for (int i = 3; i < nodes.Length; i++)
								{
									var v = new CombinedAlgorithmLambdaUpdateMultiple(r, retNodes[i], nodes, retNodes, 0, i);
									retNodes[i] = v.UpdateLambda();
								}
							}
							CombinedAlgorithmLambdaUpdateMultiple v3 = new CombinedAlgorithmLambdaUpdateMultiple(r, variables[numOfArguments - 2], nodes, retNodes, 0, retNodes.Length);
							_stack.Push(v3.UpdateLambda());
							return true;
						}
						break;
					// An error callee is the result of the call.
					case FormulaNodeType.Error:
						_stack.Push((object)x);
						return true;
					case FormulaNodeType.Function:
						FormulaCalcNodeFunction fncNode = (FormulaCalcNodeFunction)x;
						// A LAMBDA node left on the stack (for example LAMBDA(x, x + 1)(2)) is
						// applied to the arguments when calculating; any other callee gives #REF!.
						if (fncNode.Function.Index == FunctionIndex.LAMBDA && _relInfo.InfoType == FormulaRelInfoType.Calculate)
						{
							_stack.Push(CalculateLambda((FormulaCalcRelInfo)_relInfo, fncNode, variables ?? new IFormulaCalcNode[0]));
							return true;
						}
						_stack.Push(FormulaNodeError.RefInstance);
						return true;
					default:
						_stack.Push(FormulaNodeError.RefInstance);
						return true;
				}
			}
			else
			{
				Function fn = null;

				// Fixed-arity functions: the count comes from the function's minimum parameter
				// count, and an unknown id is an error.
				if (numOfArguments == - 1)
				{
					fn = Function.GetFunction(id);
					if (fn == null)
					{
						System.Text.StringBuilder buffer = new System.Text.StringBuilder();
						buffer.Append("Unknown function with id[");
						buffer.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(id));
						buffer.Append(']');
						_relInfo.OnFormulaError(buffer);
						return false;
					}
					numOfArguments = fn.ParamProperties.MinParam;
				}
				else if ((id & 0x8000) == 0)
				{
					fn = Function.GetFunction(id);
					if (fn == null)
					{
						System.Text.StringBuilder buffer = new System.Text.StringBuilder();
						buffer.Append("Unknown function with id[");
						buffer.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(id));
						buffer.Append(']');
						_relInfo.OnFormulaError(buffer);
						return false;
					}
				}
				else
				{
					if (numOfArguments > _stack.Count)
					{
						OnInvalidFunctionParam(id, numOfArguments);
						return false;
					}
					if (numOfArguments > 0)
					{
						for (int i = numOfArguments - 1; i > -1; i--)
						{
							_stack.Pop();
						}
					}
					_stack.Push(FormulaNodeError.NameInstance);
					return true;
				}
				if (numOfArguments > _stack.Count)
				{
					OnInvalidFunctionParam(id, numOfArguments);
					return false;
				}
				// The function takes its ref mode from the current token class; parameters get the
				// calculation context only when one exists.
				fNode = new FormulaCalcNodeFunction(mVisitor.CurrentRefMode, fn);
				if (numOfArguments > 0)
				{
					IFormulaCalcNode[] pvs = new IFormulaCalcNode[numOfArguments];
					for (int i = numOfArguments - 1; i > -1; i--)
					{
						pvs[i] = (IFormulaCalcNode)_stack.Pop();
					}
					fNode.SetParams(pvs, _relInfo.InfoType == FormulaRelInfoType.Calculate ? (FormulaCalcRelInfo)_relInfo : null);
				}
			}
			// Under JIT only value-mode calls are evaluated; reference and array calls stay nodes
			// so callers can still use the range.
			if (_currJIT && fNode.RetMode == RefMode.Value)
			{
				_stack.Push(fNode.Calculate((FormulaCalcRelInfo)_relInfo));
			}
			else
			{
				_stack.Push(fNode);
			}
			return true;
		}

		/// <summary>
		/// Applies a LAMBDA node to actual arguments. The last parameter of func is the body, so
		/// the argument count must be one less than the parameter count, else #VALUE!. Each
		/// parameter must be a valid lambda parameter name.
		/// </summary>
		internal static IFormulaCalcNode CalculateLambda(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction func, IFormulaCalcNode[] pvs)
		{
			IFormulaCalcNode[] paras = func.Params;
			if (pvs.Length != paras.Length - 1)
			{
				return FormulaNodeError.ValueInstance;
			}
			// One and two arguments use dedicated binders; one argument is cached before it is
			// bound.
			if (pvs.Length == 1)
			{
				NameCommonInfo nameProps = FormulaCalcNodeFunction.GetLambdaParam(paras[0]);
				if (nameProps == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				pvs[0].Cache(false);
				CombinedAlgorithmLambdaUpdateSingle value = new CombinedAlgorithmLambdaUpdateSingle(relInfo, paras[1], nameProps);
				return value.UpdateLambda(pvs[0]);
			}
			else if (pvs.Length == 2)
			{
				NameCommonInfo nameProps = FormulaCalcNodeFunction.GetLambdaParam(paras[0]);
				if (nameProps == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				NameCommonInfo nameProps1 = FormulaCalcNodeFunction.GetLambdaParam(paras[1]);
				if (nameProps1 == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				CombinedAlgorithmLambdaUpdateTwo value = new CombinedAlgorithmLambdaUpdateTwo(relInfo, paras[2], nameProps, nameProps1);
				return value.UpdateLambda(pvs[0], pvs[1]);
			}
			else
			{
				// Three or more: every parameter is checked and every argument cached, from last
				// to first, then all of them are bound into the body paras[pvs.Length].
				for (int i = pvs.Length - 1; i > -1; i--)
				{
					if (FormulaCalcNodeFunction.GetLambdaParam(paras[i]) == null)
					{
						return FormulaNodeError.ValueInstance;
					}
					pvs[i].Cache(false);
				}
				CombinedAlgorithmLambdaUpdateMultiple value = new CombinedAlgorithmLambdaUpdateMultiple(relInfo, paras[pvs.Length], paras, pvs, 0, pvs.Length);
				return value.UpdateLambda();
			}
		}

		/// <summary>
		/// Reports a wrong argument count; the "but was" figure is the current stack size, not the
		/// count found for the function.
		/// </summary>
		private void OnInvalidFunctionParam(int id, int expectedCount)
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			buffer.Append("Parameter count for function[id=").Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(id)).Append("]: expected ").Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(expectedCount)).Append(" but was ").Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_stack.Count));
			_relInfo.OnFormulaError(buffer);
		}

		/// <summary>
		/// Binary operators pop the right operand first, because the token stream is postfix. A
		/// stack of fewer than two nodes is corrupt data and stops the walk.
		/// </summary>
		private bool CalcuateValueOperator(FormulaCalcNodeOperatorTwo node)
		{
			if (_stack.Count < 2)
			{
				System.Text.StringBuilder buffer = new System.Text.StringBuilder();
				buffer.Append("Need two operands for operator \"").Append(node.OperatorString).Append("\" but current operands count is ").Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_stack.Count));
				_relInfo.OnFormulaError(buffer);
				return true;
			}

			node.Right = (IFormulaCalcNode)_stack.Pop();
			node.Left = (IFormulaCalcNode)_stack.Pop();
			if (_currJIT && node.RetMode == RefMode.Value)
			{
				FormulaCalcRelInfo calcInfo = (FormulaCalcRelInfo)_relInfo;
				// When this operator is not the last step (other nodes remain or more tokens
				// follow), the root flag is cleared for its evaluation and set back afterwards.
				// Only the final operation of a formula is calculated as root.
				if (calcInfo.IsRoot && (_stack.Count > 0 || mVisitor.HasToken))
				{
					calcInfo.IsRoot = false;
					_stack.Push(node.Calculate(calcInfo));
					calcInfo.IsRoot = true;
				}
				else
				{
					_stack.Push(node.Calculate((FormulaCalcRelInfo)_relInfo));
				}
			}
			else
			{
				_stack.Push(node);
			}
			return false;
		}

		/// <summary>
		/// Same rule as the binary case with one operand; too few operands stops the walk.
		/// </summary>
		private bool CalcuateValueOperatorUnary(FormulaCalcNodeOperatorUnary node)
		{
			if (_stack.Count < 1)
			{
				System.Text.StringBuilder buffer = new System.Text.StringBuilder();
				buffer.Append("Operand is absent for operator \"").Append(node.OperatorString).Append('"');
				_relInfo.OnFormulaError(buffer);
				return true;
			}

			node.Child = (IFormulaCalcNode)_stack.Pop();
			if (_currJIT && node.RetMode == RefMode.Value)
			{
				FormulaCalcRelInfo calcInfo = (FormulaCalcRelInfo)_relInfo;
				if (calcInfo.IsRoot && (_stack.Count > 0 || mVisitor.HasToken))
				{
					calcInfo.IsRoot = false;
					_stack.Push(node.Calculate(calcInfo));
					calcInfo.IsRoot = true;
				}
				else
				{
					_stack.Push(node.Calculate(calcInfo));
				}
			}
			else
			{
				_stack.Push(node);
			}
			return false;
		}

		/// <summary>
		/// Reference operators need two operands. Inside a recorded mem-func region (its end offset
		/// beyond the current position) they are turned into array mode and never evaluated, even
		/// under JIT.
		/// </summary>
		private bool CalculateRefOperator(FormulaCalcNodeOperatorTwo node)
		{
			if (_stack.Count < 2)
			{
				System.Text.StringBuilder buffer = new System.Text.StringBuilder();
				buffer.Append("Need two operands for operator \"").Append(node.OperatorString).Append("\" but current operands count is ").Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_stack.Count));
				_relInfo.OnFormulaError(buffer);
				return true;
			}

			node.Right = (IFormulaCalcNode)_stack.Pop();
			node.Left = (IFormulaCalcNode)_stack.Pop();
			if (_memEndPos > mVisitor.TokenPosition)
			{
				node.ToArrayMode();
				_stack.Push(node);
			}
			else if (_currJIT && node.RetMode == RefMode.Value)
			{
				_stack.Push(node.Calculate((FormulaCalcRelInfo)_relInfo));
			}
			else
			{
				_stack.Push(node);
			}
			return false;
		}
	}
}
