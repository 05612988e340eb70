/*
 * Turns a stored formula's binary token stream back into formula text, acting as the handler that
 * the token visitor calls once per token. Each operand is appended to a shared StringBuilder
 * behind one placeholder separator character, and the operand's start position is pushed on a
 * stack. Operators and function calls pop those positions and rewrite the placeholders into
 * operator characters, argument separators or opening parentheses, so exactly one placeholder is
 * left at the start and it becomes the '='. Sheet, workbook and name prefixes are resolved from
 * the workbook's extern sheet and supbook lists and cached per instance. Two optional layout modes
 * exist: one keeps recorded spacing tokens and one puts nested calls on indented lines. The
 * constructor and the PreserveSpaces setter never let both be on at once.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// The stack, buffer, pending spacing values and caches are all instance fields, so a
	/// conversion must finish before the next one starts on the same instance. The name and
	/// reference caches are kept across conversions until Dispose.
	/// </summary>
	internal class FormulaBuildRelInfo : FormulaExpressionRelInfo, IFormulaTokenHandler
	{
		#region new members

		/// <summary>
		/// The workbook-only constructors fill in defaults. They use no locale and
		/// FileFormatType.Unknown, which later means the workbook's own format, and they pass
		/// is2003 as the inverse of Is2007Process.
		/// </summary>
		public FormulaBuildRelInfo(Workbook workbook, CellsProcessType processType)
			: this(workbook, processType, false, FileFormatType.Unknown)
		{
		}

		public FormulaBuildRelInfo(Workbook workbook, CellsProcessType processType, bool local)
			: this(workbook, processType, local, FileFormatType.Unknown, !workbook.Is2007Process)
		{
		}

		public FormulaBuildRelInfo(Workbook workbook, CellsProcessType processType, bool local, FileFormatType ff)
			: this(workbook, processType, local, ff, !workbook.Is2007Process)
		{
		}

		public FormulaBuildRelInfo(Worksheet sheet, CellsProcessType processType)
			: this(sheet, processType, false)
		{
		}

		/// <summary>
		/// Maps a supbook position to the number written inside "[n]" when ExportingOOML is on.
		/// Skipped supbooks keep the default 0. The array stays null for every other process type
		/// or format.
		/// </summary>
		private int[] ExportedSupbookIndices = null;
		/// <summary>
		/// Caches rendered name text. ProcessName uses int keys and ProcessNameX uses long keys. A
		/// boxed int and a boxed long never compare equal, so the two kinds cannot collide in one
		/// table.
		/// </summary>
		private Hashtable Names = null;
		/// <summary>
		/// Caches the prefix text that goes before a reference. The key ranges are described at the
		/// constructor.
		/// </summary>
		private Hashtable ExternRefs = null;
		private readonly bool ExportingOOML;
		private readonly bool DisableMacro;
		protected readonly FormulaTokenVisitor mVisitor;
		private readonly int ExternSheetCount;
		private readonly int ExternRefCount;

		/// <summary>
		/// The base setup runs first through the workbook constructor, so ResetSheet can apply the
		/// sheet-relative state on top of it.
		/// </summary>
		public FormulaBuildRelInfo(Worksheet sheet, CellsProcessType processType, bool local)
			: this(sheet.Workbook, processType, local, FileFormatType.Unknown)
		{
			this.ResetSheet(sheet);
		}

		public FormulaBuildRelInfo(Workbook workbook, CellsProcessType processType, bool local, FileFormatType ff, bool is2003)
			: base(workbook, processType, local, ff, is2003)
		{
			// The cache keys are laid out as follows: 0..ExternSheetCount-1 for extern sheet
			// entries, ExternSheetCount+sheetIndex for local sheets, and ExternRefCount for the
			// workbook-level prefix. For example, with 3 extern sheets and 4 worksheets the keys
			// are 0-2, 3-6 and 7, and they do not overlap.
			this.ExternSheetCount = this.Worksheets.ExternSheets.Count;
			this.ExternRefCount = ExternSheetCount + Worksheets.Count;
			if (Is2003)
				mVisitor = new FormulaTokenVisitor2003();
			else
				mVisitor = new FormulaTokenVisitor2007();

			// Export flags are only worked out when saving. Reading or editing never uses the
			// remapped supbook numbers or the macro blocking.
			if (processType == CellsProcessType.Saving)
			{
				bool exportingOOML = false;
				bool disableMacro = false;
				// Xlsx and Xltx turn on both ExportingOOML and DisableMacro. The macro-capable
				// formats only turn on ExportingOOML. SpreadsheetML switches IsRC on.
				switch ((ff == FileFormatType.Unknown) ? workbook.FileFormat : ff)
				{
					case FileFormatType.Xlsx:
					case FileFormatType.Xltx:
						exportingOOML = true;
						disableMacro = true;
						break;

					case FileFormatType.Xlsm:
					case FileFormatType.Xltm:
					case FileFormatType.Xlam:
						exportingOOML = true;
						break;

					case FileFormatType.SpreadsheetML:
						IsRC = true;
						break;

					default:
						break;
				}

				if (exportingOOML)
				{
					// Supbooks that are internal, or that have an empty URL where this condition
					// applies, each raise diff and are left at 0. The others get i - diff.
					// Example: [internal, url, empty url, url] gives diff 0 at i=0, then 1-0=1,
					// diff 1 at i=2, then 3-1=2. The kept supbooks are therefore numbered 1, 2 and
					// so on.
					int diff = -1;
					SupbookCollection sc = this.Worksheets.SupbookList;
					if (sc.Count > 0)
					{
						ExportedSupbookIndices = new int[sc.Count];
						for (int i = 0; i < ExportedSupbookIndices.Length; i++)
						{
							SupbookData sb = sc[i];
							if (sb.IsInternal)
							{
								diff++;
							}
							else if ((sb.Type == SupbookType.External || !Is2003) && (sb.URL == null || sb.URL.Trim() == ""))
							{
								diff++;
							}
							else
							{
								ExportedSupbookIndices[i] = i - diff;
							}
						}
					}
				}
				ExportingOOML = exportingOOML;
				DisableMacro = disableMacro;
			}
			else
			{
				ExportingOOML = false;
				DisableMacro = false;
			}

			// PreservePaddingSpaces takes priority. The indent layout is only picked when that
			// setting is off, the process is not saving, and the environment option is present.
			if (workbook.m_settings.InnerFormulaSettings.PreservePaddingSpaces)
			{
				_useIndent = false;
				_preserveSpaces = true;
				// A scratch area for spacing characters, a function name and '('. It is assembled
				// here first and then inserted into the output in one call.
				_spacesBuffer = new char[1024];
			}
			else if (processType != CellsProcessType.Saving && Constants.HasEnvironmentCellsOptions("FormulaBuildIndent"))
			{
				_useIndent = true;
				_preserveSpaces = false;
			}
			else
			{
				_useIndent = false;
				_preserveSpaces = false;
			}
		}

		internal bool UseIndent
		{
			get { return _useIndent; }
		}

		internal bool PreserveSpaces
		{
			get { return _preserveSpaces; }
			// Turning spacing on is refused while the indent layout is active, because the '+3'
			// offsets used for the unary operators and parentheses assume that every operand
			// starts with an indent marker.
			set
			{
				if (value)
				{
					if (_useIndent)
					{
						PalDebugUtil.Debug("PreserveSpaces cannot be applied together with FormulaBuildIndent option");
					}
					else
					{
						_preserveSpaces = true;
						if (_spacesBuffer == null)
							_spacesBuffer = new char[1024];
					}
				}
				else
				{
					_preserveSpaces = false;
				}
			}
		}

		/// <summary>
		/// Releases the per-instance caches and the reference to the caller's buffer after the base
		/// cleanup has run.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			this.ExportedSupbookIndices = null;
			if (this.Names != null)
			{
				this.Names.Clear();
				this.Names = null;
			}
			if (this.ExternRefs != null)
			{
				this.ExternRefs.Clear();
				this.ExternRefs = null;
			}
			this._buffer = null;
		}

		public override FormulaRelInfoType InfoType
		{
			get { return FormulaRelInfoType.Build; }
		}

		/// <summary>
		/// Forwards to the visitor, which switches the reading of names and 3D references to the
		/// revision format.
		/// </summary>
		public bool Revision
		{
			get { return mVisitor.InRevision; }
			set { mVisitor.InRevision = value; }
		}

		private string WorkbookFileName = null;
		/// <summary>
		/// Holds, for each operand still pending, the buffer position of its leading placeholder
		/// separator, stored as boxed ints.
		/// </summary>
		private readonly Stack _stack = new Stack();
		/// <summary>
		/// Spacing that is waiting to be placed before the next operand or operator. The low byte
		/// is filled from spacing types 0 and 6, and the second byte from type 1.
		/// </summary>
		private int _commonAttrSpaceValue = 0;
		/// <summary>
		/// Spacing that is waiting to be placed around parentheses. The low 16 bits (types 2 and 3)
		/// go before '(' and the high 16 bits (types 4 and 5) go before ')'.
		/// </summary>
		private int _parenAttrSpaceValue = 0;
		protected StringBuilder _buffer;
		private char[] _spacesBuffer;
		private bool _preserveSpaces;
		private readonly bool _useIndent;
		// 用于控制换行和缩进, 通常情况下缩进的程度不可能超过 255 层
		private int _origBufferLength = 0;
		/// <summary>
		/// The last local name that ProcessName resolved without using the cache.
		/// </summary>
		protected Name name;
		/// <summary>
		/// arrayRow, arrayCol and arrayDataList record the dimensions and values of the last array
		/// constant that ProcessArray built.
		/// </summary>
		protected int arrayRow;
		protected int arrayCol;
		protected ArrayList arrayDataList;

		#endregion //new members

		/// <summary>
		/// Loads the bytes into the visitor and hands the visitor back, so a caller can drive it
		/// directly or call Convert() afterwards.
		/// </summary>
		public FormulaTokenVisitor InitFormula(byte[] formula, int start, int end)
		{
			mVisitor.ResetFormula(formula, start, end);
			return mVisitor;
		}

		/// <summary>
		/// A null formula gives "". Otherwise the result goes into a fresh builder, sized to the
		/// byte length as a guess at the capacity.
		/// </summary>
		public string Convert(byte[] binary, int startPos, int endPos)
		{
			if (binary == null)
				return "";

			mVisitor.ResetFormula(binary, startPos, endPos);
			ConvertToBuffer(new StringBuilder(binary.Length));
			return _buffer.ToString();
		}

		/// <summary>
		/// Converts whatever formula the visitor already holds, for example one loaded through
		/// InitFormula.
		/// </summary>
		public string Convert()
		{
			ConvertToBuffer(new StringBuilder(mVisitor.FormulaData.Length));
			return _buffer.ToString();
		}

		public void ConvertToBuffer(byte[] binary, int startPos, int endPos, StringBuilder sb)
		{
			if (binary == null) return;

			mVisitor.ResetFormula(binary, startPos, endPos);
			ConvertToBuffer(sb);
		}

		/// <summary>
		/// Runs the visitor over every token and then checks that exactly one operand is left. If
		/// so, that operand's leading separator is replaced by '='.
		/// </summary>
		public void ConvertToBuffer(StringBuilder buffer)
		{
			_stack.Clear();
			_buffer = buffer;
			_origBufferLength = buffer.Length;
			// Visit returns true when it stopped on a token that no handler could process. Partial
			// text is kept unless nothing at all was produced.
			if (mVisitor.Visit(this))
			{
				StringBuilder msg = new StringBuilder();
				msg.Append("[FormulaBuild]Unknown formula token[");
				msg.Append(mVisitor.Current);
				msg.Append("]");
				OnCorruptedFormula(msg);
				if (buffer.Length == _origBufferLength)
					return;
			}
			else
			{
				// If tokens were left unconsumed, all text from this conversion is discarded and
				// the caller's buffer goes back to its original length.
				if (mVisitor.HasToken)
				{
					// 最后一个操作遇到了未知无法处理的 token, 终止解析, 不需要匹配栈了
					buffer.Length = this._origBufferLength;
					return;
				}

				// An empty stack means there is no expression at all, so nothing is written and
				// there is no separator to turn into '='. More than one entry is reported, but the
				// text is still finished.
				if (_stack.Count != 1)
				{
					if (_stack.Count < 1)
					{
						// 栈为空
						if (PalDebugUtil.DebugEnabled())
						{
							StringBuilder sb = new StringBuilder();
							sb.Append("[FormulaBuild]Empty formula");
							BuildCorruptedFormulaMessage(sb);
							PalDebugUtil.Debug(sb.ToString());
						}
						return;
					}
					else //多于一个元素
						OnCorruptedFormula("[FormulaBuild]More than one token in stack");
				}
			}

			// Each indent marker is '\n' followed by a char that holds the nesting depth, starting
			// at 1. The markers are replaced with visible indentation that grows with depth.
			// Example with maxIndent 3: "\n\x02" becomes "\n |" and "\n\x03" becomes "\n |  ".
			// Last of all, "\n\x01" becomes a plain "\n".
			if (_useIndent)
			{
				int maxIndent = 1;
				// The loop stops one char early, so stepping onto the depth char after '\n' always
				// stays inside the buffer.
				for (int i = this._origBufferLength; i < buffer.Length - 1; i++)
				{
					if (buffer[i] == '\n')
					{
						i++;
						if (buffer[i] > maxIndent)
							maxIndent = buffer[i];
					}
				}
				if (maxIndent > 1)
				{
					string indent = "\n";
					for (int n = 2; n <= maxIndent; n++)
					{
						indent += ((n % 2 == 0 && n != maxIndent) ? " |" : "  ");
						buffer.Replace("\n" + (char)n, indent, this._origBufferLength, buffer.Length - this._origBufferLength);
					}
				}
				buffer.Replace("\n\x0001", "\n", this._origBufferLength, buffer.Length - this._origBufferLength);
			}

			//替换掉第一个分隔符为等于号
			buffer[this._origBufferLength] = '=';
		}

		/// <summary>
		/// Pushes a new operand. The separator comes first, then any pending spacing or an indent
		/// marker, then the reference text, which the range writes itself.
		/// </summary>
		protected void ProcessReference(RangeReference rr)
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			if (_commonAttrSpaceValue != 0)
			{
				FormulaAttrSpace.ToString(_commonAttrSpaceValue, _buffer);
				_commonAttrSpaceValue = 0;
			}
			else if (_useIndent)
				_buffer.Append("\n\x0001");

			rr.ToString(_buffer, this);
		}

		/// <summary>
		/// Joins the top two operands. The right operand's position is popped and its separator is
		/// overwritten with the operator. The left operand's entry stays on the stack and now
		/// stands for the combined text. Example: ",A1,B1" with positions 0 and 3 becomes ",A1+B1"
		/// with only 0 left.
		/// </summary>
		protected void ProcessOperatorTwo(char c)
		{
			int pos = (int)_stack.Pop();
			if (_commonAttrSpaceValue != 0)
			{
				// Spacing chars are followed by the operator. The first char overwrites the
				// separator and the rest are inserted after it, so the spacing comes before the
				// operator.
				int extLen = FormulaAttrSpace.ToChars(_commonAttrSpaceValue, _spacesBuffer, 0);
				_commonAttrSpaceValue = 0;
				_spacesBuffer[extLen++] = c;
				_buffer[pos] = _spacesBuffer[0];
				_buffer.Insert(pos + 1, _spacesBuffer, 1, extLen - 1);
			}
			else if (_useIndent)
			{
				// In the indent layout the operator starts a new line at the depth of the line it
				// is on.
				_buffer[pos] = c;
				_buffer.Insert(pos, "\n\x0001");
			}
			else
				_buffer[pos] = c;

			mVisitor.Jump(1);
		}

		/// <summary>
		/// Without spacing or indent, c2 overwrites the separator and c1 is inserted in front of
		/// it. For example, "&lt;=" is made by writing '=' and then inserting '&lt;'.
		/// </summary>
		protected void ProcessOperatorTwo(char c1, char c2)
		{
			int pos = (int)_stack.Pop();
			if (_commonAttrSpaceValue != 0)
			{
				int extLen = FormulaAttrSpace.ToChars(_commonAttrSpaceValue, _spacesBuffer, 0);
				_commonAttrSpaceValue = 0;
				_spacesBuffer[extLen++] = c1;
				_spacesBuffer[extLen++] = c2;
				_buffer[pos] = _spacesBuffer[0];
				_buffer.Insert(pos + 1, _spacesBuffer, 1, extLen - 1);
			}
			else if (_useIndent)
			{
				_buffer[pos] = c2;
				_buffer.Insert(pos, "\n\x0001" + c1);
			}
			else
			{
				_buffer[pos] = c2;
				_buffer.Insert(pos, c1);
			}

			mVisitor.Jump(1);
		}

		/// <summary>
		/// Replaces the function name that starts at pos with its localized form. Leading spacing
		/// or indent markers are skipped first, so pos and len cover only the name.
		/// </summary>
		private void ProcessLocalFuncName(int pos, int len)
		{
			StringBuilder sb = this._buffer;
			if (this._preserveSpaces)
			{
				char ch = sb[pos];
				if (ch == ' ' || ch == '\n')
				{
					do
					{
						pos++;
						len--;
						ch = sb[pos];
					}
					while (ch == ' ' || ch == '\n');
				}
			}
			else if (this._useIndent)
			{
				char ch = sb[pos];
				if (ch == '\n')
				{
					// Indent markers are two chars long ('\n' plus depth), so each step moves two
					// positions.
					do
					{
						pos += 2;
						len -= 2;
						ch = sb[pos];
					}
					while (ch == '\n');
				}
			}

			// OR-ing with 0x20 lowercases ASCII letters, so the prefix test ignores case. len > 5
			// ensures the bytes read here exist.
			bool detectXlfn = len > 5 && sb[pos] == '_' && (sb[pos + 1] | (char)0x20) == 'x' && (sb[pos + 2] | (char)0x20) == 'l';
			// For a "_xlfn." prefix only the part after it is localized. For example,
			// "_xlfn.XLOOKUP" looks up "XLOOKUP" and keeps the prefix.
			if (detectXlfn && len > 6 && sb[pos + 5] == '.' && (sb[pos + 3] | (char)0x20) == 'f' && (sb[pos + 4] | (char)0x20) == 'n')
			{
				string funcName = sb.ToString(pos + 6, len - 6);
				string localFuncName = this.Workbook.Settings.GlobalizationSettings.GetLocalFunctionName(funcName);
				if (funcName != localFuncName)
				{
					PalString.Replace(sb, pos + 6, funcName.Length, localFuncName);
				}
			}
			else if (detectXlfn && sb[pos + 4] == '.' && (sb[pos + 3] | (char)0x20) == 'l')
			{
				// Handles a five-char "_xll." prefix in the same way, localizing only the text
				// after position 5.
				string funcName = sb.ToString(pos + 5, len - 5);
				string localFuncName = this.Workbook.Settings.GlobalizationSettings.GetLocalFunctionName(funcName);
				if (funcName != localFuncName)
				{
					PalString.Replace(sb, pos + 5, funcName.Length, localFuncName);
				}
			}
			else
			{
				string name = sb.ToString(pos, len);
				string localName = this.Workbook.Settings.GlobalizationSettings.GetLocalFunctionName(name);
				if (name != localName)
				{
					PalString.Replace(sb, pos, name.Length, localName);
				}
			}
		}

		/// <summary>
		/// Replaces a call with "#N/A". The extra argument positions are popped, and everything
		/// after the first argument's separator is removed, which deletes all argument text. One
		/// stack entry is left to stand for the call.
		/// </summary>
		private void ProcessInvalidFunction(int paramCount)
		{
			StringBuilder sb = _buffer;
			if (paramCount == 0)
			{
				_stack.Push(sb.Length);
				sb.Append(SeparatorParam);
			}
			else
			{
				if (paramCount > 1)
				{
					for (; paramCount > 1; paramCount--)
					{
						_stack.Pop();
					}
				}
				int pos = (int)_stack.Peek() + 1;
				sb.Remove(pos, sb.Length - pos);
			}
			_commonAttrSpaceValue = 0;
			if (_useIndent)
				sb.Append("\n\x0001");

			sb.Append("#N/A");
		}

		/// <summary>
		/// Writes a call. With no arguments it becomes a new operand. Otherwise the name and '('
		/// are inserted after the first argument's separator, and ')' is appended. The separators
		/// between the arguments stay in place as the list separators.
		/// </summary>
		protected void ProcessFunction(string funcName, int paramCount)
		{
			StringBuilder sb = _buffer;
			if (LocaleDependent)
			{
				funcName = this.Workbook.Settings.GlobalizationSettings.GetLocalFunctionName(funcName);
			}
			// A call with no arguments has nothing on the stack to take over, so it pushes its own
			// operand entry.
			if (paramCount == 0)
			{
				_stack.Push(sb.Length);
				sb.Append(SeparatorParam);
				OnNewToken();
				sb.Append(funcName);
				if (_parenAttrSpaceValue == 0)
				{
					sb.Append("()");
				}
				else
				{
					// The low half of the paren spacing goes between the name and '(', and the
					// high half goes inside the empty parentheses.
					int low = _parenAttrSpaceValue & 0xFFFF;
					if (low != 0)
						FormulaAttrSpace.ToString(low, sb);

					int high;
					// Shifting a negative int right would copy the sign bit. So bit 31 is masked
					// off and added back as 0x8000 instead. Example: 0x80010000 gives high 0x8001.
					if (_parenAttrSpaceValue < 0)
						high = 0x8000 | ((_parenAttrSpaceValue & 0x7FFF0000) >> 16);
					else
						high = _parenAttrSpaceValue >> 16;

					if (high == 0)
					{
						sb.Append("()");
					}
					else
					{
						sb.Append('(');
						FormulaAttrSpace.ToString(high, sb);
						sb.Append(')');
					}
					_parenAttrSpaceValue = 0;
				}
			}
			else
			{
				// Pops all arguments except the first. Example: three arguments ",A,B,C" at 0, 2
				// and 4 leave only 0, and inserting at 1 gives ",SUM(A,B,C)".
				if (paramCount > 1)
				{
					for (; paramCount > 1; paramCount--)
					{
						_stack.Pop();
					}
				}
				if (_useIndent)
				{
					// Raises the depth of every marker already inside the arguments before the
					// name and its own depth-1 markers are added. Nesting therefore adds one depth
					// level per call.
					int i = (int)this._stack.Peek() + 1;
					this.UpdateCallLayer(i);
					this._buffer.Insert(i, "\n\x0001" + funcName + "\n\x0001(");
					this._buffer.Append("\n\x0001)");
				}
				else if (_preserveSpaces && (_commonAttrSpaceValue != 0 || _parenAttrSpaceValue != 0))
				{
					// The common spacing, the name, the low paren spacing and '(' are assembled in
					// _spacesBuffer and inserted as a single block after the first argument's
					// separator.
					int len = 0;
					if (_commonAttrSpaceValue != 0)
					{
						len = FormulaAttrSpace.ToChars(_commonAttrSpaceValue, _spacesBuffer, 0);
						_commonAttrSpaceValue = 0;
					}
					funcName.CopyTo(0, _spacesBuffer, len, funcName.Length);
					len += funcName.Length;

					int low = _parenAttrSpaceValue & 0xFFFF;
					if (low != 0)
						len = FormulaAttrSpace.ToChars(low, _spacesBuffer, len);

					_spacesBuffer[len++] = '(';

					_buffer.Insert((int)_stack.Peek() + 1, _spacesBuffer, 0, len);

					int high;
					if (_parenAttrSpaceValue < 0)
						high = 0x8000 | ((_parenAttrSpaceValue & 0x7FFF0000) >> 16);
					else
						high = _parenAttrSpaceValue >> 16;

					if (high == 0)
					{
						_buffer.Append(')');
					}
					else
					{
						FormulaAttrSpace.ToString(high, _buffer);
						_buffer.Append(')');
					}
					_parenAttrSpaceValue = 0;
				}
				else
				{
					// Plain layout, with no spacing or indent.
					_buffer.Insert((int)_stack.Peek() + 1, funcName + "(");
					_buffer.Append(')');
				}
			}
		}

		/// <summary>
		/// Writes a structured table reference. Local tables are resolved by table id and column
		/// indices from the token. External ones are read from the visitor's additional data area.
		/// Any lookup that fails writes #REF! instead.
		/// </summary>
		internal void ProcessTable(StringBuilder buffer, bool excludeExternalRefPart)
		{
			byte[] data = mVisitor.FormulaData;
			int nameStart = mVisitor.TokenPosition;
			// If this flag bit is set in the token, the reference is written as #REF! before any
			// lookup is attempted.
			if ((data[nameStart + 5] & 0x10) != 0)
			{
				buffer.Append(ErrorToString("#REF!"));
			}
			else
			{
				// The extern sheet index is a UInt16 at offset 2. Out-of-range and null entries
				// give #REF!.
				int exSheetIdx = BitConverter.ToUInt16(data, nameStart + 2);
				if (exSheetIdx >= Worksheets.ExternSheets.Count)
				{
					buffer.Append(ErrorToString("#REF!"));
				}
				else
				{
					ExternalSheet exSheet = Worksheets.ExternSheets[exSheetIdx];
					if (exSheet == null)
					{
						buffer.Append(ErrorToString("#REF!"));
					}
					else
					{
						bool isCur = true;

						string tableName;
						byte tableType;
						int nameLength;
						string firstName = null;
						string secondName = null;
						int exAddinIndex = 0;

						// A reference is handled as external when its supbook is not the internal
						// one and either the flag bits equal 0x20 or the supbook is marked as an
						// external reference.
						int supbookIdx = exSheet.SupbookIndex;
						if (supbookIdx != Worksheets.InternalSupbook &&
							((data[nameStart + 5] & 0x30) == 0x20 ||
							Worksheets.SupbookList[supbookIdx].IsExternalRef))
						{
							isCur = false;

							if (!excludeExternalRefPart)
								buffer.Append(this.GetExternalRef(supbookIdx, SheetRefs.REF_INTERNAL, SheetRefs.REF_INTERNAL));

							// The additional data starts with a byte that says whether column
							// names follow. The next byte holds the row type in its low 5 bits.
							// Names are stored as a UInt16 char count followed by UTF-16 text.
							int pos = mVisitor.AdditionalDataPosition;
							bool hasAdditional = (data[pos] != 0); // !=0有附加資料

							tableType = (byte)(data[pos + 1] & 0x1F);
							pos += 3;
							// The char count is doubled to get the byte length that
							// Encoding.Unicode needs.
							int len = BitConverter.ToUInt16(data, pos) << 1;
							pos += 2;
							tableName = Encoding.Unicode.GetString(data, pos, len);
							pos += len;

							if (hasAdditional)
							{
								pos += 2;
								exAddinIndex = (int)data[pos];
								pos += 4;
								len = BitConverter.ToUInt16(data, pos) << 1;
								pos += 2;
								firstName = Encoding.Unicode.GetString(data, pos, len);
								pos += len;
								if (exAddinIndex == 0x02)
								{
									pos += 3;
									len = BitConverter.ToUInt16(data, pos) << 1;
									pos += 2;
									secondName = Encoding.Unicode.GetString(data, pos, len);
									pos += len;
								}
							}
							// The read position is moved past the consumed bytes, so the next
							// token that uses additional data starts reading after this one.
							mVisitor.AdditionalDataPosition = pos;
						}
						else
						{
							// In the local case the extern sheet's FirstSheet names the worksheet,
							// and the table is looked up by the Int32 id at offset 6.
							int idx = exSheet.FirstSheet;
							if (idx < 0 || idx >= Worksheets.Count)
							{
								buffer.Append(ErrorToString("#REF!"));
								return;
							}

							Worksheet tar = Worksheets[idx];
							if (!tar.HasListObject)
							{
								buffer.Append(ErrorToString("#REF!"));
								return;
							}
							ListObject table = tar.m_ListObjects.GetById(BitConverter.ToInt32(data, nameStart + 6));
							if (table == null || (data[nameStart + 5] & 0x20) != 0)
							{
								buffer.Append(ErrorToString("#REF!"));
								return;
							}

							tableName = table.DisplayName;

							// The type byte holds the column form in its low 2 bits (0 = none, 1 =
							// single, 2 = range) and the row type in the next 5 bits. Example:
							// 0x41 gives a column form of 1 and a row type of (0x41 >> 2) & 0x1F =
							// 0x10.
							tableType = data[nameStart + 4];
							exAddinIndex = tableType & 0x03;
							tableType = (byte)((tableType >> 2) & 0x1F);

							// isCur is true only when the formula's base cell lies inside this
							// table on the same sheet. It is always false for external references.
							if (!(this.Sheet != null && this.Sheet.Index == idx &&
								this.BaseRow >= table.StartRow && this.BaseRow <= table.EndRow &&
								this.BaseColumn >= table.StartColumn && this.BaseColumn <= table.EndColumn))
								isCur = false;

							if (exAddinIndex == 1)
							{
								int ti = System.BitConverter.ToUInt16(data, nameStart + 10);
								if (ti >= table.ListColumns.Count)
								{
									buffer.Append(ErrorToString("#REF!"));
									return;
								}
								firstName = secondName = table.ListColumns[ti].Name;
							}
							else if (exAddinIndex == 2)
							{
								// If the second column index is out of range, the range falls back
								// to the first column alone. Only a bad first index gives #REF!.
								int ti1 = System.BitConverter.ToUInt16(data, nameStart + 10);
								int ti2 = System.BitConverter.ToUInt16(data, nameStart + 12);
								if (ti1 >= table.ListColumns.Count)
								{
									buffer.Append(ErrorToString("#REF!"));
									return;
								}
								if (ti2 >= table.ListColumns.Count)
									ti2 = ti1;
								firstName = table.ListColumns[ti1].Name;
								secondName = table.ListColumns[ti2].Name;
							}
						}

						// Each row type writes the table name followed by a "#" item. Under
						// LocaleDependent the item comes from the globalization settings. When
						// columns are present, they follow as "[col]" or "[col]:[col]".
						switch (tableType)
						{
							// When saving, this-row references are written in the long "[#This
							// Row]" form. Otherwise the "@" form is used.
							case (byte)0x10:
								if (this.ProcessType == CellsProcessType.Saving)
								{
									buffer.Append(tableName);
									if (exAddinIndex == 0)
									{
										buffer.Append("[#This Row]");
									}
									else
									{
										buffer.Append("[[#This Row],[");
										ProcessColumnName(firstName, 0);
										if (exAddinIndex != 1)
										{
											buffer.Append("]:[");
											ProcessColumnName(secondName, 0);
										}
										buffer.Append("]]");
									}
								}
								else
								{
									//是当前表格的匿名结构化引用时不输出表格名称
									if (!isCur || exAddinIndex != 1)
										buffer.Append(tableName);

									// Example: a single column "Qty" in the formula's own table
									// gives "[@Qty]". A column range gives "T[@[A]:[B]]".
									buffer.Append('[');
									buffer.Append('@');
									if (exAddinIndex == 1)
									{
										ProcessColumnName(firstName, 2);
									}
									else if (exAddinIndex > 1)
									{
										buffer.Append('[');
										ProcessColumnName(firstName, 0);
										buffer.Append(']');
										buffer.Append(':');
										buffer.Append('[');
										ProcessColumnName(secondName, 0);
										buffer.Append(']');
									}

									buffer.Append(']');
								}
								break;

							// When the owner is a pivot source, row type 0x01 skips this case and
							// goes to the default, so no "#All" item is written.
							case (byte)0x01 when OwnerType != FormulaOwnerType.PivotSource:
								{
									buffer.Append(tableName);
									if (exAddinIndex == 0)
									{
										if (this.LocaleDependent)
										{
											buffer.Append("[#");
											buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfAll());
											buffer.Append(']');
										}
										else
											buffer.Append("[#All]");
									}
									else
									{
										if (this.LocaleDependent)
										{
											buffer.Append("[[#");
											buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfAll());
											buffer.Append("],[");
										}
										else
											buffer.Append("[[#All],[");

										ProcessColumnName(firstName, 0);
										if (exAddinIndex > 1)
										{
											buffer.Append("]:[");
											ProcessColumnName(secondName, 0);
										}
										buffer.Append("]]");
									}
									break;
								}

							// The Headers, Data and Totals cases are built the same way and differ
							// only in the item text.
							case (byte)0x02:
								buffer.Append(tableName);
								if (exAddinIndex == 0)
								{
									if (this.LocaleDependent)
									{
										buffer.Append("[#");
										buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
										buffer.Append(']');
									}
									else
										buffer.Append("[#Headers]");
								}
								else
								{
									if (this.LocaleDependent)
									{
										buffer.Append("[[#");
										buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
										buffer.Append("],[");
									}
									else
										buffer.Append("[[#Headers],[");

									ProcessColumnName(firstName, 0);
									if (exAddinIndex > 1)
									{
										buffer.Append("]:[");
										ProcessColumnName(secondName, 0);
									}
									buffer.Append("]]");
								}
								break;

							case (byte)0x04:
								buffer.Append(tableName);
								if (exAddinIndex == 0)
								{
									if (this.LocaleDependent)
									{
										buffer.Append("[#");
										buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
										buffer.Append(']');
									}
									else
										buffer.Append("[#Data]");
								}
								else
								{
									if (this.LocaleDependent)
									{
										buffer.Append("[[#");
										buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
										buffer.Append("],[");
									}
									else
										buffer.Append("[[#Data],[");

									ProcessColumnName(firstName, 0);
									if (exAddinIndex > 1)
									{
										buffer.Append("]:[");
										ProcessColumnName(secondName, 0);
									}
									buffer.Append("]]");
								}
								break;

							case (byte)0x08:
								buffer.Append(tableName);
								if (exAddinIndex == 0)
								{
									if (this.LocaleDependent)
									{
										buffer.Append("[#");
										buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
										buffer.Append(']');
									}
									else
										buffer.Append("[#Totals]");
								}
								else
								{
									if (this.LocaleDependent)
									{
										buffer.Append("[[#");
										buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
										buffer.Append("],[");
									}
									else
										buffer.Append("[[#Totals],[");

									ProcessColumnName(firstName, 0);
									if (exAddinIndex > 1)
									{
										buffer.Append("]:[");
										ProcessColumnName(secondName, 0);
									}
									buffer.Append("]]");
								}
								break;

							// The combined row types list both items. Example:
							// "T[[#Headers],[#Data],[Col]]".
							case (byte)0x06:
								buffer.Append(tableName);
								if (this.LocaleDependent)
								{
									buffer.Append("[[#");
									buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
									buffer.Append("],[#");
									buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
								}
								else
									buffer.Append("[[#Headers],[#Data");

								if (exAddinIndex > 0)
								{
									buffer.Append("],[");
									ProcessColumnName(firstName, 0);
									if (exAddinIndex > 1)
									{
										buffer.Append("]:[");
										ProcessColumnName(secondName, 0);
									}
								}
								buffer.Append("]]");
								break;

							case (byte)0x0C:
								buffer.Append(tableName);
								if (this.LocaleDependent)
								{
									buffer.Append("[[#");
									buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
									buffer.Append("],[#");
									buffer.Append(this.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
								}
								else
									buffer.Append("[[#Data],[#Totals");

								if (exAddinIndex > 0)
								{
									buffer.Append("],[");
									ProcessColumnName(firstName, 0);
									if (exAddinIndex > 1)
									{
										buffer.Append("]:[");
										ProcessColumnName(secondName, 0);
									}
								}
								buffer.Append("]]");
								break;

							// The default covers a bare table name. When saving it gets "[]".
							// Single or ranged columns use the short bracket forms.
							default:
								if (exAddinIndex == 0)
								{
									buffer.Append(tableName);
									if (this.ProcessType == CellsProcessType.Saving)
										buffer.Append("[]");
								}
								else
								{
									//是当前表格的匿名结构化引用时不输出表格名称
									if (!isCur || exAddinIndex != 1)
										buffer.Append(tableName);
									buffer.Append('[');
									if (exAddinIndex == 1)
									{
										ProcessColumnName(firstName, 1);
									}
									else
									{
										buffer.Append('[');
										ProcessColumnName(firstName, 0);
										buffer.Append("]:[");
										ProcessColumnName(secondName, 0);
										buffer.Append(']');
									}

									buffer.Append(']');
								}
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends a column name, prefixing '#', apostrophe, '@' and brackets with an apostrophe.
		/// It records whether any special char (needsSepar) or space-like char (showBracket) was
		/// seen. Depending on that and on state, it may also wrap the name in brackets.
		/// </summary>
		private void ProcessColumnName(string node, int state)
		{
			char[] cs = node.ToCharArray();
			int pos = _buffer.Length;
			bool needsSepar = false;
			bool showBracket = false;

			for (int i = 0; i < cs.Length; i++)
			{
				//分隔符保留转义
				switch (cs[i])
				{
					case '#':
					case '\'':
					case '@':
					case '[':
					case ']':
						needsSepar = true;
						showBracket = true;
						_buffer.Append('\'');
						_buffer.Append(cs[i]);
						break;
					// These punctuation chars are written unchanged but still count as special.
					case '!':
					case '"':
					case '$':
					case '%':
					case '&':
					case '(':
					case ')':
					case '+':
					case ',':
					case '-':
					case '.':
					case '/':
					case ';':
					case '<':
					case '=':
					case '>':
					case '\\':
					case '{':
					case '|':
					case '}':
					case '~':
						needsSepar = true;
						showBracket = true;
						_buffer.Append(cs[i]);
						break;
					// Space, colon and the ideographic space only make the bracketed form needed.
					case ' ':
					case ':':
					case (Char)0x3000:
						showBracket = true;
						_buffer.Append(cs[i]);
						break;
					default:
						_buffer.Append(cs[i]);
						break;
				}
			}

			//部分情况下不需要前后的'[]'
			if (state == 1)
			{
				// State 1 adds brackets only when the name has no special chars and starts or ends
				// with a space.
				if (!needsSepar && (cs[0] == ' ' || cs[cs.Length - 1] == ' '))
				{
					_buffer.Insert(pos, '[');
					_buffer.Append(']');
				}
			}
			else if (state == 2)
			{
				// State 2 adds brackets whenever any special or space-like char was seen. Example:
				// "Qty #" becomes "[Qty '#]". State 0 never adds brackets, because the caller
				// writes them itself.
				if (showBracket)
				{
					_buffer.Insert(pos, '[');
					_buffer.Append(']');
				}
			}
		}

		public static string DoubleToString(double dv, char decimalSeparator)
		{
			return NumberHelper.DoubleToAllPoints(dv, decimalSeparator, 21);
		}

		public void DoubleToString(double dv, StringBuilder sb)
		{
			sb.Append(DoubleToString(dv, DecimalSeparator));
		}

		/// <summary>
		/// Uses the localized words under LocaleDependent, and "TRUE" or "FALSE" otherwise.
		/// </summary>
		public string BooleanToString(bool bv)
		{
			if (LocaleDependent)
				return this.Workbook.Settings.GlobalizationSettings.GetBooleanValueString(bv);

			return ((bv) ? "TRUE" : "FALSE");
		}

		public string ErrorToString(string ev)
		{
			if (LocaleDependent)
				return this.Workbook.Settings.GlobalizationSettings.GetErrorValueString(ev);

			return ev;
		}

		public string ErrorToString(byte token)
		{
			if (LocaleDependent)
				return this.Workbook.Settings.GlobalizationSettings.GetErrorValueString(FormulaNodeError.GetErrorString(token));

			return FormulaNodeError.GetErrorString(token);
		}

		/// <summary>
		/// Builds the text of a name reached through an extern sheet entry. If the entry's supbook
		/// is missing or internal, the workbook's own names list is used. Otherwise the external
		/// book's name list is used.
		/// </summary>
		public string GetNameText(int refIndex, int nameIndex)
		{
			ExternalSheet exSheet = Worksheets.ExternSheets[refIndex];

			// When saving, a name whose extern sheet was deleted gives a plain "#REF!". This text
			// is not localized.
			if (exSheet == null || ProcessType == CellsProcessType.Saving && exSheet.FirstSheet == SheetRefs.REF_DELETED)
				return "#REF!";

			SupbookData sBook = null;
			if (exSheet.SupbookIndex < Worksheets.SupbookList.Count)
			{
				sBook = Worksheets.SupbookList[exSheet.SupbookIndex];
				if (sBook.IsInternal)
					sBook = null;
			}

			if (sBook == null)
			{
				if (nameIndex < 0 || nameIndex >= Worksheets.m_Names.Count)
				{
					return "#REF!";
				}

				Name cur = Worksheets.m_Names[nameIndex];
				string refText;
				// SheetIndex 0 means a global name. It gets no prefix for a chart without supbook
				// indices, "[0]!" or the workbook prefix for a local entry, and the extern prefix
				// otherwise.
				if (cur.SheetIndex == 0)
				{
					if (!UseSupbookIndex && OwnerType == FormulaOwnerType.Chart)
						//图表可以使用全局自定义名称作为数据源
						refText = "";
					else if (exSheet.FirstSheet == SheetRefs.REF_INTERNAL)
						refText = UseSupbookIndex ? "[0]!" : this.GetGlobalRefText();
					else
						refText = this.GetExternRefText(refIndex);
				}
				else
				{
					// A non-zero SheetIndex is one-based, hence the -1 when fetching the sheet
					// prefix.
					if (exSheet.FirstSheet == SheetRefs.REF_INTERNAL)
						refText = GetSheetRefText(cur.SheetIndex - 1);
					else
						refText = GetExternRefText(refIndex);
				}

				// Built-in names are localized under LocaleDependent. When saving they get the
				// "_xlnm." prefix, and otherwise they are written as is.
				if (cur.Type == NameType.BuiltIn)
				{
					if (LocaleDependent)
					{
						return refText + this.Workbook.Settings.GlobalizationSettings.GetLocalBuiltInName(cur.Props.Name);
					}
					else if (this.ProcessType == CellsProcessType.Saving)
						return refText + "_xlnm." + cur.Props.Name;
					else
						return refText + cur.Props.Name;
				}
				else
				{
					// Names that need quoting are only wrapped in apostrophes, with inner
					// apostrophes doubled, when AllowInvalidName is on.
					if (AllowInvalidName && FormulaNodeStringUtil.NeedQuoteForName(cur.Props.Name, this))
					{
						StringBuilder refNameBuf = new StringBuilder(refText.Length + cur.Props.Name.Length + 8);
						refNameBuf.Append(refText);
						refNameBuf.Append('\'');
						refNameBuf.Append(cur.Props.Name.Replace("'", "''"));
						refNameBuf.Append('\'');
						return refNameBuf.ToString();
					}
					else
						return refText + cur.Props.Name;
				}
			}
			else
			{
				// An index beyond the external name list gives "#REF!". Built-in external names
				// are localized only under LocaleDependent.
				if (nameIndex >= sBook.ExternNameList.Count)
					return "#REF!";
				else if (LocaleDependent)
				{
					ExternName ename = (ExternName)sBook.ExternNameList[nameIndex];
					return GetExternalNameText(refIndex, sBook.Type,
						ename.IsBuiltIn ? this.Workbook.Settings.GlobalizationSettings.GetLocalBuiltInName(ename.Props.Name) : ename.Props.Name);
				}
				else
					return GetExternalNameText(refIndex, sBook.Type, ((ExternName)sBook.ExternNameList[nameIndex]).Props.Name);
			}
		}

		/// <summary>
		/// Looks up the supbook type through the extern sheet entry and renders the name for that
		/// type.
		/// </summary>
		public string GetExternalNameText(int refIndex, string n)
		{
			return GetExternalNameText(refIndex, Worksheets.SupbookList[Worksheets.ExternSheets[refIndex].SupbookIndex].Type, n);
		}

		private string GetExternalNameText(int refIndex, SupbookType bt, string n)
		{
			switch (bt)
			{
				case SupbookType.External:
					{
						// When not saving, an "_xlfn." prefix on external names is stripped. Names
						// that need quoting are wrapped with doubled apostrophes, and the extern
						// prefix goes first.
						string refText = this.GetExternRefText(refIndex);
						if (this.ProcessType != CellsProcessType.Saving && n.StartsWith("_xlfn."))
						{
							return refText + n.Substring(6);
						}
						else if (!FormulaNodeStringUtil.NeedQuoteForName(n, this))
							return refText + n;
						else
						{
							StringBuilder refNameBuf = new StringBuilder(refText.Length + n.Length + 8);
							refNameBuf.Append(refText);
							refNameBuf.Append('\'');
							refNameBuf.Append(n.Replace("'", "''"));
							refNameBuf.Append('\'');
							return refNameBuf.ToString();
						}
					}

				case SupbookType.OLELink:
					{
						string exref = this.GetExternRefText(refIndex);

						if (!FormulaNodeStringUtil.NeedQuoteForName(n, this))
							return exref + n;
						else
						{
							StringBuilder refNameBuf = new StringBuilder(exref.Length + n.Length + 8);
							refNameBuf.Append(exref);
							refNameBuf.Append('\'');
							refNameBuf.Append(n.Replace("'", "''"));
							refNameBuf.Append('\'');
							return refNameBuf.ToString();
						}
					}

				// DDE names are always quoted, whatever their content.
				case SupbookType.DDELink:
					{
						string exref = this.GetExternRefText(refIndex);
						StringBuilder refNameBuf = new StringBuilder(exref.Length + n.Length + 8);
						refNameBuf.Append(exref);
						refNameBuf.Append('\'');
						refNameBuf.Append(n.Replace("'", "''"));
						refNameBuf.Append('\'');
						return refNameBuf.ToString();
					}

				// For add-in names, an "_xlfn." or "_xll." prefix is kept when saving and stripped
				// otherwise. No extern prefix is written.
				case SupbookType.AddIn:
					{
						if (n.Length > 5 && n[0] == '_' && (n[1] | 0x20) == 'x' && (n[2] | 0x20) == 'l')
						{
							if (n.Length > 6 && n[5] == '.' && (n[3] | 0x20) == 'f' && (n[4] | 0x20) == 'n')
							{
								if (this.ProcessType != CellsProcessType.Saving)
									return n.Substring(6);
								else
									return n;
							}
							else if (n[4] == '.' && (n[3] | 0x20) == 'l')
							{
								if (this.ProcessType != CellsProcessType.Saving)
									return n.Substring(5);
								else
									return n;
							}
						}

						// When saving, a name without a prefix is written bare only if it is a
						// known function below the index limit checked here. Otherwise "_xll." is
						// added in front.
						if (this.ProcessType == CellsProcessType.Saving)
						{
							Function f = Function.GetFunction(n);
							if (f != null && (int)f.Index < 485)
								return n;
							else
								return "_xll." + n;
						}
						else
							return n;
					}

				// Any other supbook type gets the name alone, quoted if needed, with no reference
				// prefix.
				default:
					{
						if (!FormulaNodeStringUtil.NeedQuoteForName(n, this))
							return n;
						else
						{
							StringBuilder refNameBuf = new StringBuilder(n.Length + 8);
							refNameBuf.Append('\'');
							refNameBuf.Append(n.Replace("'", "''"));
							refNameBuf.Append('\'');
							return refNameBuf.ToString();
						}
					}
			}
		}

		/// <summary>
		/// Returns the workbook-level prefix, built from the file name of Workbook.FileName and
		/// cached under ExternRefCount. An empty file name gives an empty prefix. A name that needs
		/// quotes becomes 'name'! with apostrophes doubled.
		/// </summary>
		private string GetGlobalRefText()
		{
			if (this.ExternRefs == null)
				this.ExternRefs = new Hashtable();
			else
			{
				string gr = (string)this.ExternRefs[this.ExternRefCount];
				if (gr != null)
					return gr;
			}

			// WorkbookFileName is computed once and then reused for the rest of the instance's
			// life.
			if (this.WorkbookFileName == null)
			{
				this.WorkbookFileName = PalPathUtil.GetFileName(Workbook.FileName);
				if (string.IsNullOrEmpty(WorkbookFileName))
				{
					this.WorkbookFileName = "";
				}
				else if (FormulaNodeStringUtil.NeedQuoteForName(WorkbookFileName, this))
				{
					StringBuilder refName = new StringBuilder(WorkbookFileName.Length + 8);
					refName.Append('\'');
					refName.Append(WorkbookFileName.Replace("'", "''"));
					refName.Append("'!");
					WorkbookFileName = refName.ToString();
				}
				else
					WorkbookFileName += "!";
			}

			ExternRefs.Add(ExternRefCount, WorkbookFileName);
			return WorkbookFileName;
		}

		/// <summary>
		/// Caches the single-sheet prefix under ExternSheetCount + sheetIndex, which is the same
		/// key GetExternRefText uses for a local single sheet.
		/// </summary>
		public string GetSheetRefText(int sheetIndex)
		{
			if (this.ExternRefs == null)
				this.ExternRefs = new Hashtable();
			else
			{
				string et = (string)this.ExternRefs[ExternSheetCount + sheetIndex];
				if (et != null)
					return et;
			}

			string newRefText = this.GetInnerRef(sheetIndex, sheetIndex);
			this.ExternRefs[this.ExternSheetCount + sheetIndex] = newRefText;
			return newRefText;
		}

		/// <summary>
		/// Caches per extern sheet index. A missing Hashtable key reads as null, which is what
		/// triggers the build.
		/// </summary>
		public string GetExternRefText(int refIndex)
		{
			if (this.ExternRefs == null)
				this.ExternRefs = new Hashtable();
			else
			{
				string refName = (string)this.ExternRefs[refIndex];
				if (refName != null)
					return refName;
			}

			string newRefName = GetExternRefText(Worksheets.ExternSheets[refIndex]);
			this.ExternRefs[refIndex] = newRefName;
			return newRefName;
		}

		public string GetExternRefText(ExternalSheet exSheet)
		{
			if (exSheet == null)
				return "#REF!";

			int supbookIndex = exSheet.SupbookIndex;
			// A supbook index past the end of the list gives "#REF!". An internal-type supbook
			// falls through to the local sheet path.
			if (supbookIndex != Worksheets.InternalSupbook)
			{
				if (supbookIndex >= Worksheets.SupbookList.Count)
					return "#REF!";
				else if (Worksheets.SupbookList[supbookIndex].Type != SupbookType.Internal)
				{
					return GetExternalRef(supbookIndex, exSheet.FirstSheet, exSheet.LastSheet);
				}
			}

			int firstSheet = exSheet.FirstSheet;
			// Sheet ranges go through GetInnerRef every time and are not cached, because the cache
			// keys only describe single sheets.
			if (firstSheet != exSheet.LastSheet)
				return GetInnerRef(firstSheet, exSheet.LastSheet);
			else
			{
				object exRef = (ExternRefs == null) ? null : ExternRefs[ExternSheetCount + firstSheet];
				if (exRef != null)
				{
					return (string)exRef;
				}

				string newRefText = GetInnerRef(firstSheet, firstSheet);
				if (this.ExternRefs == null)
					ExternRefs = new Hashtable();
				ExternRefs[this.ExternSheetCount + firstSheet] = newRefText;
				return newRefText;
			}
		}

		/// <summary>
		/// Builds "Sheet!" or "First:Last!" for local sheets. A deleted sheet gives "#REF!", the
		/// internal marker gives the workbook prefix, and an out-of-range index gives "#REF!".
		/// </summary>
		private string GetInnerRef(int sheetIndex, int endSheet)
		{
			if (sheetIndex == SheetRefs.REF_DELETED)
			{
				return "#REF!";
			}
			else if (sheetIndex == SheetRefs.REF_INTERNAL)
			{
				return GetGlobalRefText();
			}
			else if (sheetIndex >= Worksheets.Count)
			{
				return "#REF!";
			}

			StringBuilder refName = new StringBuilder();
			string sName = this.Worksheets[sheetIndex].Name;

			bool quoted;
			// When IsOD is on, a '$' is added before the sheet for name owners, and the ODS
			// quoting rule applies.
			if (this.IsOD)
			{
				if (OwnerType == FormulaOwnerType.Name)
				{
					refName.Append('$');
				}

				quoted = FormulaNodeStringUtil.NeedQuoteForOdsSheet(sName);
			}
			else
				quoted = FormulaNodeStringUtil.NeedQuoteForExcelSheet(sName, this);

			// The pair is quoted as one unit if either sheet name needs quotes, so "Jan" with "My
			// Feb" is quoted as a whole. An out-of-range end sheet is dropped and only the first
			// sheet is written.
			if (sheetIndex != endSheet && endSheet < Worksheets.Count)
			{
				string fn1 = this.Worksheets[endSheet].Name;
				if (!quoted)
				{
					if (this.IsOD)
					{
						quoted = FormulaNodeStringUtil.NeedQuoteForOdsSheet(fn1);
					}
					else
						quoted = FormulaNodeStringUtil.NeedQuoteForExcelSheet(fn1, this);
				}

				sName += ':' + fn1;
			}

			if (quoted)
				FormulaNodeStringUtil.AppendQuotedSheet(sName, refName);
			else
				refName.Append(sName);

			refName.Append('!');
			return refName.ToString();
		}

		/// <summary>
		/// Builds the external prefix in this order: an optional apostrophe, then the path, the
		/// book in brackets or the link text, then the sheet (or sheet range), a closing apostrophe
		/// and '!'.
		/// </summary>
		private string GetExternalRef(int supbookIndex, int sheetIndex, int endSheetIndex)
		{
			SupbookData sb = Worksheets.SupbookList[supbookIndex];

			string strSheet = "";
			bool quoted = false;
			StringBuilder buffer = new StringBuilder();

			// Deleted or unknown sheets are written as "#REF". The internal marker means the
			// reference is to the workbook only, so no sheet is written.
			if (sheetIndex == SheetRefs.REF_DELETED)
				strSheet = "#REF";
			else if (sheetIndex == SheetRefs.REF_INTERNAL)
				strSheet = "";
			else if (sb.SheetNamesList == null || sheetIndex < 0 || sheetIndex >= sb.SheetNamesList.Length)
				strSheet = "#REF";
			else if (this.ExportingOOML || !sb.HideSheetNameInViewFormula)
			{
				// Sheet names are shown when exporting, and also when the supbook does not hide
				// them from view formulas.
				strSheet = sb.SheetNamesList[sheetIndex];

				if (strSheet == null)
				{
					strSheet = "";
				}
				else
				{
					if (sheetIndex != endSheetIndex && endSheetIndex > -1
						&& endSheetIndex < sb.SheetNamesList.Length)
					{
						StringBuilder sbs = new StringBuilder(strSheet.Length << 1);
						sbs.Append(strSheet);
						sbs.Append(':');
						sbs.Append(sb.SheetNamesList[endSheetIndex]);
						strSheet = sbs.ToString();
					}

					// When exporting, sheets in an external name's formula are always quoted.
					// Otherwise the quoting follows the sheet rules. The opening apostrophe is
					// written before any book text, so it ends up first.
					if (this.ExportingOOML && (OwnerType == FormulaOwnerType.Name) &&
						((NameCommonInfo)Owner).External)
					{
						quoted = true;
					}
					else if (this.IsOD)
					{
						quoted = FormulaNodeStringUtil.NeedQuoteForOdsSheet(strSheet);
					}
					else
						quoted = FormulaNodeStringUtil.NeedQuoteForExcelSheet(strSheet, this);

					if (quoted)
					{
						buffer.Append('\'');
						strSheet = strSheet.Replace("'", "''");
					}
				}
			}

			// When supbook indices are in use, the book is written as "[n]". The number is the
			// remapped export index when exporting and the 1-based list position otherwise.
			// Same-type supbooks get no bracket.
			if (this.UseSupbookIndex)
			{
				if (sb.Type != SupbookType.Same)
				{
					buffer.Append('[');
					if (this.ExportingOOML)
						buffer.Append(PalFormatter.IntToStr(ExportedSupbookIndices[supbookIndex]));
					else
						buffer.Append(PalFormatter.IntToStr(supbookIndex + 1));
					buffer.Append(']');
				}
			}
			else if (sb.Type == SupbookType.DDELink || sb.Type == SupbookType.OLELink)
			{
				// DDE and OLE links are written as "first|second", and the second part is quoted
				// if needed.
				string[] arrData = sb.GetLinkedData();
				buffer.Append(arrData[0]);
				buffer.Append("|");

				if (FormulaNodeStringUtil.NeedQuoteForName(arrData[1], this))
				{
					buffer.Append('\'');
					buffer.Append(arrData[1].Replace("'", "''"));
					buffer.Append('\'');
				}
				else
					buffer.Append(arrData[1]);
			}
			else if (sb.Type != SupbookType.Same)
			{
				// When there is no URL and no sheet, an empty string is returned, so the reference
				// carries no prefix at all.
				string tempUrl = sb.GetUncodedFullURL(Workbook);
				if (string.IsNullOrEmpty(tempUrl))
				{
					if (strSheet == "")
						return "";
				}
				else
				{
					// A URL with a known path always triggers quoting. A URL with a missing path
					// is quoted only when it needs to be.
					if (quoted)
					{
						tempUrl = tempUrl.Replace("'", "''");
					}
					else if (sb.IsPathMissing)
					{
						quoted = FormulaNodeStringUtil.NeedQuoteForUrl(tempUrl, this);
						if (quoted)
						{
							buffer.Append('\'');
							tempUrl = tempUrl.Replace("'", "''");
						}
					}
					else
					{
						quoted = true;
						buffer.Append('\'');
						tempUrl = tempUrl.Replace("'", "''");
					}

					// Anything that is not an href has its forward slashes turned into
					// backslashes.
					if (!SupbookData.IsHref(tempUrl))
						tempUrl = tempUrl.Replace('/', '\\');

					if (sheetIndex == SheetRefs.REF_INTERNAL)
					{
						buffer.Append(tempUrl);
					}
					else
					{
						// The URL is split after its last '\\', ':' or '/'. Example:
						// C:\Data\Book.xlsx with sheet S1 gives 'C:\Data\[Book.xlsx]S1'!.
						int pos = Math.Max(tempUrl.LastIndexOf('\\'), tempUrl.LastIndexOf(':'));
						pos = Math.Max(tempUrl.LastIndexOf('/'), pos);
						if (pos > -1)
						{
							pos++;
							buffer.Append(tempUrl, 0, pos);
							tempUrl = tempUrl.Substring(pos);
							buffer.Append('[');
							buffer.Append(tempUrl);
							buffer.Append(']');
						}
						else if (string.IsNullOrEmpty(strSheet))
						{
							buffer.Append(tempUrl);
							if (quoted && !sb.HideSheetNameInViewFormula) //部分情况下单独引用外部工作簿可不进行转义
							{
								// Quoting is checked again for the bare book name. If it is not
								// needed, the apostrophe already written at index 0 is removed,
								// and quoted becomes false so no closing apostrophe is added.
								quoted = FormulaNodeStringUtil.NeedQuoteForName(tempUrl, this);
								if (!quoted)
									buffer.Remove(0, 1);
							}
						}
						else
						{
							buffer.Append('[');
							buffer.Append(tempUrl);
							buffer.Append(']');
						}
					}
				}
			}

			buffer.Append(strSheet);
			if (quoted)
				buffer.Append('\'');
			buffer.Append('!');

			return buffer.ToString();
		}

		/// <summary>
		/// Writes the same book number that GetExternalRef puts inside "[n]".
		/// </summary>
		public void GetExpSupId(StringBuilder sb, int supbookIndex)
		{
			if (this.ExportingOOML)
				sb.Append(PalFormatter.IntToStr(this.ExportedSupbookIndices[supbookIndex]));
			else
				sb.Append(PalFormatter.IntToStr(supbookIndex + 1));
		}

		/// <summary>
		/// Writes a prefix from a URL and a sheet name. A non-empty URL is always quoted and has
		/// its slashes turned into backslashes. Without a sheet it gives 'url'!. With neither a URL
		/// nor a sheet, nothing is written.
		/// </summary>
		public void AppendExternRef(string url, string sheetName, StringBuilder sb)
		{
			bool quoted = false;

			if (!string.IsNullOrEmpty(url))
			{
				quoted = true;
				sb.Append('\'');
				url = url.Replace("'", "''");
				url = url.Replace('/', '\\');
				if (string.IsNullOrEmpty(sheetName))
				{
					sb.Append(url);
					sb.Append("'!");
					return;
				}

				// Without a backslash, only a two-char drive such as "C:" is kept outside the
				// brackets. For example, C:Book.xlsx gives C:[Book.xlsx].
				int pos = url.LastIndexOf('\\');
				if (pos < 0)
				{
					if (url.Length > 2 && url[1] == ':')	//盘符
					{
						sb.Append(url, 0, 2);
						url = url.Substring(2);
					}
				}
				else
				{
					sb.Append(url, 0, pos);
					url = url.Substring(pos);
				}

				sb.Append('[');
				sb.Append(url);
				sb.Append(']');
			}
			else if (string.IsNullOrEmpty(sheetName))
				return;

			// When there is no URL, the sheet name alone decides the quoting, using the ODS or
			// spreadsheet rule.
			if (!quoted)
			{
				if (this.IsOD)
				{
					quoted = FormulaNodeStringUtil.NeedQuoteForOdsSheet(sheetName);
				}
				else
					quoted = FormulaNodeStringUtil.NeedQuoteForExcelSheet(sheetName, this);

				if (quoted)
					sb.Append('\'');
			}

			if (quoted)
				sheetName = sheetName.Replace("'", "''");

			sb.Append(sheetName);

			if (quoted)
				sb.Append('\'');

			sb.Append('!');
		}

		/// <summary>
		/// Logs in debug builds and returns true without writing anything or moving the visitor.
		/// </summary>
		public bool ProcessHeaderExp()
		{
			if (PalDebugUtil.DebugEnabled())
				PalDebugUtil.Debug("HeaderExp should not be used directly to build formula string");

			return true;
		}
		public bool ProcessHeaderTbl()
		{
			if (PalDebugUtil.DebugEnabled())
				PalDebugUtil.Debug("HeaderTbl should not be used directly to build formula string");

			return true;
		}

		#region ProcessOperators

		/// <summary>
		/// Each binary operator joins the top two stack operands through ProcessOperatorTwo, which
		/// also moves the visitor past the one-byte token.
		/// </summary>
		public virtual bool ProcessOprAdd()
		{
			ProcessOperatorTwo('+');
			return OK;
		}
		public virtual bool ProcessOprMinus()
		{
			ProcessOperatorTwo('-');
			return OK;
		}
		public virtual bool ProcessOprMultiply()
		{
			ProcessOperatorTwo('*');
			return OK;
		}
		public virtual bool ProcessOprDiv()
		{
			ProcessOperatorTwo('/');
			return OK;
		}
		public virtual bool ProcessOprPower()
		{
			ProcessOperatorTwo('^');
			return OK;
		}
		public virtual bool ProcessOprConcat()
		{
			ProcessOperatorTwo('&');
			return OK;
		}
		public virtual bool ProcessOprLT()
		{
			ProcessOperatorTwo('<');
			return OK;
		}
		public virtual bool ProcessOprLE()
		{
			ProcessOperatorTwo('<', '=');
			return OK;
		}
		public virtual bool ProcessOprEQ()
		{
			ProcessOperatorTwo('=');
			return OK;
		}
		public virtual bool ProcessOprGE()
		{
			ProcessOperatorTwo('>', '=');
			return OK;
		}
		public virtual bool ProcessOprGT()
		{
			ProcessOperatorTwo('>');
			return OK;
		}
		public virtual bool ProcessOprNE()
		{
			ProcessOperatorTwo('<', '>');
			return OK;
		}
		/// <summary>
		/// Intersection is written as a single space between its operands.
		/// </summary>
		public virtual bool ProcessOprIntersect()
		{
			ProcessOperatorTwo(' ');
			return OK;
		}
		/// <summary>
		/// Union is written with the argument separator, except for charts with IsOD on, which use
		/// a space.
		/// </summary>
		public virtual bool ProcessOprList()
		{
			if (this.IsOD && OwnerType == FormulaOwnerType.Chart)
			{
				ProcessOperatorTwo(' ');
			}
			else
				ProcessOperatorTwo(SeparatorParam);

			return OK;
		}
		public virtual bool ProcessOprRange()
		{
			ProcessOperatorTwo(':');
			return OK;
		}
		/// <summary>
		/// The sign is inserted right after the operand's separator and does not change the stack.
		/// In the indent layout the offset is 3, which skips the two-char marker that begins the
		/// operand.
		/// </summary>
		public virtual bool ProcessOprUplus()
		{
			if (_commonAttrSpaceValue > 0)
			{
				int extLen = FormulaAttrSpace.ToChars(_commonAttrSpaceValue, _spacesBuffer, 0);
				_spacesBuffer[extLen++] = '+';
				_buffer.Insert((int)_stack.Peek() + 1, _spacesBuffer, 0, extLen);
				_commonAttrSpaceValue = 0;
			}
			else if (_useIndent)
				_buffer.Insert((int)_stack.Peek() + 3, '+');
			else
				_buffer.Insert((int)_stack.Peek() + 1, '+');

			mVisitor.Jump(1);
			return OK;
		}
		public virtual bool ProcessOprUminus()
		{
			if (_commonAttrSpaceValue > 0)
			{
				int extLen = FormulaAttrSpace.ToChars(_commonAttrSpaceValue, _spacesBuffer, 0);
				_spacesBuffer[extLen++] = '-';
				_buffer.Insert((int)_stack.Peek() + 1, _spacesBuffer, 0, extLen);
				_commonAttrSpaceValue = 0;
			}
			else if (_useIndent)
				_buffer.Insert((int)_stack.Peek() + 3, '-');
			else
				_buffer.Insert((int)_stack.Peek() + 1, '-');

			mVisitor.Jump(1);
			return OK;
		}
		/// <summary>
		/// Wraps the top operand in parentheses. The low paren spacing goes before '(' and the high
		/// paren spacing before ')'. The operand's stack entry is left as it is.
		/// </summary>
		public virtual bool ProcessOprParen()
		{
			if (_parenAttrSpaceValue > 0)
			{
				int low = _parenAttrSpaceValue & 0xFFFF;
				if (low != 0)
				{
					int extLen = FormulaAttrSpace.ToChars(low, _spacesBuffer, 0);
					_spacesBuffer[extLen++] = '(';
					_buffer.Insert((int)_stack.Peek() + 1, _spacesBuffer, 0, extLen);
				}
				else
					_buffer.Insert((int)_stack.Peek() + 1, '(');

				int high;
				if (_parenAttrSpaceValue < 0)
					high = 0x8000 | ((_parenAttrSpaceValue & 0x7FFF0000) >> 16);
				else
					high = _parenAttrSpaceValue >> 16;
				_parenAttrSpaceValue = 0;
				if (high > 0)
					FormulaAttrSpace.ToString(high, _buffer);
			}
			else if (_useIndent)
				_buffer.Insert((int)_stack.Peek() + 3, '(');
			else
				_buffer.Insert((int)_stack.Peek() + 1, '(');

			_buffer.Append(')');
			mVisitor.Jump(1);
			return OK;
		}
		/// <summary>
		/// Appends '%' to the operand that is already on top, without pushing anything.
		/// </summary>
		public virtual bool ProcessOprPercent()
		{
			OnNewToken();
			_buffer.Append('%');
			mVisitor.Jump(1);
			return OK;
		}

		#endregion //ProcessOperators

		#region ProcessBasics

		/// <summary>
		/// A missing argument becomes an operand with no text. That leaves two separators next to
		/// each other, for example "F(A,,C)".
		/// </summary>
		public bool ProcessMiss()
		{
			_stack.Push(_buffer.Length);
			OnNewToken();
			_buffer.Append(SeparatorParam);
			mVisitor.Jump(1);
			return OK;
		}
		/// <summary>
		/// The visitor is moved past the token byte before ReadString reads the text. Inner double
		/// quotes are doubled.
		/// </summary>
		public virtual bool ProcessString()
		{
			StringBuilder sb = _buffer;
			_stack.Push(sb.Length);
			_buffer.Append(SeparatorParam);

			if (_commonAttrSpaceValue != 0)
			{
				FormulaAttrSpace.ToString(_commonAttrSpaceValue, sb);
				_commonAttrSpaceValue = 0;
			}
			else if (_useIndent)
				sb.Append("\n\x0001");

			sb.Append('"');
			mVisitor.Jump(1);
			string str = mVisitor.ReadString(false).Replace("\"", "\"\"");
			sb.Append(str);
			sb.Append('"');
			return OK;
		}
		/// <summary>
		/// Handles the extended token family, in which the byte after the token selects the
		/// subtype. Each subtype moves the visitor by its own fixed length.
		/// </summary>
		public bool ProcessElf()
		{
			int start = mVisitor.TokenPosition;
			StringBuilder sb = _buffer;
			_stack.Push(sb.Length);
			_buffer.Append(SeparatorParam);
			if (_commonAttrSpaceValue != 0)
			{
				FormulaAttrSpace.ToString(_commonAttrSpaceValue, sb);
				_commonAttrSpaceValue = 0;
			}
			else if (_useIndent)
				sb.Append("\n\x0001");

			switch (mVisitor.FormulaData[start + 1])
			{
				// Subtype 25 is a structured table reference, which is 14 bytes long.
				case 25:
					ProcessTable(sb, false);
					mVisitor.Jump(14);
					break;
				// Subtype 29 is rendered by the pivot owner from the Int32 after the subtype byte.
				// For other owner types it writes nothing.
				case 29:
					if (OwnerType == FormulaOwnerType.PivotItem)
					{
						int nameIndex = BitConverter.ToInt32(mVisitor.FormulaData, start + 2);
						((PivotCalculatedItem)Owner).ToSxNameFormula(sb, nameIndex,
							ProcessType == CellsProcessType.Saving);
					}
					else if (OwnerType == FormulaOwnerType.PivotCache)
					{
						int exParam = BitConverter.ToInt32(mVisitor.FormulaData, start + 2);
						((PivotCache)Owner).ToSxNameFormula(sb, exParam);
					}
					mVisitor.Jump(6);
					break;
				// Subtype 7 looks up a cell through the row and column in the token and writes its
				// text, or the text result of a formula in that cell. Other value types write
				// nothing.
				case 7:
					CellData camData = new CellData(
						mVisitor.FormulaData[start + 4] & 0xFF);
					camData = Sheet.Cells.Rows.CellsAccessor.ToCellData(
						BitConverter.ToUInt16(mVisitor.FormulaData, start + 2),
						camData,
						4);
					if (camData != null) //CameraProxy
					{
						if (camData.RawType == RawCellValueType.String)
						{
							sb.Append(((RefString)camData.Value).Value);
						}
						else if (camData.RawType == RawCellValueType.Formula &&
							((FormulaCell)camData.Value).RawType == RawCellValueType.String)
						{
							sb.Append((string)((FormulaCell)camData.Value).Value);
						}
					}
					mVisitor.Jump(6);
					break;
				// Subtype 6 writes the UInt16 plus one on both sides of a colon. For example, 4
				// gives "5:5".
				case 6:
					int uid = BitConverter.ToUInt16(mVisitor.FormulaData, start + 2) + 1;
					string uidStr = PalFormatter.IntToStr(uid);
					sb.Append(uidStr);
					sb.Append(':');
					sb.Append(uidStr);
					mVisitor.Jump(6);
					break;
				default:
					mVisitor.Jump(6);
					break;
			}
			return OK;
		}
		/// <summary>
		/// Reads the attribute option byte. 0x10 becomes a one-argument SUM call. 0x04 hands
		/// control to SkipAttrChoose from the token start. Spacing options are stored only when
		/// spacing is kept. Anything else is skipped.
		/// </summary>
		public virtual bool ProcessAttr()
		{
			mVisitor.Jump(1);
			byte curToken = mVisitor.Current;
			if (curToken == (byte)0x10)
			{
				ProcessFunction("SUM", 1);
				mVisitor.Jump(3);
			}
			else if (curToken == (byte)0x40 || curToken == (byte)0x41)
			{
				// When spacing is not kept, the 3-byte spacing token is skipped whole, so neither
				// spacing field changes.
				if (!_preserveSpaces)
				{
					mVisitor.Jump(3);
					return OK;
				}

				mVisitor.Jump(1);
				curToken = mVisitor.Current;
				mVisitor.Jump(1);
				// Each spacing type ORs its count into its own byte of the two pending values.
				// They are emptied again when the next token consumes them.
				switch (curToken)
				{
					case 0:
					case 6:
						_commonAttrSpaceValue |= mVisitor.Current;
						break;
					case 1:
						_commonAttrSpaceValue |= (mVisitor.Current << 8);
						break;
					case 2:
						_parenAttrSpaceValue |= mVisitor.Current;
						break;
					case 3:
						_parenAttrSpaceValue |= (mVisitor.Current << 8);
						break;
					case 4:
						_parenAttrSpaceValue |= (mVisitor.Current << 16);
						break;
					case 5:
						_parenAttrSpaceValue |= (mVisitor.Current << 24);
						break;
				}
				mVisitor.Jump(1);
			}
			else if (curToken == (byte)0x4)
			{
				mVisitor.Jump(-1);
				mVisitor.SkipAttrChoose();
			}
			else
			{
				mVisitor.Jump(3);  //ignored
			}
			return OK;
		}
		/// <summary>
		/// The error code byte follows the token and is written in its display form, localized when
		/// needed.
		/// </summary>
		public bool ProcessErr()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			mVisitor.Jump(1);
			_buffer.Append(ErrorToString(mVisitor.Current));
			mVisitor.Jump(1);
			return OK;
		}
		public virtual bool ProcessBool()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			mVisitor.Jump(1);
			_buffer.Append(BooleanToString(mVisitor.Current != (byte)0));
			mVisitor.Jump(1);
			return OK;
		}
		/// <summary>
		/// The UInt16 that follows the token is written in decimal, and the visitor moves past 1 +
		/// 2 bytes.
		/// </summary>
		public virtual bool ProcessInt()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			_buffer.Append(BitConverter.ToUInt16(mVisitor.FormulaData,
				mVisitor.TokenPosition + 1));
			mVisitor.Jump(3);
			return OK;
		}
		/// <summary>
		/// The 8-byte double that follows the token is written with the current decimal separator,
		/// and the visitor moves 9 bytes.
		/// </summary>
		public virtual bool ProcessDouble()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			DoubleToString(BitConverter.ToDouble(mVisitor.FormulaData,
				mVisitor.TokenPosition + 1), _buffer);
			mVisitor.Jump(9);
			return OK;
		}
		/// <summary>
		/// Writes an array constant. The dimensions come packed in a long, with rows in the high 32
		/// bits and columns in the low 32 bits. Each item is written and also recorded in
		/// arrayDataList.
		/// </summary>
		public virtual bool ProcessArray()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();

			mVisitor.SkipArrayToken();
			long dim = mVisitor.ReadArrayDimension();
			int row = (int)((dim >> 32) & 0xFFFFFFFFL);
			this.arrayRow = row;
			int col = (int)(dim & 0xFFFFFFFFL);
			this.arrayCol = col;

			// An array with zero rows is written as "#N/A".
			if (row == 0)
			{
				_buffer.Append("#N/A");
				return OK;
			}
			else
			{
				_buffer.Append('{');

				this.arrayDataList = new ArrayList();

				// Every item is followed by a column separator. The last one in each row is
				// overwritten with the row separator, and the very last with '}'. Example: 2×2
				// gives "{1,2;3,4}".
				for (; row > 0; row--)
				{
					for (int i = col; i > 0; i--)
					{
						IFormulaCalcNode cn = mVisitor.ReadArrayItem();
						switch (cn.NodeType)
						{
							case FormulaNodeType.Double:
								double dv = ((FormulaCalcNodeDouble)cn).DoubleValue;
								DoubleToString(dv, _buffer);
								this.arrayDataList.Add(dv);
								break;
							case FormulaNodeType.Error:
								string err = this.ErrorToString(((FormulaNodeError)cn).ErrorString);
								_buffer.Append(err);
								this.arrayDataList.Add(err);
								break;
							case FormulaNodeType.Boolean:
								bool b = ((FormulaNodeBoolean)cn).BooleanValue;
								_buffer.Append(BooleanToString(b));
								this.arrayDataList.Add(b);
								break;
							case FormulaNodeType.String:
								string cs = ((FormulaCalcNodeString)cn).StringValue.Replace("\"", "\"\"");
								_buffer.Append('"');
								_buffer.Append(cs);
								_buffer.Append('"');
								this.arrayDataList.Add(cs);
								break;
							// Null items write no text, so two separators end up next to each
							// other.
							case FormulaNodeType.Null:
								// NULL MISS
								break;
							default:
								StringBuilder err2 = new StringBuilder();
								err2.Append("Invalid item of array[");
								cn.ToString(err2, this);
								err2.Append(']');
								OnFormulaError(err2);
								break;
						}
						_buffer.Append(SeparatorArrayCols);
					}
					_buffer[_buffer.Length - 1] = SeparatorArrayRows;
				}
				_buffer[_buffer.Length - 1] = '}';
				return OK;
			}
		}
		/// <summary>
		/// Fixed-argument functions take their argument count from MinParam. An unknown function id
		/// stops the conversion with BadToken.
		/// </summary>
		public virtual bool ProcessFunctionFix()
		{
			int type = (int)BitConverter.ToUInt16(mVisitor.FormulaData,
				mVisitor.TokenPosition + 1);
			Function func = Function.GetFunction(type);
			if (func == null)
			{
				return BadToken;
			}

			// This function's display name depends on context: JIS when saving with IsOD on,
			// WIDECHAR for workbooks in the 97-2003 format, and DBCS otherwise.
			if (func.Index == FunctionIndex.WIDECHAR)
			{
				string dbcs = "DBCS";
				if (this.IsOD && this.ProcessType == CellsProcessType.Saving)
					dbcs = "JIS";
				else if (this.Workbook.FileFormat == FileFormatType.Excel97To2003)
					dbcs = "WIDECHAR";
				ProcessFunction(dbcs, 1);
				mVisitor.Jump(3);
				return OK;
			}

			// If the stack has fewer operands than the count needed, this is reported and the
			// count is cut to the stack size, so the pops that follow cannot underflow.
			int paramCount = func.ParamProperties.MinParam;
			if (_stack.Count < paramCount)
			{
				StringBuilder msg = new StringBuilder();
				msg.Append("[FormulaBuild]Need more parameters for ");
				msg.Append(func.Name);
				msg.Append(" function: expected ");
				msg.Append(PalFormatter.IntToStr(paramCount));
				msg.Append(" but was ");
				msg.Append(PalFormatter.IntToStr(_stack.Count));
				OnCorruptedFormula(msg);
				paramCount = _stack.Count;
			}
			// When DisableMacro is on, cell formulas that use functions with the 0x8000 bit or any
			// function in the listed set are rewritten to "#N/A", provided the restriction check
			// is enabled.
			if ((this.DisableMacro) && (OwnerType == FormulaOwnerType.Cell)
				&& this.Workbook.Settings.CheckExcelRestriction)
			{
				if (((int)func.Index & 0x8000) != 0)
				{
					ProcessInvalidFunction(paramCount);
				}
				else
				{
					switch (func.Index)
					{
						case FunctionIndex.GOTO:
						case FunctionIndex.GET_WORKSPACE:
						case FunctionIndex.ELSE:
						case FunctionIndex.END_IF:
						case FunctionIndex.DELETE_TOOLBAR:
						case FunctionIndex.RESET_TOOLBAR:
						case FunctionIndex.EVALUATE:
						case FunctionIndex.ENABLE_TOOL:
						case FunctionIndex.PRESS_TOOL:
							ProcessInvalidFunction(paramCount);
							break;
						default:
							ProcessFunction(func.Name, paramCount);
							break;
					}
				}
			}
			else
			{
				ProcessFunction(func.Name, paramCount);
			}
			mVisitor.Jump(3);
			return OK;
		}
		/// <summary>
		/// For variable-argument functions the token holds the argument count in one byte and the
		/// function id as a UInt16, and the visitor then moves 4 bytes.
		/// </summary>
		public virtual bool ProcessFunctionVar()
		{
			int start = mVisitor.TokenPosition;
			int paramCount = mVisitor.FormulaData[start + 1];
			int type = BitConverter.ToUInt16(mVisitor.FormulaData, start + 2);
			if (_stack.Count < paramCount)
			{
				StringBuilder msg = new StringBuilder();
				msg.Append("[FormulaBuild]Need more parameters for function[id=");
				msg.Append(PalFormatter.IntToStr(type));
				msg.Append("]: expected ");
				msg.Append(PalFormatter.IntToStr(paramCount));
				msg.Append(" but was ");
				msg.Append(PalFormatter.IntToStr(_stack.Count));
				OnCorruptedFormula(msg);
				paramCount = _stack.Count;
			}
			// Id 255 means the first operand is the function's name and the remaining operands are
			// its arguments.
			if (type == 255)
			{
				StringBuilder buffer = _buffer;
				// With no real arguments, "(" is added after the name and ")" is added at the end,
				// giving NAME().
				if (paramCount == 1)
				{
					if (LocaleDependent)
					{
						int prevPos = (int)this._stack.Peek() + 1;
						this.ProcessLocalFuncName(prevPos, buffer.Length - prevPos);
					}

					buffer.Append('(');
				}
				else
				{
					int pos;
					if (paramCount == 2)
					{
						pos = (int)_stack.Pop();
						if (!(this.ProcessType == CellsProcessType.Saving))
						{
							int prevPos = (int)this._stack.Peek() + 1;
							// When not saving, a SINGLE call (bare or with a prefix ending in '.')
							// collapses to "@arg". Example: ",_xlfn.SINGLE,A1" becomes ",@A1".
							if (((pos - prevPos == 6) || (pos - prevPos > 6 && buffer[pos - 7] == '.'))
								&& PalString.EqualsIgnoreCase(Function.RemovePrefix(buffer, prevPos, pos - prevPos), "SINGLE"))
							{
								//导出时自动处理SINGLE函数的问题
								PalString.Replace(buffer, prevPos, pos - prevPos + 1, "@");
								mVisitor.Jump(4);
								return OK;
							}
							else if ((pos - prevPos == 11 || (pos - prevPos > 11 && buffer[pos - 12] == '.'))
									&& PalString.EqualsIgnoreCase(Function.RemovePrefix(buffer, prevPos, pos - prevPos), "ANCHORARRAY"))
							{
								//导出时自动处理ANCHORARRAY函数的问题
								PalString.Replace(buffer, prevPos, pos - prevPos + 1, "");
								// An ANCHORARRAY call drops the name and its separator and then
								// appends '#', so the argument A1 becomes "A1#".
								buffer.Append('#');
								mVisitor.Jump(4);
								return OK;
							}
							else if (pos > 0 && buffer[pos - 1] == '?')
							{
								// A name ending in '?' returns true instead of OK, and the token
								// is not consumed.
								return true;
							}
						}
						else if (pos > 0 && buffer[pos - 1] == '?')
						{
							return true;
						}
					}
					else
					{
						// Pops all arguments except the first. pos then marks the separator
						// between the name and the first argument.
						for (; paramCount > 2; paramCount--)
						{
							this._stack.Pop();
						}

						pos = (int)this._stack.Pop();
						// A '?' name gives up in the same way when saving with supbook indices,
						// unless the format is Xlsb.
						if (pos > 0 && this.ProcessType == CellsProcessType.Saving && buffer[pos - 1] == '?' && this.UseSupbookIndex && this.FileFormat != FileFormatType.Xlsb)
						{
							return true;
						}
					}

					// The separator after the name becomes '('. Example: ",MYFN,A1,B2" becomes
					// ",MYFN(A1,B2" and, after ')' is appended, ",MYFN(A1,B2)".
					buffer[pos] = '(';
					if (this._useIndent)
					{
						buffer.Insert(pos, "\n\x0001");
						pos += 2;
						UpdateCallLayer(pos);
					}

					if (this.LocaleDependent)
					{
						int prevPos = (int)this._stack.Peek() + 1;
						this.ProcessLocalFuncName(prevPos, pos - prevPos);
					}
				}

				// Pending common spacing is inserted at the start of the name. Pending spacing
				// from the high half is written before ')'.
				if (_commonAttrSpaceValue != 0)
				{
					int extLen = FormulaAttrSpace.ToChars(_commonAttrSpaceValue, _spacesBuffer, 0);
					_commonAttrSpaceValue = 0;
					buffer.Insert((int)_stack.Peek() + 1, _spacesBuffer, 0, extLen);
				}
				// -65536 is the mask 0xFFFF0000, so this branch only runs when spacing for the
				// closing parenthesis is pending.
				if ((_parenAttrSpaceValue & -65536) != 0)
				{
					int high;
					if (_parenAttrSpaceValue < 0)
						high = 0x8000 | ((_parenAttrSpaceValue & 0x7FFF0000) >> 16);
					else
						high = _parenAttrSpaceValue >> 16;
					_parenAttrSpaceValue = 0;
					FormulaAttrSpace.ToString(high, buffer);
				}
				if (this._useIndent && paramCount > 1)
				{
					buffer.Append("\n\x0001)");
				}
				else
					buffer.Append(')');
			}
			else
			{
				//禁用宏，确保转换后的工作簿不会含有宏
				if ((this.DisableMacro) && (OwnerType == FormulaOwnerType.Cell)
					&& this.Workbook.Settings.CheckExcelRestriction)
				{
					// The same macro blocking is applied here, but it is checked against the raw
					// ids: the 0x8000 bit, the listed ids, and ids with no known function.
					if ((type & 0x8000) != 0)
					{
						ProcessInvalidFunction(paramCount);
					}
					else
					{
						switch (type)
						{
							case 54:
							case 55:
							case 84:
							case 145:
							case 146:
							case 147:
							case 149:
							case 150:
							case 151:
							case 152:
							case 153:
							case 154:
							case 155:
							case 156:
							case 157:
							case 158:
							case 159:
							case 161:
							case 185:
							case 187:
							case 188:
							case 224:
							case 226:
							case 248:
							case 251:
							case 253:
							case 258:
							case 259:
							case 260:
							case 262:
							case 263:
							case 264:
							case 267:
								ProcessInvalidFunction(paramCount);
								break;
							default:
								Function func = Function.GetFunction(type);
								if (func == null)
								{
									ProcessInvalidFunction(paramCount);
								}
								else
								{
									ProcessFunction(func.Name, paramCount);
								}
								break;
						}
					}
				}
				else
				{
					// When saving, an unknown id becomes "#N/A". Otherwise it is written as MACRO
					// when the 0x8000 bit is set, and as UNKNOWN when it is not.
					Function func = Function.GetFunction(type);
					if (func == null)
					{
						if (this.ProcessType == CellsProcessType.Saving)
						{
							ProcessInvalidFunction(paramCount);
						}
						else if ((type & 0x8000) != 0)
						{
							ProcessFunction("MACRO", paramCount);
						}
						else
						{
							ProcessFunction("UNKNOWN", paramCount);
						}
					}
					else
					{
						ProcessFunction(func.Name, paramCount);
					}
				}
			}
			mVisitor.Jump(4);
			return OK;
		}
		/// <summary>
		/// Writes a local name. The rendered text is cached by index, so a name that appears more
		/// than once is resolved only once per instance.
		/// </summary>
		public virtual bool ProcessName()
		{
			StringBuilder sb = _buffer;
			_stack.Push(sb.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			if (mVisitor.InRevision)
			{
				mVisitor.ReadRevisionName(sb, this);
			}
			else
			{
				mVisitor.Jump();
				int nameIndex = mVisitor.ReadNameIndex();

				object text;
				// Cached text is written straight away. In that case the name field is not
				// updated.
				if (Names == null)
					Names = new Hashtable();
				else
				{
					text = Names[nameIndex];
					if (text != null)
					{
						sb.Append(text);
						return OK;
					}
				}

				// An index outside the names list gives "#NAME?", and that result is cached as
				// well.
				if (nameIndex < 0 || nameIndex >= Worksheets.m_Names.Count)
					text = ErrorToString("#NAME?");
				else
				{
					name = Worksheets.m_Names[nameIndex];
					string nameString = name.Props.Name;
					if (name.Type == NameType.BuiltIn)
					{
						if (LocaleDependent)
						{
							nameString = this.Workbook.Settings.GlobalizationSettings.GetLocalBuiltInName(nameString);
						}
						else if (this.ProcessType == CellsProcessType.Saving)
							nameString = "_xlnm." + nameString;
					}
					else
					{
						//还原导出时添加的转换前缀
						if (this.ProcessType != CellsProcessType.Saving)
						{
							// When not saving, export prefixes are stripped. Example:
							// "_xlfn._xlws.SORT" becomes "SORT", and "_xlpm.x" becomes "x".
							if (nameString.StartsWith("_xlfn."))
							{
								nameString = nameString.Substring(6);
								if (nameString.StartsWith("_xlws."))
									nameString = nameString.Substring(6);
							}
							else if (nameString.StartsWith("_xlpm."))
								nameString = nameString.Substring(6);
						}

						if (AllowInvalidName && FormulaNodeStringUtil.NeedQuoteForName(nameString, this))
						{
							StringBuilder buf = new StringBuilder(nameString.Length + 8);
							buf.Append('\'');
							buf.Append(nameString.Replace("'", "''"));
							buf.Append('\'');
							nameString = buf.ToString();
						}
					}
					text = nameString;
				}
				// Add is safe here because this point is only reached when the key was missing.
				Names.Add(nameIndex, text);
				sb.Append(text);
			}
			return OK;
		}
		/// <summary>
		/// ProcessRef and ProcessArea read absolute addresses. The N variants below read them
		/// relative to BaseRow and BaseColumn.
		/// </summary>
		public virtual bool ProcessRef()
		{
			ProcessReference(mVisitor.ReadAddressA());
			return OK;
		}
		public virtual bool ProcessArea()
		{
			ProcessReference(mVisitor.ReadRangeA());
			return OK;
		}
		public bool ProcessMemArea()
		{
			mVisitor.ProcessMemArea();
			return OK;
		}
		public bool ProcessMemErr()
		{
			mVisitor.ProcessMemErr();
			return OK;
		}
		public bool ProcessMemNo()
		{
			mVisitor.ProcessMemNo();
			return OK;
		}
		public bool ProcessMemFunc()
		{
			mVisitor.ProcessMemFunc();
			return OK;
		}
		public bool ProcessRefErr()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			_buffer.Append(ErrorToString("#REF!"));
			mVisitor.ProcessRefErr();
			return OK;
		}
		public bool ProcessAreaErr()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			_buffer.Append(ErrorToString("#REF!"));
			mVisitor.ProcessAreaErr();
			return OK;
		}
		public bool ProcessRefN()
		{
			ProcessReference(mVisitor.ReadAddressB(this.BaseRow, this.BaseColumn));
			return OK;
		}
		public bool ProcessAreaN()
		{
			ProcessReference(mVisitor.ReadRangeB(this.BaseRow, this.BaseColumn));
			return OK;
		}
		public bool ProcessMemAreaN()
		{
			mVisitor.ProcessMemAreaN();
			return OK;
		}
		public bool ProcessMemNoN()
		{
			mVisitor.ProcessMemNoN();
			return OK;
		}
		/// <summary>
		/// Writes a name reached through an extern sheet entry, cached under a key that combines
		/// both indices.
		/// </summary>
		public bool ProcessNameX()
		{
			StringBuilder sb = _buffer;
			_stack.Push(sb.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			if (mVisitor.InRevision)
			{
				mVisitor.ReadRevisionNameX(sb, this);
			}
			else
			{
				mVisitor.Jump();
				int refIndex = mVisitor.ReadExternRefIndex();
				int nameIndex = mVisitor.ReadNameIndex();
				// The key keeps refIndex in the high 32 bits and nameIndex in the low 32. Example:
				// ref 2, name 5 gives 0x0000000200000005.
				long key = (((long)refIndex) << 32) | (long)nameIndex;

				object text;
				if (Names == null)
					Names = new Hashtable();
				else
				{
					text = Names[key];
					if (text != null)
					{
						sb.Append(text);
						return OK;
					}
				}
				text = GetNameText(refIndex, nameIndex);

				Names.Add(key, text);
				sb.Append(text);
			}
			return OK;
		}
		/// <summary>
		/// In revision mode the extern part is read and written directly. Two bytes are skipped,
		/// and then the address is read. Outside revision mode the visitor resolves the sheet
		/// through this instance.
		/// </summary>
		public virtual bool ProcessRef3D()
		{
			if (mVisitor.InRevision)
			{
				StringBuilder sb = _buffer;
				_stack.Push(sb.Length);
				_buffer.Append(SeparatorParam);
				if (_commonAttrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_commonAttrSpaceValue, sb);
					_commonAttrSpaceValue = 0;
				}
				else if (_useIndent)
					sb.Append("\n\x0001");

				mVisitor.ReadRevisionExtern(sb, this);
				mVisitor.Jump(2);
				mVisitor.ReadAddressA().ToString(sb, this);
			}
			else
				ProcessReference(mVisitor.ReadAddressWithRef(this));
			return OK;
		}
		public virtual bool ProcessArea3D()
		{
			if (mVisitor.InRevision)
			{
				StringBuilder sb = _buffer;
				_stack.Push(sb.Length);
				_buffer.Append(SeparatorParam);
				if (_commonAttrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_commonAttrSpaceValue, sb);
					_commonAttrSpaceValue = 0;
				}
				else if (_useIndent)
					sb.Append("\n\x0001");

				mVisitor.ReadRevisionExtern(sb, this);
				mVisitor.Jump(2);
				mVisitor.ReadRangeA().ToString(sb, this);
			}
			else
				ProcessReference(mVisitor.ReadRangeWithRef(this));
			return OK;
		}
		/// <summary>
		/// Writes "prefix!#REF!". When saving, an entry that is null or points to an error sheet
		/// gives "#REF!" with no prefix.
		/// </summary>
		public bool ProcessRefErr3D()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			if (mVisitor.InRevision)
			{
				// InRevision is switched off while the visitor processes the token and switched
				// back on afterwards, before the revision extern text is read.
				mVisitor.InRevision = false;
				mVisitor.ProcessRefErr3D();
				mVisitor.InRevision = true;
				mVisitor.ReadRevisionExtern(_buffer, this);
				_buffer.Append(ErrorToString("#REF!"));
				return OK;
			}

			int refIndex = BitConverter.ToUInt16(mVisitor.FormulaData,
				mVisitor.TokenPosition + 1);
			mVisitor.ProcessRefErr3D();

			// Excel 2007 格式检查引用合法性
			if (this.ProcessType == CellsProcessType.Saving)
			{
				ExternalSheet sc = Worksheets.ExternSheets[refIndex];
				if (sc == null || sc.IsErrorSheet(Worksheets))
				{
					_buffer.Append(ErrorToString("#REF!"));
					return OK;
				}
			}

			_buffer.Append(GetExternRefText(refIndex));
			_buffer.Append(ErrorToString("#REF!"));
			return OK;
		}
		public bool ProcessAreaErr3D()
		{
			_stack.Push(_buffer.Length);
			_buffer.Append(SeparatorParam);
			OnNewToken();
			if (mVisitor.InRevision)
			{
				mVisitor.ProcessAreaErr3D();
				mVisitor.ReadRevisionExtern(_buffer, this);
				_buffer.Append(ErrorToString("#REF!"));
				return OK;
			}

			int refIndex = BitConverter.ToUInt16(mVisitor.FormulaData,
				mVisitor.TokenPosition + 1);
			mVisitor.ProcessAreaErr3D();
			// Excel 2007 格式检查引用合法性
			if (this.ProcessType == CellsProcessType.Saving)
			{
				ExternalSheet sc = Worksheets.ExternSheets[refIndex];
				// The area form, when saving, rejects only entries that are null or whose first
				// sheet was deleted.
				if (sc == null || sc.FirstSheet == SheetRefs.REF_DELETED)
				{
					_buffer.Append(ErrorToString("#REF!"));
					return OK;
				}
			}

			_buffer.Append(GetExternRefText(refIndex));
			_buffer.Append(ErrorToString("#REF!"));
			return OK;
		}
		/// <summary>
		/// Returning BadToken makes Visit report failure, and ConvertToBuffer then handles the
		/// partial output.
		/// </summary>
		public bool ProcessUnknown()
		{
			return BadToken;
		}

		#endregion //ProcessBasics

		#region Unwrapped Methods
		/// <summary>
		/// Any pending common spacing is written before the token. Otherwise, in the indent layout,
		/// a depth-1 marker is written.
		/// </summary>
		private void OnNewToken()
		{
			if (_commonAttrSpaceValue != 0)
			{
				FormulaAttrSpace.ToString(_commonAttrSpaceValue, _buffer);
				_commonAttrSpaceValue = 0;
			}
			else if (_useIndent)
				_buffer.Append("\n\x0001");
		}

		/// <summary>
		/// Raises the depth char after every '\n' from fromPos to the end by one, skipping over the
		/// depth char itself. Example: "\n\x01A" becomes "\n\x02A".
		/// </summary>
		private void UpdateCallLayer(int fromPos)
		{
			StringBuilder sb = this._buffer;
			while (fromPos < sb.Length)
			{
				if (sb[fromPos] == '\n')
				{
					sb[fromPos + 1] = (char)(sb[fromPos + 1] + 1);
					fromPos++;
				}
				fromPos++;
			}
		}

		#endregion //Unwrapped_Members

		#region 缩进管理相关
		/// <summary>
		/// _indentBuffer and _indentSize hold the current indent text for AppendIndent, two chars
		/// per level.
		/// </summary>
		private char[] _indentBuffer = null;
		private int _indentSize = 0;

		/// <summary>
		/// 增加格式化缩进的长度
		/// </summary>
		internal void IncreaseIndent()
		{
			if (!_useIndent) return;
			if (_indentSize == 0)
			{
				if (_indentBuffer == null)
					_indentBuffer = new char[128];
			}
			else if (_indentSize == this._indentBuffer.Length)
			{
				char[] newB = new char[this._indentSize + 64];
				System.Array.Copy(this._indentBuffer, 0, newB, 0, this._indentSize);
				this._indentBuffer = newB;
			}
			this._indentBuffer[_indentSize++] = ' ';
			// The index is taken before the increment and the right-hand side is read after it. So
			// the first level writes " |" (size 2, 2%4 is not 0) and the second writes "  " (size
			// 4). The buffer starts at 128 chars and grows by 64 when full.
			this._indentBuffer[_indentSize++] = (_indentSize % 4 == 0) ? ' ' : '|';
		}

		/// <summary>
		/// 缩短格式化缩进的长度
		/// </summary>
		internal void DecreaseIndent()
		{
			if (!_useIndent) return;
			// Removes one level of two chars. Nothing here stops it at zero, so calls must stay
			// paired with IncreaseIndent.
			_indentSize -= 2;
		}

		/// <summary>
		/// 重置格式化缩进的长度
		/// </summary>
		internal void ResetIndent()
		{
			this._indentSize = 0;
		}

		/// <summary>
		/// 追加格式化输出的换行符及缩进字符
		/// </summary>
		/// <param name="sb"></param>
		internal void AppendIndent(StringBuilder sb)
		{
			// Writes a newline followed by the current indent. It does nothing unless the indent
			// layout is on.
			if (!_useIndent) return;
			sb.Append('\n');
			if (_indentSize > 0)
				sb.Append(_indentBuffer, 0, _indentSize);
		}
		#endregion
	}
}
