/*
 * Converts one formula's binary token stream into the 2003-style layout when mRelInfo.Is2003 is
 * set, and into the newer layout otherwise. PreProcess records where the token and additional-data
 * ranges start, and then each Process override pushes a tree node for its token onto mStack. When
 * no override sets mRebuildBin, FinishProcess copies the original byte ranges under a fresh
 * header. Otherwise it serializes the rebuilt node tree. Cell references are clamped or remapped
 * between the 65535/255 and 1048575/16383 row and column limits. References that cannot fit become
 * the RefInstance error node.
 */
namespace Aspose.Cells.FormulaModel
{
	internal class FormulaDataCopyHandler : Aspose.Cells.FormulaModel.FormulaDataRebuildBase
	{
		/// <summary>
		/// Copy settings; only SourceExcelVersion is read, in ProcessFunctionVar, to decide whether
		/// argument counts must be capped.
		/// </summary>
		private readonly Aspose.Cells.CopyOptions mOptions;

		/// <summary>
		/// Set by any token that cannot be copied byte for byte. Once true, FinishProcess ignores
		/// the raw bytes and serializes the node tree built on mStack instead.
		/// </summary>
		private bool mRebuildBin;

		/// <summary>
		/// Token offset in mBinary where this formula's main data starts; FinishProcess measures
		/// mainSize from it.
		/// </summary>
		private int mStartPos;

		/// <summary>
		/// Offset where this formula's additional data starts; the bytes from here to the visitor's
		/// current additional position are appended after the main tokens.
		/// </summary>
		private int mAdditionalPos;

		internal FormulaDataCopyHandler(Aspose.Cells.FormulaModel.FormulaTokenVisitor visitor, Aspose.Cells.FormulaModel.FormulaParseRelInfo relInfo, Aspose.Cells.CopyOptions options) : base(visitor, relInfo)
		{
			mOptions = options;
		}

		/// <summary>
		/// Resets the rebuild flag and captures the visitor's current positions, so it must run
		/// before any token is visited for the formula.
		/// </summary>
		protected override void PreProcess()
		{
			base.PreProcess();
			mRebuildBin = false;
			mStartPos = mVisitor.TokenPosition;
			mAdditionalPos = mVisitor.AdditionalDataPosition;
		}

		/// <summary>
		/// When a rebuild was requested, serializes the rebuilt node and falls back to a lone
		/// RefInstance error if that yields null. Otherwise it copies the untouched bytes and
		/// returns null when only the body is asked for. In the 2003 layout, with mainSize 7 and 3
		/// additional bytes, the result is 12 bytes: the length 7 at 0, tokens at 2 to 8, and extra
		/// data at 9 to 11.
		/// </summary>
		protected override byte[] FinishProcess(bool onlyBody)
		{
			if (mRebuildBin)
			{
				byte[] result = mRelInfo.NodeToBin(GetRebuiltNode(), null, onlyBody);
				if (result != null)
				{
					return result;
				}
				return mRelInfo.NodeToBin(FormulaNodeError.RefInstance, null, onlyBody);
			}
			if (onlyBody)
			{
				return null;
			}
			// Number of main token bytes consumed since PreProcess.
			int mainSize = mVisitor.TokenPosition - mStartPos;
			byte[] result2;
			if (mRelInfo.Is2003)
			{
				result2 = new byte[2 + mainSize + mVisitor.AdditionalDataPosition - mAdditionalPos];
				System.Array.Copy(mBinary, mStartPos, result2, 2, mainSize);
				if (mVisitor.AdditionalDataPosition > mAdditionalPos)
				{
					System.Array.Copy(mBinary, mAdditionalPos, result2, 2 + mainSize, mVisitor.AdditionalDataPosition - mAdditionalPos);
				}
			}
			else
			{
				// The newer layout reserves 8 bytes beyond the data: the main size at 0, the
				// tokens from 4, and the additional length at 4 + mainSize followed by the
				// additional bytes. With mainSize 7 and 3 additional bytes the array is 18 bytes
				// long and the extra data starts at 15.
				result2 = new byte[8 + (mVisitor.TokenPosition - mStartPos) + (mVisitor.AdditionalDataPosition - mAdditionalPos)];
				System.Array.Copy(mBinary, mStartPos, result2, 4, mainSize);
				if (mVisitor.AdditionalDataPosition > mAdditionalPos)
				{
					int len1 = mVisitor.AdditionalDataPosition - mAdditionalPos;
					// mStartPos is reused here as scratch for the additional-length offset;
					// PreProcess resets it before the next formula.
					mStartPos = 4 + mainSize;
					Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(result2, mStartPos, len1);
					System.Array.Copy(mBinary, mAdditionalPos, result2, 4 + mStartPos, len1);
				}
			}
			// The main size is written last, as a 16-bit value at offset 0, for both layouts.
			Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(result2, 0, (short)mainSize);
			return result2;
		}

