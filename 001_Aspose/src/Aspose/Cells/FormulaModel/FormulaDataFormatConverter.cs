/*
 * Turns one parsed formula's binary token stream into the target binary layout. The 2003 layout
 * has a short length prefix and 16-bit row and 8-bit column limits; the other layout has 20-bit
 * rows and 14-bit columns. The visitor walks the tokens and calls each Process* handler. A handler
 * either leaves its token as raw bytes or pushes a rebuilt tree node onto mStack, adjusting
 * references that fall outside the target grid. Any handler that needs a rebuild sets mRebuildBin.
 * FinishProcess then serializes either the rebuilt tree or a plain copy of the original token and
 * additional-data bytes.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaDataFormatConverter : FormulaDataRebuildBase
	{
		/// <summary>
		/// Set to true as soon as any token had to be turned into a node; once set, the whole
		/// formula is re-serialized from the node stack instead of being byte-copied.
		/// </summary>
		private bool mRebuildBin;

		/// <summary>
		/// Token offset captured in PreProcess; FinishProcess also reuses it as a write offset in
		/// the non-2003 branch, so it is only valid between PreProcess and FinishProcess.
		/// </summary>
		private int mStartPos;

		/// <summary>
		/// Offset of the additional-data section at PreProcess, used to measure how many additional
		/// bytes this formula consumed.
		/// </summary>
		private int mAdditionalPos;

		internal FormulaDataFormatConverter(FormulaTokenVisitor visitor, FormulaParseRelInfo relInfo)
			: base(visitor, relInfo)
		{
		}

		/// <summary>
		/// Must run before any token is visited: it clears the rebuild flag and snapshots both
		/// visitor cursors that FinishProcess later subtracts from.
		/// </summary>
		protected override void PreProcess()
		{
			base.PreProcess();
			mRebuildBin = false;
			mStartPos = mVisitor.TokenPosition;
			mAdditionalPos = mVisitor.AdditionalDataPosition;
		}

		protected override byte[] FinishProcess(bool onlyBody)
		{
			// A rebuilt node that cannot be serialized (NodeToBin returns null) is replaced by a
			// #REF! error so the caller still gets valid bytes.
			if (mRebuildBin)
			{
				byte[] array = mRelInfo.NodeToBin(GetRebuiltNode(), null, onlyBody);
				return array ?? mRelInfo.NodeToBin(FormulaNodeError.RefInstance, null, onlyBody);
			}
			// With no rebuild and only the body requested, null is returned instead of a copy.
			if (onlyBody)
			{
				return null;
			}
			// Number of token bytes the visitor advanced over, e.g. start 10 and end 17 gives 7.
			int num = mVisitor.TokenPosition - mStartPos;
			byte[] array2;
			if (mRelInfo.Is2003)
			{
				// 2003 layout: short token length, tokens, then additional data with no length of
				// its own; 7 token and 3 additional bytes give a 12-byte array.
				array2 = new byte[2 + num + (mVisitor.AdditionalDataPosition - mAdditionalPos)];
				Array.Copy(mBinary, mStartPos, array2, 2, num);
				if (mVisitor.AdditionalDataPosition > mAdditionalPos)
				{
					Array.Copy(mBinary, mAdditionalPos, array2, 2 + num, mVisitor.AdditionalDataPosition - mAdditionalPos);
				}
			}
			else
			{
				// Non-2003 layout: a 4-byte token length slot, the tokens, a 4-byte
				// additional-data length, then the additional data; with no additional data that
				// length stays zero.
				array2 = new byte[8 + (mVisitor.TokenPosition - mStartPos) + (mVisitor.AdditionalDataPosition - mAdditionalPos)];
				Array.Copy(mBinary, mStartPos, array2, 4, num);
				if (mVisitor.AdditionalDataPosition > mAdditionalPos)
				{
					int num2 = mVisitor.AdditionalDataPosition - mAdditionalPos;
					// mStartPos now holds the offset of the additional-length field (4 + token
					// length), so the data itself starts 4 bytes after it.
					mStartPos = 4 + num;
					PalConvertUtil.ToBytes(array2, mStartPos, num2);
					Array.Copy(mBinary, mAdditionalPos, array2, 4 + mStartPos, num2);
				}
			}
			// Only the low two bytes of the length slot are written; in the non-2003 layout bytes
			// 2 and 3 stay zero.
			PalConvertUtil.ToBytes(array2, 0, (short)num);
			return array2;
		}

		/// <summary>
		/// Used as the bracketed prefix of the debug message ProcessFunctionVar builds.
		/// </summary>
		internal override string HandlerTitle => "FormulaConversion";

		/// <summary>
		/// A function the rest of the pipeline rejects forces the formula to be rebuilt rather than
		/// copied.
		/// </summary>
		internal override void OnInvalidFunction()
		{
			mRebuildBin = true;
		}

		/// <summary>
		/// Rebuilds an Exp/Tbl header as a fresh binary node holding the opcode, row and column. In
		/// the 2003 form these are a short row at offset 1 and a byte column at offset 3 (5 bytes,
		/// last left zero). In the other form the row is written at offset 1 and a short column at
		/// offset 5 (7 bytes).
		/// </summary>
		private void ProcessHeader()
		{
			byte current = mVisitor.Current;
			mVisitor.Jump(1);
			byte[] array;
			if (mRelInfo.Is2003)
			{
				array = new byte[5];
				PalConvertUtil.ToBytes(array, 1, (short)mVisitor.ReadRow());
				array[3] = (byte)mVisitor.ReadColumn();
			}
			else
			{
				array = new byte[7];
				PalConvertUtil.ToBytes(array, 1, mVisitor.ReadRow());
				PalConvertUtil.ToBytes(array, 5, (short)mVisitor.ReadColumn());
			}
			// Headers are always re-encoded, since their row/column widths differ between the two
			// layouts.
			mRebuildBin = true;
			array[0] = current;
			mStack.Push(FormulaTreeNodeBinary.CreateInstance(array, 0, array.Length));
		}

		/// <summary>
		/// Returns true, as ProcessUnknown and the failed array path do, while operand handlers
		/// return false.
		/// </summary>
		public override bool ProcessHeaderExp()
		{
			ProcessHeader();
			return true;
		}

		public override bool ProcessHeaderTbl()
		{
			ProcessHeader();
			return true;
		}

		/// <summary>
		/// Strings are always rebuilt; the opcode byte is skipped and the string read in its
		/// non-Unicode form.
		/// </summary>
		public override bool ProcessString()
		{
			mRebuildBin = true;
			mVisitor.Jump(1);
			PushWithSpaces(FormulaTreeNodeString.CreateInstance(mVisitor.ReadString(false)));
			return false;
		}

		/// <summary>
		/// The byte after the opcode selects the path: 25 is resolved into a reference, any other
		/// value keeps the 7 raw bytes (opcode plus 6) untouched without forcing a rebuild.
		/// </summary>
		public override bool ProcessElf()
		{
			int tokenPosition = mVisitor.TokenPosition;
			if (mBinary[tokenPosition + 1] == 25)
			{
				mRebuildBin = true;
				// The table is evaluated against mRelInfo; a non-reference result becomes #REF!.
				IFormulaCalcNode formulaCalcNode = new FormulaCalcNodeTable(mBinary, tokenPosition, mVisitor.AdditionalDataPosition).CalculateTable(mRelInfo);
				if (formulaCalcNode.IsReferenceNode)
				{
					PushWithSpaces(ReferenceParser.CreateInstance((RangeReference)formulaCalcNode.NodeValue));
				}
				else
				{
					PushWithSpaces(FormulaNodeError.RefInstance);
				}
				// The visitor itself advances past this token only after the node has been built
				// from the current positions.
				mVisitor.ProcessElf();
			}
			else
			{
				mVisitor.Jump(6);
				PushBinaryWithSpaces(tokenPosition);
			}
			return false;
		}

		/// <summary>
		/// Array constants are always rebuilt; the item values come from the additional-data
		/// section.
		/// </summary>
		public override bool ProcessArray()
		{
			mRebuildBin = true;
			byte current = mVisitor.Current;
			mVisitor.SkipArrayToken();
			long num = mVisitor.ReadArrayDimension();
			// Rows sit in the high 32 bits and columns in the low 32, e.g. 0x0000000200000003
			// gives 2 rows of 3 items.
			int num2 = (int)(num >> 32) & -1;
			int num3 = (int)(num & -1);
			IFormulaTreeNode[][] array = new IFormulaTreeNode[num2][];
			// The node is pushed before it is filled; it holds the same outer array, so the rows
			// assigned below land in the pushed node.
			PushWrappedWithSpaces(current, new FormulaTreeNodeArray(array));
			for (int i = 0; i < num2; i++)
			{
				IFormulaTreeNode[] array2 = (array[i] = new IFormulaTreeNode[num3]);
				for (int j = 0; j < num3; j++)
				{
					IFormulaCalcNode formulaCalcNode = mVisitor.ReadArrayItem();
					switch (formulaCalcNode.NodeType)
					{
					case FormulaNodeType.Double:
						array2[j] = FormulaTreeNodeDouble.CreateInstance(((FormulaCalcNodeDouble)formulaCalcNode).DoubleValue);
						break;
					case FormulaNodeType.Error:
						array2[j] = (FormulaNodeError)formulaCalcNode;
						break;
					case FormulaNodeType.Boolean:
						// Booleans are mapped to the shared true/false instances instead of
						// reusing the parsed node.
						array2[j] = (((FormulaNodeBoolean)formulaCalcNode).BooleanValue ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
						break;
					case FormulaNodeType.String:
						array2[j] = FormulaTreeNodeString.CreateInstance(((FormulaCalcNodeString)formulaCalcNode).StringValue);
						break;
					// A null item becomes a missing-argument node.
					case FormulaNodeType.Null:
						array2[j] = FormulaTreeNodeMiss.Instance;
						break;
					default:
					{
						// Any other item type is reported through OnFormulaError and stops the
						// walk by returning true, leaving the remaining rows null.
						StringBuilder stringBuilder = new StringBuilder();
						stringBuilder.Append("Invalid item of array[");
						stringBuilder.Append(formulaCalcNode.NodeType);
						stringBuilder.Append(']');
						mRelInfo.OnFormulaError(stringBuilder);
						mRebuildBin = true;
						return true;
					}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the node for a call whose function is not known by index. Arguments are popped
		/// from mStack, so the last argument comes off first and is stored at the highest index.
		/// </summary>
		internal override void ProcessUnknownFunc(int numOfArguments, int startPos)
		{
			IFormulaTreeNode[] array;
			if (mRelInfo.Is2003)
			{
				array = new IFormulaTreeNode[numOfArguments];
				// 2003 form: all numOfArguments entries are real arguments; e.g. 3 pops fill slots
				// 2, 1, 0 in that order.
				for (numOfArguments--; numOfArguments > -1; numOfArguments--)
				{
					array[numOfArguments] = (IFormulaTreeNode)mStack.Pop();
				}
			}
			else
			{
				// Non-2003 form: the count includes the function-name operand, which was pushed
				// first; e.g. numOfArguments 3 gives 2 arguments, then a third pop yields the
				// name.
				array = new IFormulaTreeNode[numOfArguments - 1];
				if (numOfArguments > 1)
				{
					for (numOfArguments -= 2; numOfArguments > -1; numOfArguments--)
					{
						array[numOfArguments] = (IFormulaTreeNode)mStack.Pop();
					}
				}
				IFormulaTreeNode formulaTreeNode = (IFormulaTreeNode)mStack.Pop();
				// For these name or reference token ids the name may resolve to a built-in
				// function.
				switch (formulaTreeNode.TokenId)
				{
				case 35:
				case 57:
				case 67:
				case 89:
				case 99:
				case 121:
				case 248:
				{
					ExternRefPart externPart = ReferenceParser.GetExternPart(formulaTreeNode);
					// A name with no extern part counts as internal; only internal and add-in
					// names are looked up by their text.
					SupbookType supbookType = ((externPart != null) ? externPart.GetRefType(mRelInfo) : SupbookType.Internal);
					if (supbookType == SupbookType.Internal || supbookType == SupbookType.AddIn)
					{
						StringBuilder stringBuilder = new StringBuilder();
						formulaTreeNode.ToString(null, mRelInfo, stringBuilder);
						// If the rendered text matches a known function, the call is rebuilt as an
						// ordinary variable-argument call and the name node is dropped.
						Function function = Function.GetFunction(stringBuilder.ToString());
						if (function != null)
						{
							mRebuildBin = true;
							base.ProcessFunctionVar(function, array);
							return;
						}
					}
					break;
				}
				}
				// Otherwise the name node is put back in front of the arguments, e.g. [arg0, arg1]
				// becomes [name, arg0, arg1].
				if (array.Length != 0)
				{
					IFormulaTreeNode[] array2 = new IFormulaTreeNode[array.Length + 1];
					Array.Copy(array, 0, array2, 1, array.Length);
					array2[0] = formulaTreeNode;
					array = array2;
				}
				else
				{
					array = new IFormulaTreeNode[1] { formulaTreeNode };
				}
			}
			// The function node is built over 4 bytes of the original binary starting at startPos,
			// with the collected children.
			mStack.Push(ProcessFunctionSpaces(FormulaTreeNodeFunction.CreateBinaryInstance(mBinary, startPos, 4, array)));
		}

		/// <summary>
		/// For the 2003 target, caps the argument count and forces a rebuild for high function
		/// indexes before the base class builds the call node.
		/// </summary>
		internal override void ProcessFunctionVar(Function func, int numOfArguments)
		{
			if (mRelInfo.Is2003)
			{
				// The limit is the function's own maximum but never more than 30; e.g. a
				// 255-maximum function called with 32 arguments drops 2.
				int num = Math.Min(30, func.ParamProperties.MaxParam);
				if (numOfArguments > num)
				{
					mRebuildBin = true;
					if (PalDebugUtil.DebugEnabled())
					{
						StringBuilder stringBuilder = new StringBuilder();
						stringBuilder.Append('[');
						stringBuilder.Append(HandlerTitle);
						stringBuilder.Append("]More parameters than allowed for function ");
						stringBuilder.Append(func.Name);
						stringBuilder.Append(": expected ");
						stringBuilder.Append(PalFormatter.IntToStr(num));
						stringBuilder.Append(" but was ");
						stringBuilder.Append(PalFormatter.IntToStr(numOfArguments));
						stringBuilder.Append(". Extra parameters at tail will be omitted.");
						mRelInfo.BuildCorruptedFormulaMessage(stringBuilder);
						PalDebugUtil.Debug(stringBuilder.ToString());
					}
					// The surplus arguments are the last ones, because they are on top of the
					// stack.
					while (numOfArguments > num)
					{
						mStack.Pop();
						numOfArguments--;
					}
				}
				// A function index of 384 or more also forces a rebuild even when the argument
				// count was fine.
				if (!mRebuildBin && func.Index >= 384)
				{
					mRebuildBin = true;
				}
			}
			base.ProcessFunctionVar(func, numOfArguments);
		}

		/// <summary>
		/// Reads the 16-bit function index stored right after the opcode; this check applies to
		/// both target layouts.
		/// </summary>
		public override bool ProcessFunctionFix()
		{
			if (!mRebuildBin)
			{
				int num = BitConverter.ToUInt16(mBinary, mVisitor.TokenPosition + 1);
				if (num >= 384)
				{
					mRebuildBin = true;
				}
			}
			return base.ProcessFunctionFix();
		}

		/// <summary>
		/// Revision formulas keep the name token and its additional data as raw bytes; other
		/// formulas rebuild a name node from the name index.
		/// </summary>
		public override bool ProcessName()
		{
			if (mRelInfo.Revision)
			{
				// Both cursors are captured before skipping so the pushed binary spans exactly
				// what SkipRevisionName consumed.
				int tokenPosition = mVisitor.TokenPosition;
				int additionalDataPosition = mVisitor.AdditionalDataPosition;
				mVisitor.SkipRevisionName();
				PushBinaryWithSpaces(tokenPosition, additionalDataPosition);
			}
			else
			{
				byte current = mVisitor.Current;
				// Skips the opcode; the opcode itself is kept in current and wrapped around the
				// node.
				mVisitor.Jump();
				PushWrappedWithSpaces(current, ReferenceParser.CreateName(mVisitor.ReadNameIndex()));
			}
			return false;
		}

		public override bool ProcessNameX()
		{
			if (mRelInfo.Revision)
			{
				int tokenPosition = mVisitor.TokenPosition;
				int additionalDataPosition = mVisitor.AdditionalDataPosition;
				mVisitor.SkipRevisionNameX();
				PushBinaryWithSpaces(tokenPosition, additionalDataPosition);
			}
			else
			{
				byte current = mVisitor.Current;
				mVisitor.Jump();
				// Extern sheet index is read before the name index, matching their order in the
				// token.
				int externIndex = mVisitor.ReadExternRefIndex();
				int nameIndex = mVisitor.ReadNameIndex();
				PushWrappedWithSpaces(current, ReferenceParser.CreateName(ExternRefPart.CreateInstance((short)externIndex), nameIndex));
			}
			return false;
		}

		/// <summary>
		/// Absolute cell reference: always rebuilt; in the 2003 form, a row above 65535 or column
		/// above 255 cannot be written and becomes #REF!.
		/// </summary>
		public override bool ProcessRef()
		{
			mRebuildBin = true;
			byte current = mVisitor.Current;
			RangeReference rangeReference = mVisitor.ReadAddressA();
			if (mRelInfo.Is2003 && (rangeReference.StartRow > 65535 || rangeReference.StartColumn > 255))
			{
				PushWithSpaces(FormulaNodeError.RefInstance);
			}
			else
			{
				PushWrappedWithSpaces(current, ReferenceParser.CreateInstance(rangeReference));
			}
			return false;
		}

		/// <summary>
		/// Area reference, re-fitted to the target grid: whole-column or whole-row spans are
		/// converted between the two grid sizes, other out-of-range areas become #REF!.
		/// </summary>
		public override bool ProcessArea()
		{
			mRebuildBin = true;
			byte current = mVisitor.Current;
			RangeReference rangeReference = mVisitor.ReadRangeA();
			if (mRelInfo.Is2003)
			{
				if (rangeReference.StartRow > 65535 || rangeReference.StartColumn > 255)
				{
					PushWithSpaces(FormulaNodeError.RefInstance);
					return false;
				}
				if (rangeReference.EndRow > 65535)
				{
					// A full-height span 0..1048575 shrinks to 0..65535 (whole column), e.g.
					// A1:A1048576 becomes A1:A65536; any other end row beyond 65535 is
					// unrepresentable.
					if (rangeReference.StartRow == 0 && rangeReference.EndRow == 1048575)
					{
						rangeReference = rangeReference.DeriveInstance(0, rangeReference.StartColumn, 65535, rangeReference.EndColumn);
					}
					else
					{
						PushWithSpaces(FormulaNodeError.RefInstance);
						return false;
					}
				}
				if (rangeReference.EndColumn > 255)
				{
					// Likewise a full-width span 0..16383 shrinks to 0..255.
					if (rangeReference.StartColumn == 0 && rangeReference.EndColumn == 16383)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 0, rangeReference.EndRow, 255);
					}
					else
					{
						PushWithSpaces(FormulaNodeError.RefInstance);
						return false;
					}
				}
			}
			else
			{
				// Growing to the larger grid: a span 0..65535 or 0..255 is treated as whole and
				// widened to 0..1048575 or 0..16383.
				if (rangeReference.StartRow == 0 && rangeReference.EndRow == 65535)
				{
					rangeReference = rangeReference.DeriveInstance(0, rangeReference.StartColumn, 1048575, rangeReference.EndColumn);
				}
				if (rangeReference.StartColumn == 0 && rangeReference.EndColumn == 255)
				{
					rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 0, rangeReference.EndRow, 16383);
				}
			}
			PushWrappedWithSpaces(current, ReferenceParser.CreateInstance(rangeReference));
			return false;
		}

		/// <summary>
		/// Relative cell reference, resolved against the base row and column in mRelInfo.
		/// </summary>
		public override bool ProcessRefN()
		{
			mRebuildBin = true;
			byte current = mVisitor.Current;
			RangeReference rangeReference = mVisitor.ReadAddressB(mRelInfo.BaseRow, mRelInfo.BaseColumn);
			if (mRelInfo.Is2003)
			{
				if (rangeReference.StartRow > 65535 || rangeReference.StartColumn > 255)
				{
					PushWithSpaces(FormulaNodeError.RefInstance);
					return false;
				}
			}
			else if (mRelInfo.OwnerType == FormulaOwnerType.Name)
			{
				if (!rangeReference.AbsoluteStartRow && rangeReference.StartRow - mRelInfo.BaseRow > 32767)
				{
					// Example: row 65535 becomes 1048575 and row 65000 becomes 1048040 (1048575 -
					// 535).
					rangeReference = rangeReference.DeriveInstance(1048575 - (65535 - rangeReference.StartRow), rangeReference.StartColumn);
				}
				if (!rangeReference.AbsoluteStartColumn && rangeReference.StartColumn - mRelInfo.BaseColumn > 127)
				{
					// Columns follow the same rule with 127, 255 and 16383; e.g. column 250
					// becomes 16378.
					rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 16383 - (255 - rangeReference.StartColumn));
				}
			}
			PushWrappedWithSpaces(current, ReferenceParser.CreateInstance(rangeReference));
			return false;
		}

		/// <summary>
		/// Relative area: the whole-row/column spans are adjusted first, then each coordinate is
		/// checked or remapped.
		/// </summary>
		public override bool ProcessAreaN()
		{
			mRebuildBin = true;
			byte current = mVisitor.Current;
			RangeReference rangeReference = mVisitor.ReadRangeB(mRelInfo.BaseRow, mRelInfo.BaseColumn);
			if (mRelInfo.Is2003)
			{
				if (rangeReference.StartRow == 0 && rangeReference.EndRow == 1048575)
				{
					rangeReference = rangeReference.DeriveInstance(0, rangeReference.StartColumn, 65535, rangeReference.EndColumn);
				}
				if (rangeReference.StartColumn == 0 && rangeReference.EndColumn == 16383)
				{
					rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 0, rangeReference.EndRow, 255);
				}
				// After shrinking, any coordinate still beyond 65535 rows or 255 columns makes the
				// area #REF!.
				if (rangeReference.StartRow > 65535 || rangeReference.EndRow > 65535 || rangeReference.StartColumn > 255 || rangeReference.EndColumn > 255)
				{
					PushWithSpaces(FormulaNodeError.RefInstance);
					return false;
				}
			}
			else
			{
				if (rangeReference.StartRow == 0 && rangeReference.EndRow == 65535)
				{
					rangeReference = rangeReference.DeriveInstance(0, rangeReference.StartColumn, 1048575, rangeReference.EndColumn);
				}
				if (rangeReference.StartColumn == 0 && rangeReference.EndColumn == 255)
				{
					rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 0, rangeReference.EndRow, 16383);
				}
				// Only name formulas get the wrap-around remapping, applied separately to each of
				// the four coordinates that is relative.
				if (mRelInfo.OwnerType == FormulaOwnerType.Name)
				{
					if (!rangeReference.AbsoluteStartRow && rangeReference.StartRow - mRelInfo.BaseRow > 32767)
					{
						rangeReference = rangeReference.DeriveInstance(1048575 - (65535 - rangeReference.StartRow), rangeReference.StartColumn, rangeReference.EndRow, rangeReference.EndColumn);
					}
					if (!rangeReference.AbsoluteEndRow && rangeReference.EndRow - mRelInfo.BaseRow > 32767)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, 1048575 - (65535 - rangeReference.EndRow), rangeReference.EndColumn);
					}
					if (!rangeReference.AbsoluteStartColumn && rangeReference.StartColumn - mRelInfo.BaseColumn > 127)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 16383 - (255 - rangeReference.StartColumn), rangeReference.EndRow, rangeReference.EndColumn);
					}
					if (!rangeReference.AbsoluteEndColumn && rangeReference.EndColumn - mRelInfo.BaseColumn > 127)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, rangeReference.EndRow, 16383 - (255 - rangeReference.EndColumn));
					}
				}
			}
			PushWrappedWithSpaces(current, ReferenceParser.CreateInstance(rangeReference));
			return false;
		}

		/// <summary>
		/// 3-D cell reference. Toward the 2003 grid, an out-of-range relative coordinate is folded
		/// back into range when RelativeValueForReference is set. Any other out-of-range case
		/// becomes a sheet-qualified #REF!.
		/// </summary>
		public override bool ProcessRef3D()
		{
			mRebuildBin = true;
			byte current = mVisitor.Current;
			RangeReference rangeReference = mVisitor.ReadAddressWithRef(mRelInfo);
			if (mRelInfo.Is2003)
			{
				if (rangeReference.StartRow > 65535)
				{
					if (!rangeReference.AbsoluteStartRow && mRelInfo.RelativeValueForReference)
					{
						// An offset over 32767 is treated as a wrapped negative offset and
						// measured back from the top of the small grid: row 1048570 becomes 65535
						// - 5 = 65530.
						if (rangeReference.StartRow - mRelInfo.BaseRow > 32767)
						{
							rangeReference = rangeReference.DeriveInstance(65535 - (1048575 - rangeReference.StartRow) % 65535, rangeReference.StartColumn);
						}
						else
						{
							// A forward offset is reduced modulo 65535, e.g. row 70000 becomes
							// 4465.
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow % 65535, rangeReference.StartColumn);
						}
					}
					else
					{
						// Revision formulas take the extern part from their additional data;
						// others keep the token's extern sheet index.
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance((short)rangeReference.ExternSheetIndex)));
						}
						return false;
					}
				}
				if (rangeReference.StartColumn > 255)
				{
					if (!rangeReference.AbsoluteStartColumn && mRelInfo.RelativeValueForReference)
					{
						if (rangeReference.StartColumn - mRelInfo.BaseColumn > 127)
						{
							// Same folding for columns: column 16383 becomes 255, column 300
							// (forward) becomes 45.
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 255 - (16383 - rangeReference.StartColumn) % 255);
						}
						else
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn % 255);
						}
					}
					else
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance((short)rangeReference.ExternSheetIndex)));
						}
						return false;
					}
				}
			}
			else if (mRelInfo.OwnerType == FormulaOwnerType.Name)
			{
				if (!rangeReference.AbsoluteStartRow && rangeReference.StartRow - mRelInfo.BaseRow > 32767)
				{
					rangeReference = rangeReference.DeriveInstance(1048575 - (65535 - rangeReference.StartRow), rangeReference.StartColumn);
				}
				if (!rangeReference.AbsoluteStartColumn && rangeReference.StartColumn - mRelInfo.BaseColumn > 127)
				{
					rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 16383 - (255 - rangeReference.StartColumn));
				}
			}
			// The revision path must consume the extern data from the additional section, so it
			// pushes the node without the opcode wrapper.
			if (mRelInfo.Revision)
			{
				PushWithSpaces(ToRevisionRef(rangeReference));
			}
			else
			{
				PushWrappedWithSpaces(current, ReferenceParser.CreateInstance(rangeReference));
			}
			return false;
		}

		/// <summary>
		/// 3-D area: combines the whole-span shrinking of ProcessArea with the folding of
		/// ProcessRef3D, checking start row, end row, start column and end column in that order.
		/// </summary>
		public override bool ProcessArea3D()
		{
			mRebuildBin = true;
			byte current = mVisitor.Current;
			RangeReference rangeReference = mVisitor.ReadRangeWithRef(mRelInfo);
			if (mRelInfo.Is2003)
			{
				if (rangeReference.StartRow > 65535)
				{
					if (!rangeReference.AbsoluteStartRow && mRelInfo.RelativeValueForReference)
					{
						if (rangeReference.StartRow - mRelInfo.BaseRow > 32767)
						{
							rangeReference = rangeReference.DeriveInstance(65535 - (1048575 - rangeReference.StartRow) % 65535, rangeReference.StartColumn, rangeReference.EndRow, rangeReference.EndColumn);
						}
						else
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow % 65535, rangeReference.StartColumn, rangeReference.EndRow, rangeReference.EndColumn);
						}
					}
					else
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance((short)rangeReference.ExternSheetIndex)));
						}
						return false;
					}
				}
				if (rangeReference.EndRow > 65535)
				{
					// A full-height span is shrunk before folding is considered, so A1:A1048576 on
					// another sheet stays a whole column.
					if (rangeReference.StartRow == 0 && rangeReference.EndRow == 1048575)
					{
						rangeReference = rangeReference.DeriveInstance(0, rangeReference.StartColumn, 65535, rangeReference.EndColumn);
					}
					else if (!rangeReference.AbsoluteEndRow && mRelInfo.RelativeValueForReference)
					{
						if (rangeReference.EndRow - mRelInfo.BaseRow > 32767)
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, 65535 - (1048575 - rangeReference.EndRow) % 65535, rangeReference.EndColumn);
						}
						else
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, rangeReference.EndRow % 65535, rangeReference.EndColumn);
						}
					}
					else
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance((short)rangeReference.ExternSheetIndex)));
						}
						return false;
					}
				}
				if (rangeReference.StartColumn > 255)
				{
					if (!rangeReference.AbsoluteStartColumn && mRelInfo.RelativeValueForReference)
					{
						if (rangeReference.StartColumn - mRelInfo.BaseColumn > 127)
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 255 - (16383 - rangeReference.StartColumn) % 255, rangeReference.EndRow, rangeReference.EndColumn);
						}
						else
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn % 255, rangeReference.EndRow, rangeReference.EndColumn);
						}
					}
					else
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance((short)rangeReference.ExternSheetIndex)));
						}
						return false;
					}
				}
				if (rangeReference.EndColumn > 255)
				{
					if (rangeReference.StartColumn == 0 && rangeReference.EndColumn == 16383)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 0, rangeReference.EndRow, 255);
					}
					else if (!rangeReference.AbsoluteEndColumn && mRelInfo.RelativeValueForReference)
					{
						if (rangeReference.EndColumn - mRelInfo.BaseColumn > 127)
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, rangeReference.EndRow, 255 - (16383 - rangeReference.EndColumn) % 255);
						}
						else
						{
							rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, rangeReference.EndRow, rangeReference.EndColumn % 255);
						}
					}
					else
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance((short)rangeReference.ExternSheetIndex)));
						}
						return false;
					}
				}
			}
			else
			{
				// Toward the larger grid, spans are widened and, for names, relative coordinates
				// are remapped as in ProcessAreaN.
				if (rangeReference.StartRow == 0 && rangeReference.EndRow == 65535)
				{
					rangeReference = rangeReference.DeriveInstance(0, rangeReference.StartColumn, 1048575, rangeReference.EndColumn);
				}
				if (rangeReference.StartColumn == 0 && rangeReference.EndColumn == 255)
				{
					rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 0, rangeReference.EndRow, 16383);
				}
				if (mRelInfo.OwnerType == FormulaOwnerType.Name)
				{
					if (!rangeReference.AbsoluteStartRow && rangeReference.StartRow - mRelInfo.BaseRow > 32767)
					{
						rangeReference = rangeReference.DeriveInstance(1048575 - (65535 - rangeReference.StartRow), rangeReference.StartColumn, rangeReference.EndRow, rangeReference.EndColumn);
					}
					if (!rangeReference.AbsoluteEndRow && rangeReference.EndRow - mRelInfo.BaseRow > 32767)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, 1048575 - (65535 - rangeReference.EndRow), rangeReference.EndColumn);
					}
					if (!rangeReference.AbsoluteStartColumn && rangeReference.StartColumn - mRelInfo.BaseColumn > 127)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, 16383 - (255 - rangeReference.StartColumn), rangeReference.EndRow, rangeReference.EndColumn);
					}
					if (!rangeReference.AbsoluteEndColumn && rangeReference.EndColumn - mRelInfo.BaseColumn > 127)
					{
						rangeReference = rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, rangeReference.EndRow, 16383 - (255 - rangeReference.EndColumn));
					}
				}
			}
			if (mRelInfo.Revision)
			{
				PushWithSpaces(ToRevisionRef(rangeReference));
			}
			else
			{
				PushWrappedWithSpaces(current, ReferenceParser.CreateInstance(rangeReference));
			}
			return false;
		}

		/// <summary>
		/// Builds a sheet-qualified #REF! for a revision formula. The additional-data position is
		/// taken before SkipRevisionExtern moves it, so the difference is the length of the extern
		/// bytes.
		/// </summary>
		private IFormulaTreeNode ToRevisionErr3D()
		{
			int additionalDataPosition = mVisitor.AdditionalDataPosition;
			mVisitor.SkipRevisionExtern();
			return ReferenceParser.CreateRefErr3D(ExternRefPart.CreateRevision(mVisitor.FormulaData, additionalDataPosition, mVisitor.AdditionalDataPosition - additionalDataPosition));
		}

		/// <summary>
		/// Same extraction as ToRevisionErr3D, but wraps the given range with the revision extern
		/// part.
		/// </summary>
		private IFormulaTreeNode ToRevisionRef(RangeReference rr)
		{
			int additionalDataPosition = mVisitor.AdditionalDataPosition;
			mVisitor.SkipRevisionExtern();
			return ReferenceParser.CreateInstance(ExternRefPart.CreateRevision(mVisitor.FormulaData, additionalDataPosition, mVisitor.AdditionalDataPosition - additionalDataPosition), rr);
		}

		/// <summary>
		/// Error operands are always rebuilt as #REF!; the visitor is then told to step past the
		/// token.
		/// </summary>
		public override bool ProcessRefErr()
		{
			mRebuildBin = true;
			PushWithSpaces(FormulaNodeError.RefInstance);
			mVisitor.ProcessRefErr();
			return false;
		}

		public override bool ProcessAreaErr()
		{
			mRebuildBin = true;
			PushWithSpaces(FormulaNodeError.RefInstance);
			mVisitor.ProcessAreaErr();
			return false;
		}

		/// <summary>
		/// The extern sheet index is read as a short right after the opcode, before the visitor
		/// advances.
		/// </summary>
		public override bool ProcessRefErr3D()
		{
			mRebuildBin = true;
			if (mRelInfo.Revision)
			{
				PushWithSpaces(ToRevisionErr3D());
			}
			else
			{
				PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance(BitConverter.ToInt16(mBinary, mVisitor.TokenPosition + 1))));
			}
			mVisitor.ProcessRefErr3D();
			return false;
		}

		public override bool ProcessAreaErr3D()
		{
			mRebuildBin = true;
			if (mRelInfo.Revision)
			{
				PushWithSpaces(ToRevisionErr3D());
			}
			else
			{
				PushWithSpaces(ReferenceParser.CreateRefErr3D(ExternRefPart.CreateInstance(BitConverter.ToInt16(mBinary, mVisitor.TokenPosition + 1))));
			}
			mVisitor.ProcessAreaErr3D();
			return false;
		}

		/// <summary>
		/// Unknown tokens force a rebuild, are logged when debugging is on, and stop the walk by
		/// returning true.
		/// </summary>
		public override bool ProcessUnknown()
		{
			mRebuildBin = true;
			if (PalDebugUtil.DebugEnabled())
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("[FormulaConversion]").Append("Unknown formula token[");
				stringBuilder.Append(mVisitor.Current);
				stringBuilder.Append("]");
				mRelInfo.BuildCorruptedFormulaMessage(stringBuilder);
				PalDebugUtil.Debug(stringBuilder.ToString());
			}
			return true;
		}

		/// <summary>
		/// Fixed bytes in the same layouts FinishProcess writes. The body is 2 bytes; the 2003 form
		/// prefixes a short length of 2; the other form uses a 4-byte length field and ends with a
		/// zero additional-data length.
		/// </summary>
		private static byte[] DataOfInvalidFormula(FormulaParseRelInfo relInfo, bool onlyBody)
		{
			if (onlyBody)
			{
				return new byte[2] { 28, 15 };
			}
			return (!relInfo.Is2003) ? new byte[10] { 2, 0, 0, 0, 28, 15, 0, 0, 0, 0 } : new byte[4] { 2, 0, 28, 15 };
		}

		/// <summary>
		/// Copies a revision name token into a new binary node whose string is re-encoded for the
		/// target format. The node's main section is the first mainSize bytes and its additional
		/// section is everything after.
		/// </summary>
		private static IFormulaTreeNode ConvertRevisionName(FormulaTokenVisitor visitor, bool to2003, int mainSize, int addJump)
		{
			// The additional position is saved before JumpAdditional so the skipped addJump bytes
			// can be copied into the new buffer.
			int additionalDataPosition = visitor.AdditionalDataPosition;
			visitor.JumpAdditional(addJump);
			string text = visitor.ReadString(bIsUnicode: true);
			// The buffer comes from WriteAdditionalString given mainSize + addJump; the two copies
			// below fill those leading bytes.
			byte[] array = FormulaTreeNodeString.WriteAdditionalString(text, to2003, mainSize + addJump, 0);
			Array.Copy(visitor.FormulaData, visitor.TokenPosition, array, 0, mainSize);
			Array.Copy(visitor.FormulaData, additionalDataPosition, array, mainSize, addJump);
			return FormulaTreeNodeBinary.CreateInstance(array, 0, mainSize, mainSize, array.Length - mainSize);
		}

		/// <summary>
		/// Rebuilds revision token data with each string re-encoded. jumps holds (position, length)
		/// pairs: pair i is the raw chunk before string i, and the last pair is the raw chunk after
		/// the final string, so it has 2 * strs.Count + 2 entries.
		/// </summary>
		private IFormulaTreeNode ConvertRevisionData(int mainPos, int mainSize, int addStartPos, IntArrayList jumps, ArrayList strs)
		{
			byte[][] array = new byte[strs.Count][];
			int num = mainSize;
			for (int i = 0; i < array.Length; i++)
			{
				if (mRelInfo.Is2003)
				{
					// 2003 strings carry a 2-byte character count and a 1-byte flag, hence the
					// extra 3 bytes.
					byte[] stringData = BiffStringHelper.GetStringData((string)strs[i]);
					array[i] = stringData;
					num += stringData.Length + 3;
				}
				else
				{
					// Non-2003 strings are UTF-16 with only the 2-byte count.
					byte[] bytes = Encoding.Unicode.GetBytes((string)strs[i]);
					array[i] = bytes;
					num += bytes.Length + 2;
				}
				num += jumps[(i << 1) + 1];
			}
			// Example: mainSize 5, one string "ab" (4 bytes + 2) after a 3-byte chunk, with a
			// 1-byte tail gives 5 + 6 + 3 + 1 = 15.
			byte[] array2 = new byte[num + jumps[jumps.Count - 1]];
			Array.Copy(mBinary, mainPos, array2, 0, mainSize);
			num = mainSize;
			for (int j = 0; j < array.Length; j++)
			{
				int num2 = jumps[(j << 1) + 1];
				Array.Copy(mBinary, jumps[j << 1], array2, num, num2);
				num += num2;
				string text = (string)strs[j];
				byte[] array3 = array[j];
				// The count is characters, not bytes; ToBytes returns the number of bytes written,
				// which advances num.
				num += PalConvertUtil.ToBytes(array2, num, (short)text.Length);
				if (mRelInfo.Is2003)
				{
					// The flag byte is set to 1 only when the encoded length differs from the
					// character count; otherwise it stays 0.
					if (array3.Length != text.Length)
					{
						array2[num] = 1;
					}
					num++;
				}
				Array.Copy(array3, 0, array2, num, array3.Length);
				num += array3.Length;
			}
			// The final chunk after the last string is copied from the last pair in jumps.
			Array.Copy(mBinary, jumps[jumps.Count - 2], array2, num, jumps[jumps.Count - 1]);
			return FormulaTreeNodeBinary.CreateInstance(array2, 0, mainSize, mainSize, array2.Length - mainSize);
		}
	}
}
