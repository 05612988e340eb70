/*
 * Rebuilds a parsed formula token stream into a tree of nodes and, in the derived handlers, turns
 * that tree back into formula bytes. Process resets the token visitor on the data slice, clears
 * the shared node stack and flags, and then lets the visitor call back one Process method per
 * token. Operand tokens push nodes that wrap the original token bytes, while operator and function
 * tokens pop their operands and push a combined node. Space attributes wait in two pending fields
 * and are folded into the next node pushed. After the visit, FinishProcess decides the result, and
 * a null result makes Process report a skip, which is what the base FinishProcess always gives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// This class rebuilds the formula binary and the data for each node.
	/// </summary>
	internal class FormulaDataRebuildBase : AbstractFormulaHandler, IFormulaTokenHandler
	{
		///	<summary>
		///	Initailize a new instance of this class.
		///	</summary>
		///	<param name="visitor">IFormulaTokenHandler visitor</param>
		internal FormulaDataRebuildBase(FormulaTokenVisitor visitor, FormulaParseRelInfo relInfo)
		{
			mVisitor = visitor;
			mRelInfo = relInfo;
			mStack = new Stack();
		}

		/// <summary>
		/// Hook run after the stack and flags are reset and before the visit, once for each formula
		/// Process handles; derived handlers clear their per-formula state here.
		/// </summary>
		protected virtual void PreProcess()
		{
		}

		/// <summary>
		/// Decides the result after the visit: null makes Process return false, so the formula is
		/// skipped. onlyBody is true when Process got an end position above -1.
		/// </summary>
		protected virtual byte[] FinishProcess(bool onlyBody)
		{
			return null;
		}

		///	<summary>
		///	Get the rebuilt binary.
		///	</summary>
		///	<param name="onlyBody">
		///	<c>true</c> to get the pure bodies, removing the header and tail of the binary.
		///	</param>
		protected byte[] RebuildBinary(bool onlyBody)
		{
			// Converts the single node left on the stack back to bytes through the relation info;
			// with onlyBody true the header and tail are left out.
			return mRelInfo.NodeToBin(GetRebuiltNode(), null, onlyBody);
		}

		/// <summary>
		/// A well-formed formula reduces to exactly one node on the stack. Zero or several nodes
		/// are reported through OnFormulaError and replaced by the value error node, so the caller
		/// still gets a node to serialize. Peek leaves the node on the stack.
		/// </summary>
		protected IFormulaTreeNode GetRebuiltNode()
		{
			IFormulaTreeNode rt;
			if (mStack.Count > 1)
			{
				mRelInfo.OnFormulaError("More than one solitary node, the formula should have been corrupted.");
				rt = FormulaNodeError.ValueInstance;
			}
			else if (mStack.Count < 1)
			{
				mRelInfo.OnFormulaError("No node found, the formula should have been corrupted.");
				rt = FormulaNodeError.ValueInstance;
			}
			else
			{
				rt = (IFormulaTreeNode)mStack.Peek();
			}
			return rt;
		}


		#region IFormulaOwner Members

		/// <summary>
		/// Records the sheet on the shared relation info and always accepts.
		/// </summary>
		public override bool Start(Worksheet sheet)
		{
			mRelInfo.Sheet = sheet;
			return true;
		}

		public override bool Start(FormulaOwnerType ot)
		{
			return mRelInfo.ResetSetOwnerType(ot);
		}

		public override bool Process(byte[] data, int startPos, int endPos)
		{
			//Reset the visitor.
			mVisitor.ResetFormula(data, startPos, endPos);

			//The formula exceeds the data, so an error binary is the result.
			if (mVisitor.EndPosition > data.Length)
			{
				// The visitor's end position runs past the data, so an error binary built from the
				// value 23 becomes the result and true is returned without visiting any token.
				mResult = FormulaParseRelInfo.CreateErrorBinary(23, mRelInfo.Is2003);
				return true;
			}
			
			// The token handlers cut nodes out of mBinary, so it must point at the data being
			// visited before Visit starts. The stack is cleared so that nodes of an earlier
			// formula do not carry into this one.
			mBinary = data;
			mStack.Clear();

			//Reset each process.
			mRelInfo.InMem = false;
			mRelInfo.Volatile = false;
			mRelInfo.InRefModeR = false;

			PreProcess();
			mVisitor.Visit(this);
			// endPos > -1 selects body-only output: Process(data, 10, 40) asks for bytes without
			// header and tail, while an end of -1 keeps them.
			mResult = FinishProcess(endPos > -1);
			return mResult != null;// null means skip
		}

		public override byte[] Result
		{
			get
			{
				return mResult;
			}
		}


		public override bool NeedBaseInfo
		{
			get
			{
				return true;	
			}
		}

            /// <summary>
            /// State shared by every token handler during one Process call: the relation info, the
            /// visitor with its read position, the bytes that nodes are cut from, and the stack of
            /// nodes built so far.
            /// </summary>
            protected FormulaParseRelInfo mRelInfo;
            protected FormulaTokenVisitor mVisitor;
            protected byte[] mBinary;
            protected Stack mStack;

		private byte[] mResult = null;

		public override FormulaBaseRelInfo ProcessRelInfo
		{
			get
			{
				return mRelInfo;
			}
		}

		#endregion


		#region IFormulaTokenHandler Members

		/// <summary>
		/// Pending space attribute filled by ProcessAttr, where types 0x00 and 0x06 fill the low
		/// byte and type 0x01 the second byte. The next node pushed takes it through
		/// CombineAttrSpace, and it goes back to 0 so that it attaches to one node only.
		/// </summary>
		internal int _commonAttrSpaceValue = 0;

		/// <summary>
		/// Pushes n, first folding in any pending common spaces and clearing them.
		/// </summary>
		internal virtual void PushWithSpaces(IFormulaTreeNode n)
		{
			if (_commonAttrSpaceValue != 0)
			{
				mStack.Push(n.CombineAttrSpace(_commonAttrSpaceValue));
				_commonAttrSpaceValue = 0;
			}
			else
			{
				mStack.Push(n);
			}
		}

		/// <summary>
		/// Same as PushWithSpaces, but the node carrying the spaces is then wrapped with tokenId,
		/// so the spaces sit inside the wrapper.
		/// </summary>
		internal virtual void PushWrappedWithSpaces(byte tokenId, IFormulaTreeNode n)
		{
			if (_commonAttrSpaceValue != 0)
			{
				mStack.Push(
					new WrappedFormulaTreeNode(tokenId, n.CombineAttrSpace(_commonAttrSpaceValue)));
				_commonAttrSpaceValue = 0;
			}
			else
			{
				mStack.Push(
					new WrappedFormulaTreeNode(tokenId, n));
			}
		}

		/// <summary>
		/// Header tokens are kept as raw bytes: the span from the token start to where the visitor
		/// stops becomes one binary node. Pending spaces are not applied here, and true is
		/// returned.
		/// </summary>
		public virtual bool ProcessHeaderExp()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessHeaderExp();
			mStack.Push(FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, mVisitor.TokenPosition - startPos));
			return true;
		}

		public virtual bool ProcessHeaderTbl()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessHeaderTbl();
			mStack.Push(FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, mVisitor.TokenPosition - startPos));
			return true;
		}

		/// <summary>
		/// The right operand was pushed last, so it is popped first. With fewer than two nodes
		/// nothing is popped, the visitor is not moved and true is returned. Otherwise the new node
		/// takes any pending spaces and the visitor steps over the one-byte operator token.
		/// </summary>
		internal virtual bool ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo opr)
		{
			if (mStack.Count < 2)
				return true;
			opr.SetParsedRight((IFormulaTreeNode)mStack.Pop());
			opr.SetParsedLeft((IFormulaTreeNode)mStack.Pop());
			if (_commonAttrSpaceValue != 0)
			{
				mStack.Push(opr.CombineAttrSpace(_commonAttrSpaceValue));
				_commonAttrSpaceValue = 0;
			}
			else
			{
				mStack.Push(opr);
			}
			mVisitor.Jump(1);
			return false;
		}
		/// <summary>
		/// Each binary operator token only picks its node type and leaves the stack work to
		/// ProcessOperatorTwoSpaces.
		/// </summary>
		public virtual bool ProcessOprAdd()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceAdd());
		}

		public virtual bool ProcessOprMinus()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceMinus());
		}

		public virtual bool ProcessOprMultiply()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceMultiply());
		}

		public virtual bool ProcessOprDiv()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceDiv());
		}

		public virtual bool ProcessOprPower()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstancePower());
		}

		public virtual bool ProcessOprConcat()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceConcat());
		}

		public virtual bool ProcessOprLT()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceLT());
		}

		public virtual bool ProcessOprLE()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceLE());
		}

		public virtual bool ProcessOprEQ()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceEQ());
		}

		public virtual bool ProcessOprGE()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceGE());
		}

		public virtual bool ProcessOprGT()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceGT());
		}

		public virtual bool ProcessOprNE()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceNE());
		}

		public virtual bool ProcessOprIntersect()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceIntersect());
		}

		public virtual bool ProcessOprList()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceList());
		}

		public virtual bool ProcessOprRange()
		{
			return ProcessOperatorTwoSpaces(FormulaTreeNodeOperatorTwo.CreateInstanceRange());
		}


		/// <summary>
		/// Unary operators take the top node as their child; an empty stack gives true with nothing
		/// changed and the visitor not moved.
		/// </summary>
		internal virtual bool ProcessOperatorUnarySpaces(FormulaTreeNodeOperatorUnary opr)
		{
			if (mStack.Count < 1)
				return true;
			opr.Child = (IFormulaTreeNode)mStack.Pop();
			if (_commonAttrSpaceValue != 0)
			{
				mStack.Push(opr.CombineAttrSpace(_commonAttrSpaceValue));
				_commonAttrSpaceValue = 0;
			}
			else
			{
				mStack.Push(opr);
			}
			mVisitor.Jump(1);
			return false;
		}

		public virtual bool ProcessOprUplus()
		{
			return ProcessOperatorUnarySpaces(FormulaTreeNodeOperatorUnary.CreateInstanceUplus());
		}

		public virtual bool ProcessOprUminus()
		{
			return ProcessOperatorUnarySpaces(FormulaTreeNodeOperatorUnary.CreateInstanceUminus());
		}

		public virtual bool ProcessOprPercent()
		{
			return ProcessOperatorUnarySpaces(FormulaTreeNodeOperatorUnary.CreateInstancePercent());
		}

		/// <summary>
		/// Pending spaces inside parentheses: ProcessAttr puts space types 0x02 to 0x05 into bytes
		/// 0 to 3, so type 0x04 with count 2 adds 0x20000. It is cleared only by ProcessOprParen
		/// and ProcessFunctionSpaces.
		/// </summary>
		internal int _parenAttrSpaceValue = 0;
		/// <summary>
		/// The paren node gets the paren spaces as internal spaces and the common spaces around it,
		/// and both are cleared after use.
		/// </summary>
		public virtual bool ProcessOprParen()
		{
			if (mStack.Count < 1)
				return true;
			FormulaTreeNodeOperatorParen opr = new FormulaTreeNodeOperatorParen();
			opr.Child = (IFormulaTreeNode)mStack.Pop();
			if (_parenAttrSpaceValue != 0)
			{
				opr.SetInternalAttrSpace(_parenAttrSpaceValue);
				_parenAttrSpaceValue = 0;
			}
			if (_commonAttrSpaceValue != 0)
			{
				mStack.Push(opr.CombineAttrSpace(_commonAttrSpaceValue));
				_commonAttrSpaceValue = 0;
			}
			else
			{
				mStack.Push(opr);
			}
			mVisitor.Jump(1);
			return false;
		}

		/// <summary>
		/// The missing-argument token has no payload, so the shared instance is pushed and one byte
		/// is skipped.
		/// </summary>
		public virtual bool ProcessMiss()
		{
			if (_commonAttrSpaceValue != 0)
			{
				mStack.Push(FormulaTreeNodeMiss.Instance.CombineAttrSpace(_commonAttrSpaceValue));
				_commonAttrSpaceValue = 0;
			}
			else
			{
				mStack.Push(FormulaTreeNodeMiss.Instance);
			}
			mVisitor.Jump(1);
			return false;
		}

		/// <summary>
		/// Cuts the bytes from startPos to the visitor's current position into a binary node, so
		/// the visitor must already have passed the token. A token at 10 read up to 13 gives a
		/// 3-byte node.
		/// </summary>
		internal virtual void PushBinaryWithSpaces(int startPos)
		{
			IFormulaTreeNode n = FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, mVisitor.TokenPosition - startPos);
			if (_commonAttrSpaceValue != 0)
			{
				n = n.CombineAttrSpace(_commonAttrSpaceValue);
				_commonAttrSpaceValue = 0;
			}
			mStack.Push(n);
		}

		/// <summary>
		/// Like the one-argument form, but the node also keeps the additional-data slice from
		/// additionPos up to the visitor's AdditionalDataPosition.
		/// </summary>
		internal virtual void PushBinaryWithSpaces(int startPos, int additionPos)
		{
			IFormulaTreeNode n = FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, mVisitor.TokenPosition - startPos, additionPos, mVisitor.AdditionalDataPosition - additionPos);
			if (_commonAttrSpaceValue != 0)
			{
				n = n.CombineAttrSpace(_commonAttrSpaceValue);
				_commonAttrSpaceValue = 0;
			}
			mStack.Push(n);
		}

		/// <summary>
		/// Literal and reference tokens follow one pattern: let the visitor pass the token, then
		/// keep its bytes as a binary node.
		/// </summary>
		public virtual bool ProcessString()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessString();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		/// <summary>
		/// When the byte after the token id is 25, the visitor skips a list form that may also
		/// consume additional data, and the extra slice is kept only if AdditionalDataPosition
		/// moved. Every other form keeps the token bytes only.
		/// </summary>
		public virtual bool ProcessElf()
		{
			int startPos = mVisitor.TokenPosition;
			if (mBinary[startPos + 1] == 25)
			{
				int addPos = mVisitor.AdditionalDataPosition;
				mVisitor.SkipElfList();
				if (mVisitor.AdditionalDataPosition > addPos)
				{
					PushBinaryWithSpaces(startPos, addPos);
				}
				else
				{
					PushBinaryWithSpaces(startPos);
				}
			}
			else
			{
				mVisitor.SkipElfCommon();
				PushBinaryWithSpaces(startPos);
			}
			return false;
		}

		/// <summary>
		/// From the token start, each branch but the 0x04 one moves the visitor 4 bytes: 1 + 3, or
		/// 1 + 1 + 1 + 1 for spaces. The 0x04 branch leaves the distance to SkipAttrChoose.
		/// </summary>
		public virtual bool ProcessAttr()
		{
			//Jump over the attr identifier
			mVisitor.Jump(1);
			byte specOpr = mVisitor.Current;
			// 0x10: the top node becomes the single argument of function 4 and is pushed without
			// wrapping and without pending spaces.
			if (specOpr == 0x10)
			{
				IFormulaTreeNode[] pms = new IFormulaTreeNode[1];
				pms[0] = (IFormulaTreeNode)mStack.Pop();
				mStack.Push(
					FormulaTreeNodeFunction.CreateParsedInstance(Function.GetFunction(4), pms, mRelInfo));
				mVisitor.Jump(3);
			}
			else if (specOpr == 0x40 || specOpr == 0x41)
			{
				if (specOpr == 0x41)
				{
					mRelInfo.Volatile = true;
				}
				//PtgAttr header stuff, useless, skips the 1 bytes.
				mVisitor.Jump(1);
				//Check the space type and jump.
				specOpr = mVisitor.Current;
				mVisitor.Jump(1);
				switch (specOpr)
				{
					case 0x00:
					case 0x06:
						_commonAttrSpaceValue |= mVisitor.Current;
						break;
					case 0x01:
						_commonAttrSpaceValue |= mVisitor.Current << 8;
						break;
					case 0x02:
						_parenAttrSpaceValue |= mVisitor.Current;
						break;
					case 0x03:
						_parenAttrSpaceValue |= mVisitor.Current << 8;
						break;
					case 0x04:
						_parenAttrSpaceValue |= mVisitor.Current << 16;
						break;
					case 0x05:
						_parenAttrSpaceValue |= mVisitor.Current << 24;
						break;
				}
				//Jump over the space count.
				mVisitor.Jump(1);
			}
			else if (specOpr == 0x04)
			{
				//'gotoNext' is equal to jump -1 unit(s).
				mVisitor.Jump(-1);
				// The visitor was stepped back to the attr identifier, so SkipAttrChoose starts
				// from the token start.
				mVisitor.SkipAttrChoose();
			}
			else
			{
				if (specOpr == 0x01)
				{
					//Not that important, so determine Volatile by the way outside.
					mRelInfo.Volatile = true;
				}
				// Any other attribute has a fixed 3-byte body after the identifier.
				mVisitor.Jump(3);
			}
			return false;
		}
		public virtual bool ProcessErr()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessErr();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessBool()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessBool();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessInt()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessInt();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessDouble()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessDouble();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessArray()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessArray();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		/// <summary>
		/// Applies pending paren spaces as internal spaces and pending common spaces around the
		/// function node, clearing both so a later node does not take them again.
		/// </summary>
		internal virtual IFormulaTreeNode ProcessFunctionSpaces(FormulaTreeNodeFunction n)
		{
			if (_parenAttrSpaceValue != 0)
			{
				n.SetInternalAttrSpace(_parenAttrSpaceValue);
				_parenAttrSpaceValue = 0;
			}
			if (_commonAttrSpaceValue == 0)
			{
				return n;
			}
			else
			{
				int attrSpace = _commonAttrSpaceValue;
				_commonAttrSpaceValue = 0;
				return n.CombineAttrSpace(attrSpace);
			}
		}

		internal virtual string HandlerTitle
		{
			get
			{
				return "Abstract";
			}
		}

		/// <summary>
		/// Hook called before a function token handler returns true because the id is unknown or
		/// too few nodes are on the stack; the base does nothing.
		/// </summary>
		internal virtual void OnInvalidFunction()
		{
		}

		/// <summary>
		/// mVisitor.Current is read before ProcessFunctionFix jumps, so it is the token id byte,
		/// which the wrapper keeps.
		/// </summary>
		internal virtual void ProcessFunctionFix(Function func, IFormulaTreeNode[] ps)
		{
			mStack.Push(new WrappedFormulaTreeNode(mVisitor.Current,
				ProcessFunctionSpaces(FormulaTreeNodeFunction.CreateParsedInstance(func, ps, mRelInfo))));
		}

		internal virtual void ProcessFunctionVar(Function func, IFormulaTreeNode[] ps)
		{
			mStack.Push(new WrappedFormulaTreeNode(mVisitor.Current,
				ProcessFunctionSpaces(FormulaTreeNodeFunction.CreateParsedInstance(func, ps, mRelInfo))));
		}

		/// <summary>
		/// Pops the arguments from last to first, so ps keeps source order. With A, B on the stack
		/// (B on top) and 2 arguments, ps[1] = B and ps[0] = A. Zero arguments gives an empty array
		/// and no pop.
		/// </summary>
		internal virtual void ProcessFunctionVar(Function func, int numOfArguments)
		{
			IFormulaTreeNode[] ps = new IFormulaTreeNode[numOfArguments];
			if (numOfArguments > 0)
			{
				numOfArguments--;
				for (; numOfArguments > -1; numOfArguments--)
				{
					ps[numOfArguments] = (IFormulaTreeNode)mStack.Pop();
				}
			}

			ProcessFunctionVar(func, ps);
		}

		/// <summary>
		/// Uses the same pop order as ProcessFunctionVar, but the node keeps the 4 token bytes at
		/// startPos in place of a looked-up function and is not wrapped.
		/// </summary>
		internal virtual void ProcessUnknownFunc(int numOfArguments, int startPos)
		{
			IFormulaTreeNode[] ps = new IFormulaTreeNode[numOfArguments];
			if (numOfArguments > 0)
			{
				numOfArguments--;
				for (; numOfArguments > -1; numOfArguments--)
				{
					ps[numOfArguments] = (IFormulaTreeNode)mStack.Pop();
				}
			}
			mStack.Push(ProcessFunctionSpaces(
					FormulaTreeNodeFunction.CreateBinaryInstance(mBinary, startPos, 4, ps)));
		}

		/// <summary>
		/// Handled like ProcessUnknownFunc: the 4 raw token bytes plus the popped arguments.
		/// </summary>
		internal virtual void ProcessMacroFunc(int numOfArguments, int startPos)
		{
			IFormulaTreeNode[] ps = new IFormulaTreeNode[numOfArguments];
			if (numOfArguments > 0)
			{
				numOfArguments--;
				for (; numOfArguments > -1; numOfArguments--)
				{
					ps[numOfArguments] = (IFormulaTreeNode)mStack.Pop();
				}
			}
			mStack.Push(ProcessFunctionSpaces(
					FormulaTreeNodeFunction.CreateBinaryInstance(mBinary, startPos, 4, ps)));
		}

		/// <summary>
		/// Reads the token id byte followed by a 2-byte function index at +1. The number of
		/// arguments taken from the stack is the function's MinParam.
		/// </summary>
		public virtual bool ProcessFunctionFix()
		{

			int funcIndex = BitConverter.ToUInt16(mBinary, mVisitor.TokenPosition + 1);
			Function func = Function.GetFunction(funcIndex);
			if (func == null)
			{
				if (PalDebugUtil.DebugEnabled())
				{
					StringBuilder sb = new StringBuilder();
					sb.Append('[');
					sb.Append(HandlerTitle);
					sb.Append("]Unknown function with id[");
					sb.Append(PalFormatter.IntToStr(funcIndex));
					sb.Append("]");
					mRelInfo.BuildCorruptedFormulaMessage(sb);
					PalDebugUtil.Debug(sb.ToString());
				}
				OnInvalidFunction();
				return true;
			}

			//Check the parameter counts
			int needParamCount = func.ParamProperties.MinParam;
			// When the stack holds fewer nodes than MinParam, the formula cannot be rebuilt, so
			// true is returned before anything is popped.
			if (mStack.Count < needParamCount)
			{
				if (PalDebugUtil.DebugEnabled())
				{
					StringBuilder sb = new StringBuilder();
					sb.Append('[');
					sb.Append(HandlerTitle);
					sb.Append("]Need more parameters for ");
					sb.Append(func.Name);
					sb.Append(" function: expected ");
					sb.Append(PalFormatter.IntToStr(needParamCount));
					sb.Append(" but was ");
					sb.Append(PalFormatter.IntToStr(mStack.Count));
					mRelInfo.BuildCorruptedFormulaMessage(sb);
					PalDebugUtil.Debug(sb.ToString());
				}
				OnInvalidFunction();
				return true;
			}

			IFormulaTreeNode[] ps = new IFormulaTreeNode[needParamCount];
			if (needParamCount > 0)
			{
				needParamCount--;
				for (; needParamCount > -1; needParamCount--)
				{
					ps[needParamCount] = (IFormulaTreeNode)mStack.Pop();
				}
			}

			ProcessFunctionFix(func, ps);
			// Steps over the id byte and the 2-byte index.
			mVisitor.Jump(3);
			return false;
		}

		/// <summary>
		/// Layout: the id is at +0, the argument count byte at +1 and the 2-byte function index at
		/// +2; the token is 4 bytes, hence Jump(4).
		/// </summary>
		public virtual bool ProcessFunctionVar()
		{
			int startPos = mVisitor.TokenPosition;
			int numOfArgument = mBinary[startPos + 1];
			int funcIndex = BitConverter.ToUInt16(mBinary, startPos + 2);
			Function func;


			//Check whether enough parameters are provided.
			if (mStack.Count < numOfArgument)
			{
				if (PalDebugUtil.DebugEnabled())
				{
					StringBuilder sb = new StringBuilder();
					sb.Append('[');
					sb.Append(HandlerTitle);
					sb.Append("]Need more parameters for function[id=");
					sb.Append(PalFormatter.IntToStr(funcIndex));
					sb.Append("]: expected ");
					sb.Append(PalFormatter.IntToStr(numOfArgument));
					sb.Append(" but was ");
					sb.Append(PalFormatter.IntToStr(mStack.Count));
					mRelInfo.BuildCorruptedFormulaMessage(sb);
					PalDebugUtil.Debug(sb.ToString());
				}
				OnInvalidFunction();
				//Unknown parameters, failed to process.
				return true;
			}

			// Index 255 and indexes with the top bit set keep their raw token bytes. Other indexes
			// are looked up with the top bit masked off.
			if (funcIndex == 255)
			{
				ProcessUnknownFunc(numOfArgument, startPos);
			}
			else if ((funcIndex & 0x8000) != 0)
			{
				ProcessMacroFunc(numOfArgument, startPos);
			}
			else
			{
				func = Function.GetFunction(funcIndex & 0x7FFF);
				if (func == null)
				{
					if (PalDebugUtil.DebugEnabled())
					{
						StringBuilder sb = new StringBuilder();
						sb.Append('[');
						sb.Append(HandlerTitle);
						sb.Append("]Unknown function with id[");
						sb.Append(PalFormatter.IntToStr(funcIndex));
						sb.Append("]");
						mRelInfo.BuildCorruptedFormulaMessage(sb);
						PalDebugUtil.Debug(sb.ToString());
					}
					OnInvalidFunction();
					//Unknown parameters, failed to process.
					return true;
				}
				ProcessFunctionVar(func, numOfArgument);
			}
			mVisitor.Jump(4);
			return false;
		}

		public virtual bool ProcessName()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessName();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessRef()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessRef();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessArea()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessArea();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		/// <summary>
		/// The visitor passes Mem tokens without a node being pushed, so they add nothing to the
		/// rebuilt tree.
		/// </summary>
		public virtual bool ProcessMemArea()
		{
			mVisitor.ProcessMemArea();
			return false;
		}

		public virtual bool ProcessMemErr()
		{
			mVisitor.ProcessMemErr();
			return false;
		}

		public virtual bool ProcessMemNo()
		{
			mVisitor.ProcessMemNo();
			return false;
		}

		public virtual bool ProcessMemFunc()
		{
			mVisitor.ProcessMemFunc();
			return false;
		}

		/// <summary>
		/// Builds the node inline with the same steps as PushBinaryWithSpaces.
		/// </summary>
		public virtual bool ProcessRefErr()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessRefErr();
			IFormulaTreeNode tn = FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, mVisitor.TokenPosition - startPos);
			if (_commonAttrSpaceValue != 0)
			{
				tn = tn.CombineAttrSpace(_commonAttrSpaceValue);
				_commonAttrSpaceValue = 0;
			}
			mStack.Push(tn);
			return false;
		}

		public virtual bool ProcessAreaErr()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessAreaErr();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessRefN()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessRefN();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessAreaN()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessAreaN();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessMemAreaN()
		{
			mVisitor.ProcessMemAreaN();
			return false;
		}

		public virtual bool ProcessMemNoN()
		{
			mVisitor.ProcessMemNoN();
			return false;
		}

		public virtual bool ProcessNameX()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessNameX();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessRef3D()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessRef3D();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessArea3D()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessArea3D();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessRefErr3D()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessRefErr3D();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		public virtual bool ProcessAreaErr3D()
		{
			int startPos = mVisitor.TokenPosition;
			mVisitor.ProcessAreaErr3D();
			PushBinaryWithSpaces(startPos);
			return false;
		}

		/// <summary>
		/// Returns true without reading the token, so the visitor is not moved here.
		/// </summary>
		public virtual bool ProcessUnknown()
		{
			//Additional memory unnecessarily, so no ProcessXxx() invocation here.
			return true;
		}

		#endregion
	}

	/// <summary>
	/// This class handles the table references in the formula.
	/// </summary>
	internal class FormulaDataTableToRange : FormulaDataRebuildBase
	{
		/// <summary>
		/// Set when ProcessElf meets a list-form token with bits 0x30 set at byte +5. A binary is
		/// produced only then; otherwise the formula is skipped.
		/// </summary>
		private bool mRebuildBin;

		///	<summary>
		///	Initailize a new instance of this class.
		///	</summary>
		///	<param name="visitor">IFormulaTokenHandler visitor</param>
		internal FormulaDataTableToRange(FormulaTokenVisitor visitor, FormulaParseRelInfo relInfo)
			: base(visitor, relInfo)
		{
		}

		/// <summary>
		/// Clears the flag for each formula, because one handler instance processes many formulas.
		/// </summary>
		protected override void PreProcess()
		{
			base.PreProcess();
			mRebuildBin = false;
		}

		/// <summary>
		/// Returns rebuilt bytes only when a table token was found; null makes Process report a
		/// skip.
		/// </summary>
		protected override byte[] FinishProcess(bool onlyBody)
		{
			if (mRebuildBin)
			{
				return RebuildBinary(onlyBody);
			}
			return null;
		}

		///	<summary>
		///	Get the range of the table.
		///	</summary>
		///	<returns></returns>
		public override bool ProcessElf()
		{
			// This differs from the base only for the list form with bits 0x30 at +5. There the
			// node keeps the token bytes alone, without the additional-data slice, and the formula
			// is flagged for rebuilding. Other list forms go to the base.
			int startPos = mVisitor.TokenPosition;
			byte[] bytes = mVisitor.FormulaData;
			if (bytes[startPos + 1] == 25)
			{
				if ((bytes[startPos + 5] & 0x30) != 0)
				{
					//With Table contains.
					mVisitor.SkipElfList();
					mStack.Push(FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, mVisitor.TokenPosition - startPos));
					mRebuildBin = true;
					return false;
				}
				return base.ProcessElf();
			}
			else
			{
				mVisitor.SkipElfCommon();
				mStack.Push(FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, mVisitor.TokenPosition - startPos));
			}
			return false;
		}
	}

	/// <summary>
	/// This handler updates custom functions whose parameters are defined to be in array mode.
	/// </summary>
	/// <remarks>
	/// The function is a custom function identified by naming; its array mode parameters
	/// are taken from the custom function definition.
	/// </remarks>
	internal class FormulaDataUpdateCustomFunction : FormulaDataRebuildBase
	{
		/// <summary>
		/// Set once an unknown-function call names a custom function that has array-mode
		/// parameters.
		/// </summary>
		private bool mRebuildBin;

		/// <summary>
		/// Handler applied through Process to each array-mode argument; the node it returns
		/// replaces the argument.
		/// </summary>
		private FormulaTreeNodeHandler mRemoveBinToken = new FormulaTreeNodeHandler(
			FormulaTreeNodeHandler.DoTypeReference);

		internal FormulaDataUpdateCustomFunction(FormulaTokenVisitor visitor, FormulaParseRelInfo relInfo)
			: base(visitor, relInfo)
		{
		}

		protected override void PreProcess()
		{
			base.PreProcess();
			mRebuildBin = false;
		}

		/// <summary>
		/// If the rebuilt tree cannot be converted and NodeToBin gives null, the bytes of the
		/// reference error node are returned in its place.
		/// </summary>
		protected override byte[] FinishProcess(bool onlyBody)
		{
			if (mRebuildBin)
			{
				byte[] bin =
					mRelInfo.NodeToBin(GetRebuiltNode(), null, onlyBody);
				if (bin != null)
				{
					return bin;
				}
				return mRelInfo.NodeToBin(FormulaNodeError.RefInstance, null, onlyBody);
			}
			return null;
		}

		internal override string HandlerTitle
		{
			get
			{
				return "UpdateCustomFunction";
			}
		}

		//Ensure prerequisites are met before this function invocated.
		//Partly copied from base class.
		internal override void ProcessUnknownFunc(int numOfArguments, int startPos)
		{
			// The deepest of the counted stack nodes is the function name, and the nodes above it
			// are its arguments. With fewer than two counted nodes, only the name is popped and
			// the call gets no arguments.
			if (numOfArguments < 2)
			{
				mStack.Push(
				ProcessFunctionSpaces(
				FormulaTreeNodeFunction.CreateNameInstance(
				(IFormulaTreeNode)mStack.Pop(), new IFormulaTreeNode[0])));

				return;
			}

			// ps has one slot fewer than the count because the name is not an argument. For 3
			// counted nodes, ps has 2 slots, filled as ps[1] = top and ps[0] = next, and then the
			// name is popped.
			IFormulaTreeNode[] ps = new IFormulaTreeNode[numOfArguments - 1];

			numOfArguments -= 2;
			if (numOfArguments > -1)
			{
				for (; numOfArguments > -1; numOfArguments--)
				{
					ps[numOfArguments] = (IFormulaTreeNode)mStack.Pop();
				}
			}
			IFormulaTreeNode funcName = (IFormulaTreeNode)mStack.Pop();

			// The name node is rendered to text to look up the array-mode parameter indexes in the
			// custom function definition. If no indexes are found, the call is rebuilt as it was
			// and the flag is not set.
			StringBuilder strb = new StringBuilder();
			funcName.ToString(null, mRelInfo, strb);

			string name = strb.ToString();
			int[] mode = mRelInfo.CustomFunctionDefinition.GetArrayModeParameters(name);
			if (mode == null || mode.Length < 1)
			{
				mStack.Push(
				ProcessFunctionSpaces(
				FormulaTreeNodeFunction.CreateNameInstance(
				funcName, ps)));

				return;
			}

			// The flag is set as soon as the definition lists any index, even if none is below the
			// argument count. Indexes at or above ps.Length are ignored, so indexes {0, 5} with 2
			// arguments mark only argument 0.
			mRebuildBin = true;

			BoolArray arrayArguments = BoolArray.CreateBoolArray(ps.Length);
			foreach (int index in mode)
			{
				if (index < ps.Length)
				{
					arrayArguments[index] = true;
				}
			}

			// Only marked arguments pass through mRemoveBinToken; the rest keep their nodes.
			for (int i = ps.Length - 1; i > -1; i--)
			{
				if (arrayArguments[i])
				{
					IFormulaTreeNode tn =
						ps[i].Process(mRemoveBinToken);
					ps[i] = tn;
				}
			}
			mStack.Push(
				ProcessFunctionSpaces(
				FormulaTreeNodeFunction.CreateNameInstance(
				funcName, ps)));
		}
	}

}