		/// <summary>
		/// Looks at the byte after the token. If it equals 25, the token and its additional data
		/// are evaluated into a reference, and a result that is not a reference becomes
		/// RefInstance, which forces a rebuild. In every other case the fixed 6-byte token is kept
		/// as a raw binary node.
		/// </summary>
		public override bool ProcessElf()
		{
			int startPos = mVisitor.TokenPosition;
			if (mBinary[startPos + 1] == 25)
			{
				mRebuildBin = true;
				Aspose.Cells.FormulaModel.FormulaCalcNodeTable table = new Aspose.Cells.FormulaModel.FormulaCalcNodeTable(mBinary, startPos, mVisitor.AdditionalDataPosition);
				Aspose.Cells.FormulaModel.IFormulaCalcNode node = table.CalculateTable(mRelInfo);
				if (node.IsReferenceNode)
				{
					mStack.Push(Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance((Aspose.Cells.RangeReference)node.NodeValue));
				}
				else
				{
					mStack.Push(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
				}
				// The visitor still has to step over this token itself, because the table
				// calculation above only reads the bytes.
				mVisitor.ProcessElf();
			}
			else
			{
				mStack.Push(Aspose.Cells.FormulaModel.FormulaTreeNodeBinary.CreateInstance(mBinary, startPos, 6));
				mVisitor.Jump(6);
			}
			return false;
		}

		/// <summary>
		/// Arrays are always rebuilt. The node is pushed before its rows are filled; the rows still
		/// reach it because arrayData is the same array object the node holds.
		/// </summary>
		public override bool ProcessArray()
		{
			mRebuildBin = true;
			byte probabilityClass = mVisitor.Current;
			mVisitor.SkipArrayToken();
			// The dimension packs the row count in the high 32 bits and the items per row in the
			// low 32 bits, so 0x0000000200000003 gives 2 rows of 3 items.
			long dimension = mVisitor.ReadArrayDimension();
			int rc = (int)((dimension >> 32) & 4294967295L);
			int len = (int)(dimension & 4294967295L);
			Aspose.Cells.FormulaModel.IFormulaTreeNode[][] arrayData = new Aspose.Cells.FormulaModel.IFormulaTreeNode[rc][];
			PushWrappedWithSpaces(probabilityClass, new Aspose.Cells.FormulaModel.FormulaTreeNodeArray(arrayData));
			for (int i = 0; i < rc; i++)
			{
				Aspose.Cells.FormulaModel.IFormulaTreeNode[] subData = new Aspose.Cells.FormulaModel.IFormulaTreeNode[len];
				arrayData[i] = subData;
				for (int j = 0; j < len; j++)
				{
					// Items are read row by row, so they must be consumed in exactly this order to
					// keep the visitor aligned.
					Aspose.Cells.FormulaModel.IFormulaCalcNode node = mVisitor.ReadArrayItem();
					switch (node.NodeType)
					{
						case Aspose.Cells.FormulaModel.FormulaNodeType.Double:
						{
							subData[j] = Aspose.Cells.FormulaModel.FormulaTreeNodeDouble.CreateInstance(((Aspose.Cells.FormulaModel.FormulaCalcNodeDouble)node).DoubleValue);
							break;
						}
						case Aspose.Cells.FormulaModel.FormulaNodeType.Error:
						{
							subData[j] = (Aspose.Cells.FormulaModel.FormulaNodeError)node;
							break;
						}
						case Aspose.Cells.FormulaModel.FormulaNodeType.Boolean:
						{
							// Boolean items are mapped onto the shared True or False instances
							// rather than reusing the calculated node.
							subData[j] = (((Aspose.Cells.FormulaModel.FormulaNodeBoolean)node).BooleanValue ? Aspose.Cells.FormulaModel.FormulaNodeBoolean.TrueInstance : 
							                Aspose.Cells.FormulaModel.FormulaNodeBoolean.FalseInstance);
							break;
						}
						case Aspose.Cells.FormulaModel.FormulaNodeType.String:
						{
							subData[j] = Aspose.Cells.FormulaModel.FormulaTreeNodeString.CreateInstance(((Aspose.Cells.FormulaModel.FormulaCalcNodeString)node).StringValue);
							break;
						}
						case Aspose.Cells.FormulaModel.FormulaNodeType.Null:
						{
							subData[j] = Aspose.Cells.FormulaModel.FormulaTreeNodeMiss.Instance;
							break;
						}
						default:
						{
							// Any other item type is reported through OnFormulaError. The method
							// then stops with true, the same value ProcessUnknown returns, while
							// every handled token in this class returns false.
							System.Text.StringBuilder msg = new System.Text.StringBuilder();
							msg.Append("Invalid item of array[");
							msg.Append(node.NodeType);
							msg.Append(']');
							mRelInfo.OnFormulaError(msg);
							mRebuildBin = true;
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Used as the bracketed prefix of the debug message built in ProcessFunctionVar.
		/// </summary>
		internal override string HandlerTitle
		{
			get
			{
				return "FormulaCopy";
			}
		}

		/// <summary>
		/// An invalid function can't be copied verbatim, so it is rebuilt from the node tree.
		/// </summary>
		internal override void OnInvalidFunction()
		{
			mRebuildBin = true;
		}

		/// <summary>
		/// Builds a call node for a function the visitor could not identify. In the 2003 layout the
		/// arguments are popped in reverse so that the first argument lands at index 0. In the
		/// newer layout numOfArguments also counts the name node, which sits below the arguments on
		/// the stack, and that node becomes parameters[0] unless it resolves to a known function.
		/// </summary>
		internal override void ProcessUnknownFunc(int numOfArguments, int startPos)
		{
			Aspose.Cells.FormulaModel.IFormulaTreeNode[] parameters;
			if (mRelInfo.Is2003)
			{
				parameters = new Aspose.Cells.FormulaModel.IFormulaTreeNode[numOfArguments];
				for (numOfArguments--; numOfArguments > -1; numOfArguments--)
				{
					parameters[numOfArguments] = (Aspose.Cells.FormulaModel.IFormulaTreeNode)mStack.Pop();
				}
			}
			else
			{
				// One slot fewer than numOfArguments, because the last pop is the function's name
				// node rather than an argument.
				parameters = new Aspose.Cells.FormulaModel.IFormulaTreeNode[numOfArguments - 1];
				if (numOfArguments > 1)
				{
					for (numOfArguments -= 2; numOfArguments > -1; numOfArguments--)
					{
						parameters[numOfArguments] = (Aspose.Cells.FormulaModel.IFormulaTreeNode)mStack.Pop();
					}
				}
				Aspose.Cells.FormulaModel.IFormulaTreeNode node = (Aspose.Cells.FormulaModel.IFormulaTreeNode)mStack.Pop();
				// Only name nodes carrying one of these token ids are looked up by their text; any
				// other node stays as the function's first parameter.
				switch (node.TokenId)
				{
					case 35:
					case 57:
					case 67:
					case 89:
					case 99:
					case 121:
					case 248:
					{
						Aspose.Cells.FormulaModel.ExternRefPart refPart = Aspose.Cells.FormulaModel.ReferenceParser.GetExternPart(node);
						Aspose.Cells.FormulaModel.SupbookType supbookType;
						if (refPart == null)
						{
							supbookType = Aspose.Cells.FormulaModel.SupbookType.Internal;
						}
						else
						{
							supbookType = refPart.GetRefType(mRelInfo);
						}
						// An internal or add-in name whose text matches a known function is
						// converted into a normal variable-argument call. A rebuild is then
						// required because the token encoding changes.
						if (supbookType == Aspose.Cells.FormulaModel.SupbookType.Internal || supbookType == Aspose.Cells.FormulaModel.SupbookType.AddIn)
						{
							System.Text.StringBuilder sb = new System.Text.StringBuilder();
							node.ToString((char[])null, mRelInfo, sb);
							Aspose.Cells.FormulaModel.Function func = Aspose.Cells.FormulaModel.Function.GetFunction(sb.ToString());
							if (func != null)
							{
								mRebuildBin = true;
								base.ProcessFunctionVar(func, parameters);
								return;
							}
						}
						break;
					}
				}
				if (parameters.Length != 0)
				{
					Aspose.Cells.FormulaModel.IFormulaTreeNode[] parameters2 = new Aspose.Cells.FormulaModel.IFormulaTreeNode[parameters.Length + 1];
					System.Array.Copy(parameters, 0, parameters2, 1, parameters.Length);
					parameters2[0] = node;
					parameters = parameters2;
				}
				else
				{
					parameters = new Aspose.Cells.FormulaModel.IFormulaTreeNode[] { node };
				}
			}
			// The call keeps the 4 original token bytes at startPos as a binary function node,
			// with the collected parameters attached.
			mStack.Push(ProcessFunctionSpaces(Aspose.Cells.FormulaModel.FormulaTreeNodeFunction.CreateBinaryInstance(mBinary, startPos, 4, parameters)));
		}

		/// <summary>
		/// When converting 2007–2010 source to the 2003 layout, the argument count is capped at the
		/// smaller of 30 and the function's MaxParam. With 32 arguments and MaxParam 255 the cap is
		/// 30, so the last two pushed arguments are popped and discarded.
		/// </summary>
		internal override void ProcessFunctionVar(Aspose.Cells.FormulaModel.Function func, int numOfArguments)
		{
			if (mRelInfo.Is2003 && mOptions.SourceExcelVersion == Aspose.Cells.ExcelCategory.Excel2007To2010)
			{
				int maxAllowedParams = System.Math.Min(30, func.ParamProperties.MaxParam);
				if (numOfArguments > maxAllowedParams)
				{
					mRebuildBin = true;
					if (Aspose.Cells.Internal.Porting.PalDebugUtil.DebugEnabled())
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						sb.Append('[');
						sb.Append(HandlerTitle);
						sb.Append("]More parameters than allowed for function ");
						sb.Append(func.Name);
						sb.Append(": expected ");
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(maxAllowedParams));
						sb.Append(" but was ");
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(numOfArguments));
						sb.Append(". Extra parameters at tail will be omitted.");
						mRelInfo.BuildCorruptedFormulaMessage(sb);
						Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(sb.ToString());
					}
					// The last argument is on top of the stack, so popping drops arguments from
					// the tail of the list.
					for (; numOfArguments > maxAllowedParams; numOfArguments--)
					{
						mStack.Pop();
					}
				}
				// A function index of 384 or more also forces a rebuild in this conversion, even
				// when the argument count was fine.
				if (!mRebuildBin && !((int)func.Index < 384))
				{
					mRebuildBin = true;
				}
			}
			base.ProcessFunctionVar(func, numOfArguments);
		}

		/// <summary>
		/// Reads the 16-bit function index that follows the token byte, and forces a rebuild when
		/// it is 384 or more. The read is skipped once a rebuild is already pending.
		/// </summary>
		public override bool ProcessFunctionFix()
		{
			if (!mRebuildBin)
			{
				int index = System.BitConverter.ToUInt16(mBinary, mVisitor.TokenPosition + 1);
				if (!(index < 384))
				{
					mRebuildBin = true;
				}
			}
			return base.ProcessFunctionFix();
		}

		/// <summary>
		/// Revision formulas keep the name token and its additional data as raw bytes. Other
		/// formulas resolve the name index into a name node, wrapped with its token class byte.
		/// </summary>
		public override bool ProcessName()
		{
			if (mRelInfo.Revision)
			{
				int startPos = mVisitor.TokenPosition;
				int additionPos = mVisitor.AdditionalDataPosition;
				mVisitor.SkipRevisionName();
				PushBinaryWithSpaces(startPos, additionPos);
			}
			else
			{
				byte probabilityClass = mVisitor.Current;
				mVisitor.Jump();
				PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateName(mVisitor.ReadNameIndex()));
			}
			return false;
		}

		/// <summary>
		/// Same as ProcessName, except the name node also carries the extern reference index read
		/// before the name index.
		/// </summary>
		public override bool ProcessNameX()
		{
			if (mRelInfo.Revision)
			{
				int startPos = mVisitor.TokenPosition;
				int additionPos = mVisitor.AdditionalDataPosition;
				mVisitor.SkipRevisionNameX();
				PushBinaryWithSpaces(startPos, additionPos);
			}
			else
			{
				byte probabilityClass = mVisitor.Current;
				mVisitor.Jump();
				int externIndex = mVisitor.ReadExternRefIndex();
				int nameIndex = mVisitor.ReadNameIndex();
				PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateName(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance((short)externIndex), nameIndex));
			}
			return false;
		}

		/// <summary>
		/// Every reference is rebuilt. With the 2003 layout, a cell beyond row 65535 or column 255
		/// cannot be stored and becomes RefInstance.
		/// </summary>
		public override bool ProcessRef()
		{
			mRebuildBin = true;
			byte probabilityClass = mVisitor.Current;
			Aspose.Cells.RangeReference addr = mVisitor.ReadAddressA();
			if (mRelInfo.Is2003 && (addr.StartRow > 65535 || addr.StartColumn > 255))
			{
				PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
			}
			else
			{
				PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance(addr));
			}
			return false;
		}

		/// <summary>
		/// Range conversion between the grid limits. For 2003, a range beyond the small grid is an
		/// error, unless it spans whole columns (rows 0 to 1048575) or whole rows (columns 0 to
		/// 16383), which are clamped to 0..65535 and 0..255. In the other direction, ranges
		/// spanning 0..65535 or 0..255 are widened to the full new grid.
		/// </summary>
		public override bool ProcessArea()
		{
			mRebuildBin = true;
			byte probabilityClass = mVisitor.Current;
			Aspose.Cells.RangeReference rng = mVisitor.ReadRangeA();
			if (mRelInfo.Is2003)
			{
				if (rng.StartRow > 65535 || rng.StartColumn > 255)
				{
					PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
					return false;
				}
				if (rng.EndRow > 65535)
				{
					if (rng.StartRow == 0 && rng.EndRow == 1048575)
					{
						rng = rng.DeriveInstance(0, rng.StartColumn, 65535, rng.EndColumn);
					}
					else
					{
						PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
						return false;
					}
				}
				if (rng.EndColumn > 255)
				{
					if (rng.StartColumn == 0 && rng.EndColumn == 16383)
					{
						rng = rng.DeriveInstance(rng.StartRow, 0, rng.EndRow, 255);
					}
					else
					{
						PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
						return false;
					}
				}
			}
			else
			{
				if (rng.StartRow == 0 && rng.EndRow == 65535)
				{
					rng = rng.DeriveInstance(0, rng.StartColumn, 1048575, rng.EndColumn);
				}
				if (rng.StartColumn == 0 && rng.EndColumn == 255)
				{
					rng = rng.DeriveInstance(rng.StartRow, 0, rng.EndRow, 16383);
				}
			}
			PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance(rng));
			return false;
		}

		/// <summary>
		/// Reads a cell relative to BaseRow and BaseColumn. For defined names in the newer layout,
		/// a relative row offset above 32767 is moved so it keeps its distance from the last row.
		/// For example, StartRow 65000 becomes 1048575 - 535 = 1048040. Columns follow the same
		/// rule with the 127 and 16383 bounds.
		/// </summary>
		public override bool ProcessRefN()
		{
			mRebuildBin = true;
			byte probabilityClass = mVisitor.Current;
			Aspose.Cells.RangeReference addr = mVisitor.ReadAddressB(mRelInfo.BaseRow, mRelInfo.BaseColumn);
			if (mRelInfo.Is2003)
			{
				if (addr.StartRow > 65535 || addr.StartColumn > 255)
				{
					PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
					return false;
				}
			}
			else if (mRelInfo.OwnerType == Aspose.Cells.FormulaModel.FormulaOwnerType.Name)
			{
				if (!addr.AbsoluteStartRow && addr.StartRow - mRelInfo.BaseRow > 32767)
				{
					addr = addr.DeriveInstance(1048575 - (65535 - addr.StartRow), addr.StartColumn);
				}
				if (!addr.AbsoluteStartColumn && addr.StartColumn - mRelInfo.BaseColumn > 127)
				{
					addr = addr.DeriveInstance(addr.StartRow, 16383 - (255 - addr.StartColumn));
				}
			}
			PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance(addr));
			return false;
		}

		/// <summary>
		/// Combines the whole-row and whole-column clamping of ProcessArea with the relative
		/// remapping of ProcessRefN. For the 2003 layout, clamping happens before the bounds check,
		/// so a full-column range survives while other large ranges become RefInstance.
		/// </summary>
		public override bool ProcessAreaN()
		{
			mRebuildBin = true;
			byte probabilityClass = mVisitor.Current;
			Aspose.Cells.RangeReference rng = mVisitor.ReadRangeB(mRelInfo.BaseRow, mRelInfo.BaseColumn);
			if (mRelInfo.Is2003)
			{
				if (rng.StartRow == 0 && rng.EndRow == 1048575)
				{
					rng = rng.DeriveInstance(0, rng.StartColumn, 65535, rng.EndColumn);
				}
				if (rng.StartColumn == 0 && rng.EndColumn == 16383)
				{
					rng = rng.DeriveInstance(rng.StartRow, 0, rng.EndRow, 255);
				}
				if (rng.StartRow > 65535 || rng.EndRow > 65535 || rng.StartColumn > 255 || rng.EndColumn > 255)
				{
					PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
					return false;
				}
			}
			else
			{
				if (rng.StartRow == 0 && rng.EndRow == 65535)
				{
					rng = rng.DeriveInstance(0, rng.StartColumn, 1048575, rng.EndColumn);
				}
				if (rng.StartColumn == 0 && rng.EndColumn == 255)
				{
					rng = rng.DeriveInstance(rng.StartRow, 0, rng.EndRow, 16383);
				}
				// Each of the four corners is remapped separately, and only when that corner is
				// relative and its offset from the base exceeds the half range.
				if (mRelInfo.OwnerType == Aspose.Cells.FormulaModel.FormulaOwnerType.Name)
				{
					if (!rng.AbsoluteStartRow && rng.StartRow - mRelInfo.BaseRow > 32767)
					{
						rng = rng.DeriveInstance(1048575 - (65535 - rng.StartRow), rng.StartColumn, rng.EndRow, rng.EndColumn);
					}
					if (!rng.AbsoluteEndRow && rng.EndRow - mRelInfo.BaseRow > 32767)
					{
						rng = rng.DeriveInstance(rng.StartRow, rng.StartColumn, 1048575 - (65535 - rng.EndRow), rng.EndColumn);
					}
					if (!rng.AbsoluteStartColumn && rng.StartColumn - mRelInfo.BaseColumn > 127)
					{
						rng = rng.DeriveInstance(rng.StartRow, 16383 - (255 - rng.StartColumn), rng.EndRow, rng.EndColumn);
					}
					if (!rng.AbsoluteEndColumn && rng.EndColumn - mRelInfo.BaseColumn > 127)
					{
						rng = rng.DeriveInstance(rng.StartRow, rng.StartColumn, rng.EndRow, 16383 - (255 - rng.EndColumn));
					}
				}
			}
			PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance(rng));
			return false;
		}

		/// <summary>
		/// A 3D reference past the 2003 limits becomes a 3D reference error when it is absolute or
		/// when RelativeValueForReference is off. A relative one is folded back into range instead.
		/// </summary>
		public override bool ProcessRef3D()
		{
			mRebuildBin = true;
			byte probabilityClass = mVisitor.Current;
			Aspose.Cells.RangeReference addr = mVisitor.ReadAddressWithRef(mRelInfo);
			if (mRelInfo.Is2003)
			{
				if (addr.StartRow > 65535)
				{
					if (addr.AbsoluteStartRow || !mRelInfo.RelativeValueForReference)
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance((short)addr.ExternSheetIndex)));
						}
						return false;
					}
					// Folding example: StartRow 1048570 with an offset above 32767 gives 65535 -
					// (5 % 65535) = 65530. A smaller offset uses plain modulo, so 70000 becomes
					// 70000 % 65535 = 4465.
					if (addr.StartRow - mRelInfo.BaseRow > 32767)
					{
						addr = addr.DeriveInstance(65535 - (1048575 - addr.StartRow) % 65535, addr.StartColumn);
					}
					else
					{
						addr = addr.DeriveInstance(addr.StartRow % 65535, addr.StartColumn);
					}
				}
				if (addr.StartColumn > 255)
				{
					if (addr.AbsoluteStartColumn || !mRelInfo.RelativeValueForReference)
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance((short)addr.ExternSheetIndex)));
						}
						return false;
					}
					if (addr.StartColumn - mRelInfo.BaseColumn > 127)
					{
						addr = addr.DeriveInstance(addr.StartRow, 255 - (16383 - addr.StartColumn) % 255);
					}
					else
					{
						addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn % 255);
					}
				}
			}
			else if (mRelInfo.OwnerType == Aspose.Cells.FormulaModel.FormulaOwnerType.Name)
			{
				if (!addr.AbsoluteStartRow && addr.StartRow - mRelInfo.BaseRow > 32767)
				{
					addr = addr.DeriveInstance(1048575 - (65535 - addr.StartRow), addr.StartColumn);
				}
				if (!addr.AbsoluteStartColumn && addr.StartColumn - mRelInfo.BaseColumn > 127)
				{
					addr = addr.DeriveInstance(addr.StartRow, 16383 - (255 - addr.StartColumn));
				}
			}
			// In revision mode the extern sheet data is kept as raw bytes through ToRevisionRef.
			// That call must come after the address is read, because it consumes the visitor's
			// additional data.
			if (mRelInfo.Revision)
			{
				PushWithSpaces(ToRevisionRef(addr));
			}
			else
			{
				PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance(addr));
			}
			return false;
		}

		/// <summary>
		/// Applies the ProcessRef3D folding to each corner in the order start row, end row, start
		/// column, end column. Any corner that cannot be folded ends the method with a 3D reference
		/// error. A full-column or full-row span is clamped first, before any folding.
		/// </summary>
		public override bool ProcessArea3D()
		{
			mRebuildBin = true;
			byte probabilityClass = mVisitor.Current;
			Aspose.Cells.RangeReference addr = mVisitor.ReadRangeWithRef(mRelInfo);
			if (mRelInfo.Is2003)
			{
				if (addr.StartRow > 65535)
				{
					if (addr.AbsoluteStartRow || !mRelInfo.RelativeValueForReference)
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance((short)addr.ExternSheetIndex)));
						}
						return false;
					}
					if (addr.StartRow - mRelInfo.BaseRow > 32767)
					{
						addr = addr.DeriveInstance(65535 - (1048575 - addr.StartRow) % 65535, addr.StartColumn, addr.EndRow, addr.EndColumn);
					}
					else
					{
						addr = addr.DeriveInstance(addr.StartRow % 65535, addr.StartColumn, addr.EndRow, addr.EndColumn);
					}
				}
				if (addr.EndRow > 65535)
				{
					if (addr.StartRow == 0 && addr.EndRow == 1048575)
					{
						addr = addr.DeriveInstance(0, addr.StartColumn, 65535, addr.EndColumn);
					}
					else
					{
						if (addr.AbsoluteEndRow || !mRelInfo.RelativeValueForReference)
						{
							if (mRelInfo.Revision)
							{
								PushWithSpaces(ToRevisionErr3D());
							}
							else
							{
								PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance((short)addr.ExternSheetIndex)));
							}
							return false;
						}
						if (addr.EndRow - mRelInfo.BaseRow > 32767)
						{
							addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn, 65535 - (1048575 - addr.EndRow) % 65535, addr.EndColumn);
						}
						else
						{
							addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn, addr.EndRow % 65535, addr.EndColumn);
						}
					}
				}
				if (addr.StartColumn > 255)
				{
					if (addr.AbsoluteStartColumn || !mRelInfo.RelativeValueForReference)
					{
						if (mRelInfo.Revision)
						{
							PushWithSpaces(ToRevisionErr3D());
						}
						else
						{
							PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance((short)addr.ExternSheetIndex)));
						}
						return false;
					}
					if (addr.StartColumn - mRelInfo.BaseColumn > 127)
					{
						addr = addr.DeriveInstance(addr.StartRow, 255 - (16383 - addr.StartColumn) % 255, addr.EndRow, addr.EndColumn);
					}
					else
					{
						addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn % 255, addr.EndRow, addr.EndColumn);
					}
				}
				if (addr.EndColumn > 255)
				{
					if (addr.StartColumn == 0 && addr.EndColumn == 16383)
					{
						addr = addr.DeriveInstance(addr.StartRow, 0, addr.EndRow, 255);
					}
					else
					{
						if (addr.AbsoluteEndColumn || !mRelInfo.RelativeValueForReference)
						{
							if (mRelInfo.Revision)
							{
								PushWithSpaces(ToRevisionErr3D());
							}
							else
							{
								PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance((short)addr.ExternSheetIndex)));
							}
							return false;
						}
						if (addr.EndColumn - mRelInfo.BaseColumn > 127)
						{
							addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn, addr.EndRow, 255 - (16383 - addr.EndColumn) % 255);
						}
						else
						{
							addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn, addr.EndRow, addr.EndColumn % 255);
						}
					}
				}
			}
			else
			{
				// In the newer layout, whole-row and whole-column spans of the small grid are
				// widened. After that, relative corners of defined names are remapped exactly as
				// in ProcessAreaN.
				if (addr.StartRow == 0 && addr.EndRow == 65535)
				{
					addr = addr.DeriveInstance(0, addr.StartColumn, 1048575, addr.EndColumn);
				}
				if (addr.StartColumn == 0 && addr.EndColumn == 255)
				{
					addr = addr.DeriveInstance(addr.StartRow, 0, addr.EndRow, 16383);
				}
				if (mRelInfo.OwnerType == Aspose.Cells.FormulaModel.FormulaOwnerType.Name)
				{
					if (!addr.AbsoluteStartRow && addr.StartRow - mRelInfo.BaseRow > 32767)
					{
						addr = addr.DeriveInstance(1048575 - (65535 - addr.StartRow), addr.StartColumn, addr.EndRow, addr.EndColumn);
					}
					if (!addr.AbsoluteEndRow && addr.EndRow - mRelInfo.BaseRow > 32767)
					{
						addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn, 1048575 - (65535 - addr.EndRow), addr.EndColumn);
					}
					if (!addr.AbsoluteStartColumn && addr.StartColumn - mRelInfo.BaseColumn > 127)
					{
						addr = addr.DeriveInstance(addr.StartRow, 16383 - (255 - addr.StartColumn), addr.EndRow, addr.EndColumn);
					}
					if (!addr.AbsoluteEndColumn && addr.EndColumn - mRelInfo.BaseColumn > 127)
					{
						addr = addr.DeriveInstance(addr.StartRow, addr.StartColumn, addr.EndRow, 16383 - (255 - addr.EndColumn));
					}
				}
			}
			if (mRelInfo.Revision)
			{
				PushWithSpaces(ToRevisionRef(addr));
			}
			else
			{
				PushWrappedWithSpaces(probabilityClass, Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance(addr));
			}
			return false;
		}

		/// <summary>
		/// The error node is pushed first; the visitor is then told to step past the token's bytes.
		/// </summary>
		public override bool ProcessRefErr()
		{
			mRebuildBin = true;
			PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
			mVisitor.ProcessRefErr();
			return false;
		}

		public override bool ProcessAreaErr()
		{
			mRebuildBin = true;
			PushWithSpaces(Aspose.Cells.FormulaModel.FormulaNodeError.RefInstance);
			mVisitor.ProcessAreaErr();
			return false;
		}

		public override bool ProcessRefErr3D()
		{
			mRebuildBin = true;
			if (mRelInfo.Revision)
			{
				PushWithSpaces(ToRevisionErr3D());
			}
			else
			{
				// The 16-bit extern sheet index follows the token byte and is carried over into
				// the error node.
				PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance(System.BitConverter.ToInt16(mBinary, mVisitor.TokenPosition + 1))));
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
				PushWithSpaces(Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateInstance(System.BitConverter.ToInt16(mBinary, mVisitor.TokenPosition + 1))));
			}
			mVisitor.ProcessAreaErr3D();
			return false;
		}

		/// <summary>
		/// Unrecognized tokens force a rebuild, and when debugging is enabled the token byte is
		/// logged. Returning true sets this result apart from the handled tokens, which return
		/// false.
		/// </summary>
		public override bool ProcessUnknown()
		{
			mRebuildBin = true;
			if (Aspose.Cells.Internal.Porting.PalDebugUtil.DebugEnabled())
			{
				System.Text.StringBuilder msg = new System.Text.StringBuilder();
				msg.Append("[FormulaConversion]Unknown formula token[");
				msg.Append(mVisitor.Current);
				msg.Append("]");
				mRelInfo.BuildCorruptedFormulaMessage(msg);
				Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(msg.ToString());
			}
			return true;
		}

		/// <summary>
		/// Returns a fixed two-byte body. When headers are wanted, it is wrapped with the same
		/// headers FinishProcess writes: a 2-byte length of 2 for the 2003 layout, or a 4-byte
		/// header plus 4 trailing zero bytes for the newer one.
		/// </summary>
		private static byte[] DataOfInvalidFormula(Aspose.Cells.FormulaModel.FormulaParseRelInfo relInfo, bool onlyBody)
		{
			if (onlyBody)
			{
				return new byte[] { 28, 15 };
			}
			if (relInfo.Is2003)
			{
				return new byte[] { 2, 0, 28, 15 };
			}
			return new byte[] { 2, 0, 0, 0, 28, 15, 0, 0, 0, 0 };
		}

		/// <summary>
		/// Reads the string that sits addJump bytes into the additional data and re-encodes it for
		/// the target format. The original main token bytes and the skipped additional bytes are
		/// copied in front of it. The result is a binary node whose main part is the first mainSize
		/// bytes, with everything after counted as additional data.
		/// </summary>
		private static Aspose.Cells.FormulaModel.IFormulaTreeNode ConvertRevisionName(Aspose.Cells.FormulaModel.FormulaTokenVisitor visitor, bool to2003, int mainSize, int addJump)
		{
			int addPos = visitor.AdditionalDataPosition;
			visitor.JumpAdditional(addJump);
			string name = visitor.ReadString(true);
			byte[] buf = Aspose.Cells.FormulaModel.FormulaTreeNodeString.WriteAdditionalString(name, to2003, mainSize + addJump, 0);
			System.Array.Copy(visitor.FormulaData, visitor.TokenPosition, buf, 0, mainSize);
			System.Array.Copy(visitor.FormulaData, addPos, buf, mainSize, addJump);
			return Aspose.Cells.FormulaModel.FormulaTreeNodeBinary.CreateInstance(buf, 0, mainSize, mainSize, buf.Length - mainSize);
		}

		/// <summary>
		/// Wraps the revision extern bytes between the visitor's additional position before and
		/// after SkipRevisionExtern, advancing the visitor past them.
		/// </summary>
		private Aspose.Cells.FormulaModel.IFormulaTreeNode ToRevisionErr3D()
		{
			int mainEndPos = mVisitor.AdditionalDataPosition;
			mVisitor.SkipRevisionExtern();
			return Aspose.Cells.FormulaModel.ReferenceParser.CreateRefErr3D(Aspose.Cells.FormulaModel.ExternRefPart.CreateRevision(mVisitor.FormulaData, mainEndPos, mVisitor.AdditionalDataPosition - mainEndPos));
		}

		/// <summary>
		/// Same byte capture as ToRevisionErr3D, but the extern part is attached to the given range
		/// reference instead of an error.
		/// </summary>
		private Aspose.Cells.FormulaModel.IFormulaTreeNode ToRevisionRef(Aspose.Cells.RangeReference rr)
		{
			int mainEndPos = mVisitor.AdditionalDataPosition;
			mVisitor.SkipRevisionExtern();
			return Aspose.Cells.FormulaModel.ReferenceParser.CreateInstance(Aspose.Cells.FormulaModel.ExternRefPart.CreateRevision(mVisitor.FormulaData, mainEndPos, mVisitor.AdditionalDataPosition - mainEndPos), rr);
		}

		/// <summary>
		/// Rebuilds revision bytes with re-encoded strings. jumps holds (offset, length) pairs, one
		/// per string for the bytes copied before it, and a final pair for the trailing bytes. Two
		/// strings therefore give six entries.
		/// </summary>
		private Aspose.Cells.FormulaModel.IFormulaTreeNode ConvertRevisionData(int mainPos, int mainSize, int addStartPos, Aspose.Cells.Collections.IntArrayList jumps, System.Collections.ArrayList strs)
		{
			byte[][] revisedData = new byte[strs.Count][];
			int size = mainSize;
			byte[] buf;
			for (int i = 0; i < revisedData.Length; i++)
			{
				// For 2003 each string costs its encoded bytes plus 3: a 16-bit character count
				// and one flag byte. For the newer layout it is UTF-16 plus the 2-byte count, so
				// "AB" takes 6 bytes.
				if (mRelInfo.Is2003)
				{
					byte[] bd = Aspose.Cells.FormulaModel.BiffStringHelper.GetStringData((string)strs[i]);
					revisedData[i] = bd;
					size += bd.Length + 3;
				}
				else
				{
					byte[] bd = System.Text.Encoding.Unicode.GetBytes((string)strs[i]);
					revisedData[i] = bd;
					size += bd.Length + 2;
				}
				size += jumps[(i << 1) + 1];
			}
			buf = new byte[size + jumps[jumps.Count - 1]];
			System.Array.Copy(mBinary, mainPos, buf, 0, mainSize);
			size = mainSize;
			for (int i = 0; i < revisedData.Length; i++)
			{
				int mainJump = jumps[(i << 1) + 1];
				System.Array.Copy(mBinary, jumps[(i << 1)], buf, size, mainJump);
				size += mainJump;
				string str = (string)strs[i];
				byte[] bin = revisedData[i];
				size += Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(buf, size, (short)str.Length);
				if (mRelInfo.Is2003)
				{
					// The flag byte is set to 1 only when the encoded byte count differs from the
					// character count; otherwise it stays 0 from the new array.
					if (bin.Length != str.Length)
					{
						buf[size] = 1;
					}
					size++;
				}
				System.Array.Copy(bin, 0, buf, size, bin.Length);
				size += bin.Length;
			}
			// The trailing segment described by the last jumps pair is appended after the final
			// string.
			System.Array.Copy(mBinary, jumps[jumps.Count - 2], buf, size, jumps[jumps.Count - 1]);
			return Aspose.Cells.FormulaModel.FormulaTreeNodeBinary.CreateInstance(buf, 0, mainSize, mainSize, buf.Length - mainSize);
		}
	}
}
