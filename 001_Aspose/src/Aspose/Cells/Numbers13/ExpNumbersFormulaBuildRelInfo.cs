/*
 * Converts a spreadsheet formula's token stream into a postfix array of calculation-engine AST
 * node messages, appending protobuf node messages as the base visitor walks the tokens. Most
 * Process overrides pair the base class's handling of a token with an Add_ helper. That helper
 * locates the node array inside formulaNode by _startFormulaKey, appends the node, then refreshes
 * cached sizes from the array up to the tree root. Operands are appended before the operator or
 * function that consumes them. The second constructor switches to conditional-format mode: number,
 * string and function tokens then append predicate arguments and standalone formula messages to
 * message, shaped by formatCondition and the mode flags.
 */
using System;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Protobufs;
using Aspose.Cells.CellsSs;


namespace Aspose.Cells.Numbers13
{
	/// <summary>
	/// Every override returns false. Node building happens as a side effect on formulaNode in
	/// cell-formula mode, or on message in conditional-format mode.
	/// </summary>
	internal class ExpNumbersFormulaBuildRelInfo : FormulaBuildRelInfo
	{
		private readonly System.Collections.Stack _stack = new System.Collections.Stack();

		/// <summary>
		/// Message tree of the exported formula. The node array sits at
		/// _children[1]._value.mesgs[_startFormulaKey - 1].mesgs[0].mesgs[0], and
		/// MessageTreeNode.ReCalculateSize runs on this root after each append. Only the first
		/// constructor sets it.
		/// </summary>
		private MessageTreeNode formulaNode;

		/// <summary>
		/// Cell that owns the formula. Its Row and Column are subtracted from referenced
		/// coordinates to produce relative offsets. Only the first constructor sets it.
		/// </summary>
		private Cell formualCell;

		/// <summary>
		/// Looked up again at the start of each Add_ method that writes into formulaNode. Between
		/// calls it holds only the result of the last lookup.
		/// </summary>
		private StandardMessage AST_node_array;

		/// <summary>
		/// One-based position of this formula within the message list of formulaNode's second
		/// child. Every lookup subtracts 1 before indexing.
		/// </summary>
		private int _startFormulaKey;

		/// <summary>
		/// Chooses where output goes. When false, nodes go into formulaNode. When true,
		/// Add_AST_FUNC_nodes, Add_AST_Number_nodes, Add_AST_String_nodes and both operator
		/// overloads branch away from it, and the negation helper returns at once.
		/// </summary>
		private bool isConditionalFormat;

		/// <summary>
		/// Only matters in conditional-format mode. When true, a single formula message with field
		/// number 1 is written. When false, two predicate arguments are written (field numbers 5
		/// and 6), followed by a formula with field number 7.
		/// </summary>
		internal bool isConditionalFormatPivot;

		/// <summary>
		/// Receiver of conditional-format output. Predicate arguments and formula messages are
		/// appended to its message list in the order the helpers build them.
		/// </summary>
		private StandardMessage message;

		/// <summary>
		/// Its Index selects the table UUID in ExpCalculationEngine.table_IDs that the
		/// conditional-format helpers put into their TRACT_REFERENCE_NODE.
		/// </summary>
		internal Worksheet worksheet;

		/// <summary>
		/// When true in conditional-format mode, number and string tokens append nothing to
		/// message.
		/// </summary>
		internal bool isConditionalFormatFormula2;

		/// <summary>
		/// Read for its Type in the function, number, string and operator helpers, and for its
		/// Operator in Add_Double_formula. Neither constructor assigns it, so the caller sets it
		/// before conditional-format tokens are processed.
		/// </summary>
		internal FormatCondition formatCondition;

		private System.Collections.Stack _formulastack = new System.Collections.Stack();

		/// <summary>
		/// Cell-formula mode. Nodes go into the tree under fNode at the one-based startFormulaKey,
		/// and coordinates become relative to cell. Both conditional-format flags start false.
		/// </summary>
		internal ExpNumbersFormulaBuildRelInfo(MessageTreeNode fNode, Workbook workbook, Worksheet ws, Cell cell, CellsProcessType processType, bool local, FileFormatType ff, bool is2003,
			int startFormulaKey) : base(workbook, processType, local, ff, is2003)
		{
			formulaNode = fNode;
			formualCell = cell;
			_startFormulaKey = startFormulaKey;
			worksheet = ws;
			isConditionalFormat = false;
			isConditionalFormatPivot = false;
		}

		/// <summary>
		/// Conditional-format mode. Output goes to msg, while formulaNode, formualCell and
		/// _startFormulaKey keep their defaults. The caller sets formatCondition and the pivot or
		/// Formula2 flag after construction.
		/// </summary>
		internal ExpNumbersFormulaBuildRelInfo(StandardMessage msg, Workbook workbook, Worksheet ws, CellsProcessType processType, bool local, FileFormatType ff, bool is2003) :
			base(workbook, processType, local, ff, is2003)
		{
			isConditionalFormat = true;
			message = msg;
			worksheet = ws;
		}

		/// <summary>
		/// Returns the last quoted literal, with each doubled quote inside it read as one quote.
		/// A"abc" gives abc. Text without quotes
		/// yields one piece and returns an empty string.
		/// </summary>
		private static string ExtractQuotedString(string input)
		{
			// The split is only used to test whether a quote exists: more than one piece means at
			// least one quote character.
			var tokens = input.Split('"');
			if (tokens.Length > 1) {
				// The literal is taken to close at the last quote in the text, and the backward
				// scan begins one character before it.
				int end = input.LastIndexOf('"');
				int start = end - 1;
				// A quote directly preceded by another quote is an escaped pair, so the scan steps
				// over both. The scan stops at the first lone quote or after passing index 0.
				// Example A"x""y": end is 6, and the scan visits 5, then 4 (a pair, jumping to 2),
				// then 2 and 1, stopping at the quote at index 1.
				while (start >= 0 && (input[start] != '"' || (start > 0 && input[start - 1] == '"')))
					start -= input[start] == '"' ? 2 : 1;
				// Continuing A"x""y", the substring from 2 of length 4 is x""y, which becomes x"y.
				// With a single quote such as ab", start runs to -1 and ab is returned. A leading
				// "" stops at 0 and yields an empty string.
				return input.Substring(start + 1, end - start - 1).Replace("\"\"", "\"");
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Reads the attribute byte that follows the token. Only the value 16 appends a node: a SUM
		/// function node with one argument, added before the base handling runs. Any other value
		/// leaves the node array unchanged.
		/// </summary>
		public override bool ProcessAttr()
		{
			byte[] data = mVisitor.FormulaData;
			byte attr = data[mVisitor.TokenPosition + 1];
			if (attr == 16)
			{
				// The engine index is looked up by the fixed name SUM, so the node refers to the
				// same index a SUM function token would produce.
				var funcIndex = ExpNumbersFormulas.GetFuncIndexByName("SUM");
				Add_AST_FUNC_nodes(1, funcIndex);
			}

			base.ProcessAttr();
			return false;
		}

		public override bool ProcessFunctionVar()
		{
			// The token position is saved before the base call, and both reads use the saved
			// value. The argument count and function index then do not depend on where the base
			// call leaves TokenPosition.
			int position = mVisitor.TokenPosition;
			// A single byte, so the argument count lies between 0 and 255.
			int numOfArguments = mVisitor.FormulaData[position + 1];
			base.ProcessFunctionVar();

			// The two bytes after the count hold the spreadsheet function number.
			// Function.GetFunction turns it into a Function whose Name is then mapped to the
			// engine's own index.
			int functionIndex = BitConverter.ToUInt16(mVisitor.FormulaData, position + 2);

			Function func = Function.GetFunction(functionIndex);

			uint AST_function_node_index = ExpNumbersFormulas.GetFuncIndexByName(func.Name);
			// The function node is appended after its argument nodes, so the count written into it
			// tells how many preceding nodes it consumes.
			Add_AST_FUNC_nodes(numOfArguments, AST_function_node_index);
			return false;
		}

		public override bool ProcessName()
		{
			base.ProcessName();
			Name currentName = name;
			return false;
		}

		public override bool ProcessRef()
		{
			// ReadAddressA yields a single-cell reference. ProcessReference passes it to the base
			// class before the cell reference node is appended.
			RangeReference rr = mVisitor.ReadAddressA();
			ProcessReference(rr);
			Add_CELL_REFERENCE_NODE(rr);
			return false;
		}

		public override bool ProcessRef3D()
		{
			// Inside a revision, only the base class handles the token and no node is appended.
			if (mVisitor.InRevision)
			{
				base.ProcessRef3D();
				return false;
			}

			// ReadAddressWithRef resolves the sheet as well. Its ExternSheetIndex selects the
			// table UUID that the appended node carries.
			RangeReference rr = mVisitor.ReadAddressWithRef(this);
			ProcessReference(rr);
			Add_CELL_REFERENCE_EXTERNAL_NODE(rr);
			return false;
		}


		/// <summary>
		/// Builds the same column and row coordinates as Add_CELL_REFERENCE_NODE, plus a
		/// cross-table part naming the table of rr.ExternSheetIndex. ExpCalculationEngine.table_IDs
		/// must hold an entry at that index, or the lookup fails before anything is appended.
		/// </summary>
		public void Add_CELL_REFERENCE_EXTERNAL_NODE(RangeReference rr)
		{
			int externalSheetIndex = rr.ExternSheetIndex;

			// Node array lookup: second child of formulaNode, its message at _startFormulaKey - 1,
			// then the first nested message twice.
			AST_node_array =
				(StandardMessage)
				((StandardMessage)
					((StandardMessage)
						formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
				.mesgs[0];
			// The node type is stored in field 1 of the node message. The coordinate and
			// cross-table parts follow as nested messages.
			var arrayNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var arrayNodeField = ImpProtos.CreateField((DefMessageField)arrayNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)ASTNodeType.CELL_REFERENCE_NODE);
			arrayNode.fields.Add(arrayNodeField);

			StandardMessage columnCoordinate = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColumnCoordinateArchive"]);
			// Relative column: the offset from the formula cell is stored with field 2 false.
			// Example: a reference to column E (index 4) from a formula in column B (index 1)
			// stores 3. A reference left of the cell stores a negative offset. EndColumn is the
			// coordinate used.
			if (rr.HasRelativeColumn)
			{
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.EndColumn - formualCell.Column));
				columnCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), false);
			}
			else
			{
				// Absolute column: the column index itself is stored, with field 2 true.
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), rr.EndColumn);
				columnCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), true);
			}

			// Whichever branch ran, the boolean field it created is added here, after the
			// coordinate field.
			columnCoordinate.fields.Add(arrayNodeField);
			// Field numbers 26 and 27 place the column and row coordinates inside the node
			// message.
			columnCoordinate.tag.FieldIndex = 26;
			columnCoordinate.size = columnCoordinate.GetSize();

			StandardMessage rowCoordinate = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTRowCoordinateArchive"]);
			if (rr.HasRelativeRow)
			{
				// Relative row, same scheme as the column. Example: a reference to row 10 (index
				// 9) from a formula on row 3 (index 2) stores 7 with field 2 false.
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.EndRow - formualCell.Row));
				rowCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), false);
			}
			else
			{
				// Absolute row: EndRow is stored as is, with field 2 true.
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), rr.EndRow);
				rowCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), true);
			}

			rowCoordinate.fields.Add(arrayNodeField);
			rowCoordinate.tag.FieldIndex = 27;
			rowCoordinate.size = rowCoordinate.GetSize();

			StandardMessage crossTableReference = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTCrossTableReferenceExtraInfoArchive"]);
			StandardMessage cfUUIDMes = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSP.CFUUIDArchive"]);

			uint first, second, third, fourth;
			// The UUID string of the referenced sheet's table. ConvertUuidString splits it into
			// four unsigned parts, which are written in order to fields 2 through 5 of the
			// CFUUIDArchive.
			string table_id = ExpCalculationEngine.table_IDs[externalSheetIndex];
			TSPUUID.ConvertUuidString(table_id, out first, out second, out third, out fourth);

			arrayNodeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), first);
			cfUUIDMes.fields.Add(arrayNodeField);
			arrayNodeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), second);
			cfUUIDMes.fields.Add(arrayNodeField);
			arrayNodeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[4], new ProtobufTag(4, WireType.Varint), third);
			cfUUIDMes.fields.Add(arrayNodeField);
			arrayNodeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[5], new ProtobufTag(5, WireType.Varint), fourth);
			cfUUIDMes.fields.Add(arrayNodeField);

			// The UUID message nests at field 1 of the cross-table message, which in turn nests at
			// field 28 of the node.
			cfUUIDMes.tag.FieldIndex = 1;
			cfUUIDMes.size = cfUUIDMes.GetSize();

			crossTableReference.mesgs.Add(cfUUIDMes);
			crossTableReference.tag.FieldIndex = 28;
			crossTableReference.size = crossTableReference.GetSize();


			// Nested parts are added in the order column, row, cross-table.
			arrayNode.mesgs.Add(columnCoordinate);
			arrayNode.mesgs.Add(rowCoordinate);
			arrayNode.mesgs.Add(crossTableReference);
			arrayNode.tag.FieldIndex = 1;
			arrayNode.size = arrayNode.GetSize();

			// Appending to the array changes its length. Sizes are therefore refreshed on the
			// array, then on its two enclosing messages from inner to outer, then over the whole
			// tree. A level skipped here would keep a stale length for the children that were just
			// added.
			AST_node_array.mesgs.Add(arrayNode);
			AST_node_array.size = AST_node_array.GetSize();

			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}


		public void Add_CELL_REFERENCE_RANGE_EXTERNAL_NODE(RangeReference rr)
		{
			int externalSheetIndex = rr.ExternSheetIndex;
		}

		/// <summary>
		/// Appends a CELL_REFERENCE_NODE with column and row coordinates and no table UUID.
		/// Otherwise it builds the coordinates exactly as the external variant does.
		/// </summary>
		public void Add_CELL_REFERENCE_NODE(RangeReference rr)
		{
			AST_node_array =
				(StandardMessage)
				((StandardMessage)
					((StandardMessage)
						formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
				.mesgs[0];
			var arrayNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var arrayNodeField = ImpProtos.CreateField((DefMessageField)arrayNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)ASTNodeType.CELL_REFERENCE_NODE);
			arrayNode.fields.Add(arrayNodeField);

			StandardMessage columnCoordinate = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColumnCoordinateArchive"]);
			// Example: a relative reference to C5 (column 2, row 4) from a formula in A1 (column
			// 0, row 0) stores column 2 and row 4, with both boolean fields false.
			if (rr.HasRelativeColumn)
			{
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.EndColumn - formualCell.Column));
				columnCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), false);
			}
			else
			{
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), rr.EndColumn);
				columnCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)columnCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), true);
			}

			columnCoordinate.fields.Add(arrayNodeField);
			columnCoordinate.tag.FieldIndex = 26;
			columnCoordinate.size = columnCoordinate.GetSize();

			StandardMessage rowCoordinate = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTRowCoordinateArchive"]);
			if (rr.HasRelativeRow)
			{
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.EndRow - formualCell.Row));
				rowCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), false);
			}
			else
			{
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), rr.EndRow);
				rowCoordinate.fields.Add(arrayNodeField);
				arrayNodeField = ImpProtos.CreateField((DefMessageField)rowCoordinate.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), true);
			}

			rowCoordinate.fields.Add(arrayNodeField);
			rowCoordinate.tag.FieldIndex = 27;
			rowCoordinate.size = rowCoordinate.GetSize();

			// Only the column and row parts are nested here, in that order.
			arrayNode.mesgs.Add(columnCoordinate);
			arrayNode.mesgs.Add(rowCoordinate);
			arrayNode.tag.FieldIndex = 1;
			arrayNode.size = arrayNode.GetSize();

			// The size refresh below follows the same inner-to-outer order as in the other Add_
			// methods.
			AST_node_array.mesgs.Add(arrayNode);
			AST_node_array.size = AST_node_array.GetSize();

			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}

		public override bool ProcessArea()
		{
			// A same-sheet range becomes a colon-tract node without a cross-table part.
			RangeReference rr = mVisitor.ReadRangeA();
			ProcessReference(rr);
			Add_COLON_TRACT_RANGE_NODE(rr, false);
			return false;
		}

		public override bool ProcessOprPercent()
		{
			base.ProcessOprPercent();
			// A PERCENTAGE_NODE with an argument count of 1 in field 13 follows the operand that
			// is already in the array.
			Add_AST_nodes((int)ASTNodeType.PERCENTAGE_NODE, 1, true);
			return false;
		}

		public override bool ProcessOprList()
		{
			// Only the base class handles the list operator; the node array is unchanged.
			base.ProcessOprList();
			return false;
		}

		public override bool ProcessOprRange()
		{
			// Only the base class handles the range operator; the node array is unchanged.
			base.ProcessOprRange();
			return false;
		}


		public override bool ProcessOprUplus()
		{
			base.ProcessOprUplus();
			// A PLUS_SIGN_NODE follows the operand. Add_AST_plus_nodes has no conditional-format
			// check.
			Add_AST_plus_nodes();
			return false;
		}

		public override bool ProcessOprUminus()
		{
			base.ProcessOprUminus();
			// A NEGATION_NODE follows the operand. In conditional-format mode the helper returns
			// at once, so unary minus adds nothing to message.
			Add_AST_negation_nodes();
			return false;
		}


		public override bool ProcessOprParen()
		{
			base.ProcessOprParen();
			// Parenthesis tokens become a PARENTHESIS_NODE with an argument count of 1, wrapping
			// the node before it.
			Add_AST_nodes((int)ASTNodeType.PARENTHESIS_NODE, 1, true);
			return false;
		}


		public override bool ProcessOprAdd()
		{
			// Binary operators first let the base class combine its operands, then append the
			// operator node after the two operand nodes already in the array. Example: A1+2 yields
			// a cell reference node, a number node, then PLUS_NODE.
			ProcessOperatorTwo('+');
			Add_AST_Operator_nodes('+');
			return false;
		}

		public override bool ProcessOprMinus()
		{
			ProcessOperatorTwo('-');
			Add_AST_Operator_nodes('-');
			return false;
		}

		public override bool ProcessOprMultiply()
		{
			ProcessOperatorTwo('*');
			Add_AST_Operator_nodes('*');
			return false;
		}

		public override bool ProcessOprDiv()
		{
			ProcessOperatorTwo('/');
			Add_AST_Operator_nodes('/');
			return false;
		}

		public override bool ProcessOprPower()
		{
			ProcessOperatorTwo('^');
			Add_AST_Operator_nodes('^');
			return false;
		}

		public override bool ProcessOprConcat()
		{
			ProcessOperatorTwo('&');
			Add_AST_Operator_nodes('&');
			return false;
		}

		public override bool ProcessOprLT()
		{
			ProcessOperatorTwo('<');
			Add_AST_Operator_nodes('<');
			return false;
		}


		public override bool ProcessOprLE()
		{
			// Two-character comparisons go to the overload that takes two characters.
			ProcessOperatorTwo('<', '=');
			Add_AST_Operator_nodes('<', '=');
			return false;
		}


		public override bool ProcessOprEQ()
		{
			ProcessOperatorTwo('=');
			Add_AST_Operator_nodes('=');
			return false;
		}

		public override bool ProcessOprGE()
		{
			// Greater-or-equal uses the two-character overload with '>' then '='.
			ProcessOperatorTwo('>', '=');
			Add_AST_Operator_nodes('>', '=');
			return false;
		}

		public override bool ProcessOprGT()
		{
			ProcessOperatorTwo('>');
			Add_AST_Operator_nodes('>');
			return false;
		}

		public override bool ProcessOprNE()
		{
			// Not-equal is passed as '<' then '>', the pair the two-character overload matches for
			// NOT_EQUAL_TO_NODE.
			ProcessOperatorTwo('<', '>');
			Add_AST_Operator_nodes('<', '>');
			return false;
		}

		public override bool ProcessOprIntersect()
		{
			// Only the base class handles the intersection; no AST node is appended.
			ProcessOperatorTwo(' ');
			return false;
		}

		public override bool ProcessString()
		{
			base.ProcessString();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// After the base call, the text in _buffer goes to ExtractQuotedString. That call
			// keeps only the last quoted literal and collapses doubled quotes before the string
			// node is added.
			string inputString = _buffer.ToString();
			string extractedString = ExtractQuotedString(inputString);
			Add_AST_String_nodes((int)ASTNodeType.STRING_NODE, extractedString);

			return false;
		}

		public override bool ProcessBool()
		{
			base.ProcessBool();
			return false;
		}

		public override bool ProcessInt()
		{
			// The integer token holds an unsigned 16-bit value right after the token byte, so num
			// is between 0 and 65535. It is read before the base call and stored as a double in a
			// NUMBER_NODE.
			int num = (ushort)BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1);

			base.ProcessInt();
			Add_AST_Number_nodes(num);
			return false;
		}

		public override bool ProcessDouble()
		{
			// The eight bytes after the token byte form the double. A negative value becomes its
			// magnitude plus a NEGATION_NODE inside Add_AST_Number_nodes.
			double num = (double)BitConverter.ToDouble(mVisitor.FormulaData, mVisitor.TokenPosition + 1);

			base.ProcessDouble();
			Add_AST_Number_nodes(num);
			return false;
		}

		public override bool ProcessArray()
		{
			// The base class fills arrayDataList, arrayCol and arrayRow, which the loop and the
			// final array node read.
			base.ProcessArray();

			// String and double elements are appended one by one before the ARRAY_NODE, so the
			// elements come before the node that groups them.
			foreach (object item in arrayDataList)
			{
				if (item is string)
				{
					Add_AST_String_nodes((int)ASTNodeType.STRING_NODE, (string)item);
				}
				else if (item is bool)
				{
					continue;
				}
				else if (item is double)
				{
					Add_AST_Number_nodes((double)item);
				}
			}

			// The dimensions come from the base class's parse of the constant array.
			Add_AST_Array_nodes(arrayCol, arrayRow);
			return false;
		}

		public override bool ProcessArea3D()
		{
			// Inside a revision, only the base class handles the token and no node is appended.
			if (mVisitor.InRevision)
			{
				base.ProcessArea3D();
				return false;
			}

			RangeReference rr = mVisitor.ReadRangeWithRef(this);
			ProcessReference(rr);
			// A 3D range always carries the UUID of its sheet's table, through the cross-table
			// part of the colon-tract node.
			bool hasExternalRef = true;
			Add_COLON_TRACT_RANGE_NODE(rr, hasExternalRef);
			return false;
		}

		public override bool ProcessFunctionFix()
		{
			// Fixed-argument function tokens carry no count, so the count is the function's
			// MinParam. Example: a function whose MinParam is 2 gets a FUNCTION_NODE with 2 in
			// field 3, consuming the two nodes before it.
			Function func = Function.GetFunction(BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1));
			int numOfArguments = func.ParamProperties.MinParam;
			base.ProcessFunctionFix();

			uint AST_function_node_index = ExpNumbersFormulas.GetFuncIndexByName(func.Name);
			Add_AST_FUNC_nodes(numOfArguments, AST_function_node_index);
			return false;
		}

		/// <summary>
		/// Builds a range node of type 67. It holds an optional cross-table UUID, four sticky bits
		/// and a colon-tract message with the column and row bounds. Each bound is split into
		/// absolute and relative parts according to which ends of the range are absolute.
		/// </summary>
		public void Add_COLON_TRACT_RANGE_NODE(RangeReference rr, bool hasExternalRef)
		{

			// Range
			AST_node_array =
				(StandardMessage)
				((StandardMessage)
				((StandardMessage)
				formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
				.mesgs[0];

			var rangeNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			// The range node's type is written as the literal 67, not as an ASTNodeType member.
			var rangeField = ImpProtos.CreateField((DefMessageField)rangeNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), 67);
			rangeNode.fields.Add(rangeField);

			// Referenced Table
			if (hasExternalRef)
			{
				// table_IDs must hold an entry at this index, as in the external cell reference.
				int externalSheetIndex = rr.ExternSheetIndex;

				StandardMessage crossTableReference = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTCrossTableReferenceExtraInfoArchive"]);
				StandardMessage cfUUIDMes = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSP.CFUUIDArchive"]);
				uint first, second, third, fourth;
				string table_id = ExpCalculationEngine.table_IDs[externalSheetIndex];
				TSPUUID.ConvertUuidString(table_id, out first, out second, out third, out fourth);
				rangeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), first);
				cfUUIDMes.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), second);
				cfUUIDMes.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[4], new ProtobufTag(4, WireType.Varint), third);
				cfUUIDMes.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)cfUUIDMes.defMsg.Fields[5], new ProtobufTag(5, WireType.Varint), fourth);
				cfUUIDMes.fields.Add(rangeField);
				cfUUIDMes.tag.FieldIndex = 1;
				cfUUIDMes.size = cfUUIDMes.GetSize();

				// The UUID nests at field 1 and the cross-table message at field 28, matching
				// Add_CELL_REFERENCE_EXTERNAL_NODE.
				crossTableReference.mesgs.Add(cfUUIDMes);
				crossTableReference.tag.FieldIndex = 28;
				crossTableReference.size = crossTableReference.GetSize();

				rangeNode.mesgs.Add(crossTableReference);
			}

			// StickyBits
			StandardMessage stickyBits = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTStickyBits"]);
			// The sticky bits store whether each end is absolute: start row, start column, end row
			// and end column, in fields 1 to 4 in that order. All four flags are written,
			// including the false ones.
			if (rr.AbsoluteStartRow)
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), true);
			}
			else
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), false);
			}
			stickyBits.fields.Add(rangeField);

			if (rr.AbsoluteStartColumn)
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), true);
			}
			else
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), false);
			}
			stickyBits.fields.Add(rangeField);

			if (rr.AbsoluteEndRow)
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), true);
			}
			else
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), false);
			}
			stickyBits.fields.Add(rangeField);

			if (rr.AbsoluteEndColumn)
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[4], new ProtobufTag(4, WireType.Varint), true);
			}
			else
			{
				rangeField = ImpProtos.CreateField((DefMessageField)stickyBits.defMsg.Fields[4], new ProtobufTag(4, WireType.Varint), false);
			}
			stickyBits.fields.Add(rangeField);

			// The sticky bits nest at field 33, after the optional cross-table part.
			stickyBits.tag.FieldIndex = 33;
			stickyBits.size = stickyBits.GetSize();

			rangeNode.mesgs.Add(stickyBits);

			// ColTract
			StandardMessage colTract = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive"]);
			// Field 5 of the colon tract is set to true for every range this method builds.
			rangeField = ImpProtos.CreateField((DefMessageField)colTract.defMsg.Fields[5], new ProtobufTag(5, WireType.Varint), true);

			colTract.fields.Add(rangeField);

			// Column ColTractRange1 and ColTractRange2
			if (rr.AbsoluteStartColumn && rr.AbsoluteEndColumn)
			{
				StandardMessage ranges3 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges3.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)rr.StartColumn);
				ranges3.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges3.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)rr.EndColumn);
				ranges3.fields.Add(rangeField);

				ranges3.tag.FieldIndex = 3;
				ranges3.size = ranges3.GetSize();
				colTract.mesgs.Add(ranges3);
			}
			else if (rr.AbsoluteStartColumn && !rr.AbsoluteEndColumn)
			{
				StandardMessage ranges1 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges1.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)rr.StartColumn);
				ranges1.fields.Add(rangeField);
				ranges1.tag.FieldIndex = 3;
				ranges1.size = ranges1.GetSize();

				colTract.mesgs.Add(ranges1);

				StandardMessage ranges2 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractRelativeRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges2.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.StartColumn + 1 - formualCell.Column));
				ranges2.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges2.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (rr.EndColumn - formualCell.Column));
				ranges2.fields.Add(rangeField);
				ranges2.tag.FieldIndex = 1;
				ranges2.size = ranges2.GetSize();

				colTract.mesgs.Add(ranges2);
			}
			else if (!rr.AbsoluteStartColumn && rr.AbsoluteEndColumn)
			{
				StandardMessage ranges1 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractRelativeRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges1.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.StartColumn - formualCell.Column));
				ranges1.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges1.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (rr.EndColumn - 1 - formualCell.Column));
				ranges1.fields.Add(rangeField);
				ranges1.tag.FieldIndex = 1;
				ranges1.size = ranges1.GetSize();

				colTract.mesgs.Add(ranges1);

				StandardMessage ranges2 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges2.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)rr.EndColumn);
				ranges2.fields.Add(rangeField);
				ranges2.tag.FieldIndex = 3;
				ranges2.size = ranges2.GetSize();
				colTract.mesgs.Add(ranges2);
			}
			else
			{
				StandardMessage ranges = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractRelativeRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.StartColumn - formualCell.Column));
				ranges.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (rr.EndColumn - formualCell.Column));
				ranges.fields.Add(rangeField);
				ranges.tag.FieldIndex = 1;
				ranges.size = ranges.GetSize();

				colTract.mesgs.Add(ranges);
			}


			// Row ColTractRange1 and ColTractRange2
			if (rr.AbsoluteStartRow && rr.AbsoluteEndRow)
			{
				StandardMessage ranges3 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges3.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)rr.StartRow);
				ranges3.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges3.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)rr.EndRow);
				ranges3.fields.Add(rangeField);

				ranges3.tag.FieldIndex = 4;
				ranges3.size = ranges3.GetSize();
				colTract.mesgs.Add(ranges3);
			}
			else if (rr.AbsoluteStartRow && !rr.AbsoluteEndRow)
			{
				StandardMessage ranges1 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges1.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)rr.StartRow);
				ranges1.fields.Add(rangeField);
				ranges1.tag.FieldIndex = 4;
				ranges1.size = ranges1.GetSize();

				colTract.mesgs.Add(ranges1);

				StandardMessage ranges2 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractRelativeRangeArchive"]);
				// The start row is absolute, so the relative start is one past it. Example: A$3:A7
				// from row 1 stores absolute {2} and relative {3, 6}.
				rangeField = ImpProtos.CreateField((DefMessageField)ranges2.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.StartRow + 1 - formualCell.Row));
				ranges2.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges2.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (rr.EndRow - formualCell.Row));
				ranges2.fields.Add(rangeField);
				ranges2.tag.FieldIndex = 2;
				ranges2.size = ranges2.GetSize();

				colTract.mesgs.Add(ranges2);
			}
			else if (!rr.AbsoluteStartRow && rr.AbsoluteEndRow)
			{
				StandardMessage ranges1 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractRelativeRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges1.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.StartRow - formualCell.Row));
				ranges1.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges1.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (rr.EndRow - 1 - formualCell.Row));
				ranges1.fields.Add(rangeField);
				ranges1.tag.FieldIndex = 2;
				ranges1.size = ranges1.GetSize();

				colTract.mesgs.Add(ranges1);

				StandardMessage ranges2 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges2.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)rr.EndRow);
				ranges2.fields.Add(rangeField);
				ranges2.tag.FieldIndex = 4;
				ranges2.size = ranges2.GetSize();
				colTract.mesgs.Add(ranges2);
			}
			else
			{
				// Both rows relative: offsets from the formula's row for each end.
				StandardMessage ranges = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractRelativeRangeArchive"]);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (rr.StartRow - formualCell.Row));
				ranges.fields.Add(rangeField);
				rangeField = ImpProtos.CreateField((DefMessageField)ranges.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (rr.EndRow - formualCell.Row));
				ranges.fields.Add(rangeField);
				ranges.tag.FieldIndex = 2;
				ranges.size = ranges.GetSize();

				colTract.mesgs.Add(ranges);
			}

			// The colon tract nests at field 40, after the cross-table part and the sticky bits,
			// and the finished range node enters the array at field 1.
			colTract.tag.FieldIndex = 40;
			colTract.size = colTract.GetSize();
			rangeNode.mesgs.Add(colTract);

			rangeNode.tag.FieldIndex = 1;
			rangeNode.size = rangeNode.GetSize();
			// Appending the range node triggers the same inner-to-outer size refresh as every
			// other formulaNode append.
			AST_node_array.mesgs.Add(rangeNode);
			AST_node_array.size = AST_node_array.GetSize();


			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}



		/// <summary>
		/// In cell-formula mode, appends a FUNCTION_NODE with the engine function index in field 2
		/// and the argument count in field 3. In conditional-format mode, only ContainsBlanks and
		/// NotContainsBlanks conditions write anything; every other type returns with message
		/// unchanged.
		/// </summary>
		public void Add_AST_FUNC_nodes(int numOfArguments, uint AST_function_node_index)
		{
			if (!isConditionalFormat)
			{
				AST_node_array =
					(StandardMessage)
					((StandardMessage)
						((StandardMessage)
							formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
					.mesgs[0];
				var funcNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
				var funcField = ImpProtos.CreateField((DefMessageField)funcNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)ASTNodeType.FUNCTION_NODE);
				funcNode.fields.Add(funcField);
				funcField = ImpProtos.CreateField((DefMessageField)funcNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), AST_function_node_index);
				funcNode.fields.Add(funcField);
				// The count goes out as an unsigned varint, so the preceding argument nodes are
				// the ones the function consumes.
				funcField = ImpProtos.CreateField((DefMessageField)funcNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), (uint)numOfArguments);
				funcNode.fields.Add(funcField);

				funcNode.tag.FieldIndex = 1;
				funcNode.size = funcNode.GetSize();

				AST_node_array.mesgs.Add(funcNode);
				AST_node_array.size = AST_node_array.GetSize();


				StandardMessage tmp0 = (StandardMessage)
										((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
				tmp0.size = tmp0.GetSize();
				StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
				tmp1.size = tmp1.GetSize();
				MessageTreeNode.ReCalculateSize(formulaNode);
			}
			else
			{
				// Blank conditions are the only types this branch handles.
				if (formatCondition.Type == FormatConditionType.ContainsBlanks || formatCondition.Type == FormatConditionType.NotContainsBlanks)
				{
					if (isConditionalFormatPivot)
					{
						StandardMessage formula = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.FormulaArchive"]);
						// A function index of 77 appends nothing, in the pivot layout and in the
						// predicate layout alike.
						if (AST_function_node_index != 77)
						{
							if (formatCondition.Type == FormatConditionType.ContainsBlanks)
							{
								// ContainsBlanks passes isNotBlank as false. NotContainsBlanks
								// passes true, which adds one more function node in
								// Add_Blank_OR_NOT_formula.
								Add_Blank_OR_NOT_formula(formula, 1, AST_function_node_index, false);
							}
							else
							{
								Add_Blank_OR_NOT_formula(formula, 1, AST_function_node_index, true);
							}

							message.mesgs.Add(formula);
						}
					}
					else
					{
						if (AST_function_node_index != 77)
						{
							// Predicate layout: two predicate arguments with field 1 set to 0 go
							// to fields 5 and 6, then the formula goes to field 7. They are
							// appended to message in that order.
							StandardMessage predArgument_1 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgArchive"]);
							var funcField = ImpProtos.CreateField((DefMessageField)predArgument_1.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), 0);
							predArgument_1.fields.Add(funcField);
							predArgument_1.tag.FieldIndex = 5;
							predArgument_1.size = predArgument_1.GetSize();
							message.mesgs.Add(predArgument_1);

							StandardMessage predArgument_2 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgArchive"]);
							funcField = ImpProtos.CreateField((DefMessageField)predArgument_2.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), 0);
							predArgument_2.fields.Add(funcField);
							predArgument_2.tag.FieldIndex = 6;
							predArgument_2.size = predArgument_2.GetSize();
							message.mesgs.Add(predArgument_2);

							StandardMessage formula = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.FormulaArchive"]);
							if (formatCondition.Type == FormatConditionType.ContainsBlanks)
							{
								Add_Blank_OR_NOT_formula(formula, 7, AST_function_node_index, false);
							}
							else
							{
								Add_Blank_OR_NOT_formula(formula, 7, AST_function_node_index, true);
							}

							message.mesgs.Add(formula);
						}
					}
				}
			}
		}

		/// <summary>
		/// In cell-formula mode, appends a NUMBER_NODE holding the magnitude in field 4 as a
		/// fixed64 double, followed by a NEGATION_NODE when the value is negative. Example: -2.5
		/// gives NUMBER_NODE 2.5 then NEGATION_NODE, while 0 and 3 each give a single node.
		/// </summary>
		public void Add_AST_Number_nodes(double value)
		{
			if (!isConditionalFormat)
			{
				AST_node_array =
					(StandardMessage)
					((StandardMessage)
						((StandardMessage)
							formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
					.mesgs[0];

				var numNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
				var numField = ImpProtos.CreateField((DefMessageField)numNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
				                                     (int)ASTNodeType.NUMBER_NODE);
				numNode.fields.Add(numField);
				if (value > 0)
				{
					numField = ImpProtos.CreateField((DefMessageField)numNode.defMsg.Fields[4], new ProtobufTag(4, WireType.Fixed64), (double)value);
					numNode.fields.Add(numField);
				}
				else // Use Unary minus node to process the negative case
				{
					numField = ImpProtos.CreateField((DefMessageField)numNode.defMsg.Fields[4], new ProtobufTag(4, WireType.Fixed64), (double)Math.Abs(value));
					numNode.fields.Add(numField);
				}

				numNode.tag.FieldIndex = 1;
				numNode.size = numNode.GetSize();

				AST_node_array.mesgs.Add(numNode);
				AST_node_array.size = AST_node_array.GetSize();

				StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
				tmp0.size = tmp0.GetSize();
				StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
				tmp1.size = tmp1.GetSize();
				MessageTreeNode.ReCalculateSize(formulaNode);

				// The negation is appended only after the number node's sizes are refreshed.
				// Add_AST_negation_nodes repeats the lookup and refresh for its own node.
				if (value < 0)
					Add_AST_negation_nodes();
			}
			else
			{
				// For the two blank-condition types, number tokens append nothing; those
				// conditions are built from function tokens alone.
				if (formatCondition.Type == FormatConditionType.ContainsBlanks || formatCondition.Type == FormatConditionType.NotContainsBlanks)
				{
					return;
				}

				if (isConditionalFormatFormula2)
				{
				}
				else
				{
					if (isConditionalFormatPivot)
					{
						// Pivot layout: one formula message at field 1, built by
						// Add_Double_formula.
						StandardMessage formula = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.FormulaArchive"]);
						Add_Double_formula(formula, 1, value);

						message.mesgs.Add(formula);
					}
					else
					{
						// Predicate layout: a predicate argument with field 1 set to 1 carries the
						// double in a nested data message at field 2, and is placed at field 5.
						StandardMessage predArgument = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgArchive"]);
						var funcField = ImpProtos.CreateField((DefMessageField)predArgument.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), 1);
						predArgument.fields.Add(funcField);

						StandardMessage argumentData = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgDataArchive"]);
						var dataField = ImpProtos.CreateField((DefMessageField)argumentData.defMsg.Fields[1], new ProtobufTag(1, WireType.Fixed64), (double)value);
						argumentData.fields.Add(dataField);
						argumentData.tag.FieldIndex = 2;
						argumentData.size = argumentData.GetSize();
						predArgument.mesgs.Add(argumentData);

						predArgument.tag.FieldIndex = 5;
						predArgument.size = predArgument.GetSize();
						message.mesgs.Add(predArgument);

						// The second predicate argument, at field 6, has field 1 set to 0 and no
						// data.
						StandardMessage predArgument_2 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgArchive"]);
						funcField = ImpProtos.CreateField((DefMessageField)predArgument_2.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), 0);
						predArgument_2.fields.Add(funcField);
						predArgument_2.tag.FieldIndex = 6;
						predArgument_2.size = predArgument_2.GetSize();
						message.mesgs.Add(predArgument_2);

						StandardMessage formula = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.FormulaArchive"]);
						// The full comparison formula from Add_Double_formula follows at field 7,
						// so message receives the three parts in the order 5, 6, 7.
						Add_Double_formula(formula, 7, value);

						message.mesgs.Add(formula);
					}
				}
			}
		}

		internal int ConvertOperatorType2ASTNodeType(OperatorType opt)
		{
			// Only Equal and NotEqual are mapped. Every other operator leaves -1, which matches no
			// ASTNodeType member used in this class.
			int ast_nodetype = -1;

			switch (opt)
			{
				case OperatorType.Equal:
					ast_nodetype = (int)ASTNodeType.EQUAL_TO_NODE;
					break;
				case OperatorType.NotEqual:
					ast_nodetype = (int)ASTNodeType.NOT_EQUAL_TO_NODE;
					break;
				default:
					break;
			}

			return ast_nodetype;
		}

		/// <summary>
		/// Builds a standalone node array and leaves formulaNode untouched. The array holds a
		/// TRACT_REFERENCE_NODE naming this worksheet's table, then a one-argument FUNCTION_NODE
		/// with index 69. When isNotBlank is true, a further one-argument FUNCTION_NODE with index
		/// 96 consumes that result.
		/// </summary>
		internal void Add_Blank_OR_NOT_formula(StandardMessage formula, int formulaIndex, uint _AST_function_node_index, bool isNotBlank)
		{
			var astArray = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive"]);
			var refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                     (int)ASTNodeType.TRACT_REFERENCE_NODE);
			refNode.fields.Add(refField);

			StandardMessage table_UUIDArchive_node = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTCrossTableReferenceExtraInfoArchive"]);
			// The UUID message comes from MessageMgr.Add_TSP_CFUUIDArchive, given the table ID at
			// worksheet.Index and the value 1. worksheet.Index must have an entry in table_IDs.
			table_UUIDArchive_node.mesgs.Add((MessageMgr.Add_TSP_CFUUIDArchive(ExpCalculationEngine.table_IDs[worksheet.Index], 1)));
			table_UUIDArchive_node.tag.FieldIndex = 28;
			table_UUIDArchive_node.size = table_UUIDArchive_node.GetSize();
			refNode.mesgs.Add(table_UUIDArchive_node);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                 (int)ASTNodeType.FUNCTION_NODE);
			refNode.fields.Add(refField);
			// Index 69 with one argument consumes the table reference before it.
			var funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 69u);
			refNode.fields.Add(funcField);
			funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 1u);
			refNode.fields.Add(funcField);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			if (isNotBlank)
			{
				refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
				refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
				                                 (int)ASTNodeType.FUNCTION_NODE);
				refNode.fields.Add(refField);
				funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 96u);
				refNode.fields.Add(funcField);
				funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 1u);
				refNode.fields.Add(funcField);
				refNode.tag.FieldIndex = 1;
				refNode.size = refNode.GetSize();
				astArray.mesgs.Add(refNode);
			}

			// The array nests at field 1 of formula.
			astArray.tag.FieldIndex = 1;
			astArray.size = astArray.GetSize();
			formula.mesgs.Add(astArray);
			// The formula's own field number is the one passed in: 1 in the pivot layout and 7 in
			// the predicate layout.
			formula.tag.FieldIndex = formulaIndex;
			formula.size = formula.GetSize();
		}

		/// <summary>
		/// Postfix order: a reference to this worksheet's table, the number's magnitude (followed by
		/// a NEGATION_NODE when negative), then the comparison
		/// node that MessageMgr.GetASTNodeType gives for formatCondition.Operator.
		/// </summary>
		internal void Add_Double_formula(StandardMessage formula, int formulaIndex, double value)
		{
			var astArray = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive"]);

			var refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                     (int)ASTNodeType.TRACT_REFERENCE_NODE);
			refNode.fields.Add(refField);

			StandardMessage table_UUIDArchive_node = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTCrossTableReferenceExtraInfoArchive"]);
			table_UUIDArchive_node.mesgs.Add((MessageMgr.Add_TSP_CFUUIDArchive(ExpCalculationEngine.table_IDs[worksheet.Index], 1)));
			table_UUIDArchive_node.tag.FieldIndex = 28;
			table_UUIDArchive_node.size = table_UUIDArchive_node.GetSize();
			refNode.mesgs.Add(table_UUIDArchive_node);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                 (int)ASTNodeType.NUMBER_NODE);
			refNode.fields.Add(refField);
			// Only the magnitude is stored, and the sign comes back through the NEGATION_NODE
			// below. Example: -4 stores 4.0 followed by NEGATION_NODE, while 4 and 0 store the
			// number alone.
			var absValue = (double)Math.Abs(value);
			var funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[4], new ProtobufTag(4, WireType.Fixed64), absValue);
			refNode.fields.Add(funcField);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			if (value < 0)
			{
				refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
				refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
				                                 (int)ASTNodeType.NEGATION_NODE);
				refNode.fields.Add(refField);
				refNode.tag.FieldIndex = 1;
				refNode.size = refNode.GetSize();
				astArray.mesgs.Add(refNode);
			}

			refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);

			// Reading Operator here requires formatCondition to be set.
			ASTNodeType nodeType = MessageMgr.GetASTNodeType(formatCondition.Operator);

			refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)nodeType);
			refNode.fields.Add(refField);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			astArray.tag.FieldIndex = 1;
			astArray.size = astArray.GetSize();

			formula.mesgs.Add(astArray);
			formula.tag.FieldIndex = formulaIndex;
			formula.size = formula.GetSize();
		}

		/// <summary>
		/// Builds a standalone node array: the string literal, a TRACT_REFERENCE_NODE to this
		/// worksheet's table, a two-argument FUNCTION_NODE with index 296, then a tail chosen by
		/// formatCondition.Type. Types other than the four cases below get no tail, so their array
		/// ends at the function node.
		/// </summary>
		internal void Add_String_formula(StandardMessage formula, int formulaIndex, string stringValue)
		{
			var astArray = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive"]);

			var refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                     (int)ASTNodeType.STRING_NODE);
			refNode.fields.Add(refField);
			// The text goes into field 6 of the node, as in the cell-formula string node.
			var stringField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[6], new ProtobufTag(6, WireType.LengthDelimited), stringValue);
			refNode.fields.Add(stringField);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                 (int)ASTNodeType.TRACT_REFERENCE_NODE);
			refNode.fields.Add(refField);

			StandardMessage table_UUIDArchive_node = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTCrossTableReferenceExtraInfoArchive"]);
			table_UUIDArchive_node.mesgs.Add((MessageMgr.Add_TSP_CFUUIDArchive(ExpCalculationEngine.table_IDs[worksheet.Index], 1)));
			table_UUIDArchive_node.tag.FieldIndex = 28;
			table_UUIDArchive_node.size = table_UUIDArchive_node.GetSize();
			refNode.mesgs.Add(table_UUIDArchive_node);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                 (int)ASTNodeType.FUNCTION_NODE);
			refNode.fields.Add(refField);
			// Index 296 with two arguments consumes the literal and the table reference that
			// precede it.
			var funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 296u);
			refNode.fields.Add(funcField);
			funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 2u);
			refNode.fields.Add(funcField);
			refNode.tag.FieldIndex = 1;
			refNode.size = refNode.GetSize();
			astArray.mesgs.Add(refNode);

			refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);

			ASTNodeType nodeType = ASTNodeType.NONE_NODE;

			switch (formatCondition.Type)
			{
				// ContainsText appends one-argument functions with indexes 70 and then 96, each
				// consuming the result before it.
				case FormatConditionType.ContainsText:
					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)ASTNodeType.FUNCTION_NODE);
					refNode.fields.Add(refField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 70u);
					refNode.fields.Add(funcField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 1u);
					refNode.fields.Add(funcField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);

					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)ASTNodeType.FUNCTION_NODE);
					refNode.fields.Add(refField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 96u);
					refNode.fields.Add(funcField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 1u);
					refNode.fields.Add(funcField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);
					break;
				// NotContainsText appends only the one-argument function with index 70.
				case FormatConditionType.NotContainsText:
					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)ASTNodeType.FUNCTION_NODE);
					refNode.fields.Add(refField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 70u);
					refNode.fields.Add(funcField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 1u);
					refNode.fields.Add(funcField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);
					break;
				// BeginsWith appends NUMBER_NODE 1.0 and then EQUAL_TO_NODE. Example with text ab:
				// STRING ab, table reference, function 296 (2 arguments), NUMBER 1.0, EQUAL_TO.
				case FormatConditionType.BeginsWith:
					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
					                                 (int)ASTNodeType.NUMBER_NODE);
					refNode.fields.Add(refField);
					var numField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[4], new ProtobufTag(4, WireType.Fixed64), 1.0);
					refNode.fields.Add(numField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);

					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);

					nodeType = ASTNodeType.EQUAL_TO_NODE;

					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), (int)nodeType);
					refNode.fields.Add(refField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);
					break;
				// EndsWith repeats the string literal, then appends function 77 with one argument
				// and function 124 with two. The literal therefore appears twice in the array.
				case FormatConditionType.EndsWith:
					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
					                                 (int)ASTNodeType.STRING_NODE);
					refNode.fields.Add(refField);
					stringField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[6], new ProtobufTag(6, WireType.LengthDelimited), stringValue);
					refNode.fields.Add(stringField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);

					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
					                                 (int)ASTNodeType.FUNCTION_NODE);
					refNode.fields.Add(refField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 77u);
					refNode.fields.Add(funcField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 1u);
					refNode.fields.Add(funcField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);

					refNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
					refField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
					                                 (int)ASTNodeType.FUNCTION_NODE);
					refNode.fields.Add(refField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), 124u);
					refNode.fields.Add(funcField);
					funcField = ImpProtos.CreateField((DefMessageField)refNode.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), 2u);
					refNode.fields.Add(funcField);
					refNode.tag.FieldIndex = 1;
					refNode.size = refNode.GetSize();
					astArray.mesgs.Add(refNode);
					break;
			}

			// As in the other formula helpers, the array nests at field 1, and formula takes the
			// field number passed in.
			astArray.tag.FieldIndex = 1;
			astArray.size = astArray.GetSize();

			formula.mesgs.Add(astArray);
			formula.tag.FieldIndex = formulaIndex;
			formula.size = formula.GetSize();
		}

		/// <summary>
		/// Appends a PLUS_SIGN_NODE with no argument count after its operand. It has no
		/// conditional-format check, so it writes into formulaNode whichever mode is set.
		/// </summary>
		public void Add_AST_plus_nodes()
		{
			AST_node_array =
				(StandardMessage)
				((StandardMessage)
					((StandardMessage)
						formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
				.mesgs[0];

			var plusNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var plusField = ImpProtos.CreateField((DefMessageField)plusNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                      (int)ASTNodeType.PLUS_SIGN_NODE);
			plusNode.fields.Add(plusField);
			plusNode.tag.FieldIndex = 1;
			plusNode.size = plusNode.GetSize();

			AST_node_array.mesgs.Add(plusNode);
			AST_node_array.size = AST_node_array.GetSize();


			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}

		public void Add_AST_negation_nodes()
		{
			// In conditional-format mode nothing is appended, including for negative numbers.
			if (isConditionalFormat)
				return;

			AST_node_array =
				(StandardMessage)
				((StandardMessage)
					((StandardMessage)
						formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
				.mesgs[0];

			// The node carries only its type, NEGATION_NODE, and consumes the single node before
			// it.
			var subtractNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var subtractField = ImpProtos.CreateField((DefMessageField)subtractNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                          (int)ASTNodeType.NEGATION_NODE);
			subtractNode.fields.Add(subtractField);
			subtractNode.tag.FieldIndex = 1;
			subtractNode.size = subtractNode.GetSize();

			AST_node_array.mesgs.Add(subtractNode);
			AST_node_array.size = AST_node_array.GetSize();


			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}


		/// <summary>
		/// Appends an ARRAY_NODE with the column count in field 11 and the row count in field 12.
		/// Its element nodes must already be in the array. Example: a 2-column, 3-row constant
		/// writes 2 and 3 after its element nodes.
		/// </summary>
		public void Add_AST_Array_nodes(int clo, int row)
		{
			AST_node_array = (StandardMessage)((StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0]).mesgs[0];

			var plusNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var plusField = ImpProtos.CreateField((DefMessageField)plusNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                      (int)ASTNodeType.ARRAY_NODE);
			plusNode.fields.Add(plusField);
			plusField = ImpProtos.CreateField((DefMessageField)plusNode.defMsg.Fields[11], new ProtobufTag(11, WireType.Varint), (uint)clo);
			plusNode.fields.Add(plusField);
			plusField = ImpProtos.CreateField((DefMessageField)plusNode.defMsg.Fields[12], new ProtobufTag(12, WireType.Varint), (uint)row);
			plusNode.fields.Add(plusField);
			plusNode.tag.FieldIndex = 1;
			plusNode.size = plusNode.GetSize();

			AST_node_array.mesgs.Add(plusNode);
			AST_node_array.size = AST_node_array.GetSize();

			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}


		/// <summary>
		/// Generic appender: nodeType goes in field 1, and numArgs goes in field 13 only when
		/// hasArgs is true; otherwise numArgs is ignored. The percentage and parenthesis tokens
		/// call it with a count of 1.
		/// </summary>
		public void Add_AST_nodes(int nodeType, int numArgs, bool hasArgs)
		{
			AST_node_array = (StandardMessage)((StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0]).mesgs[0];

			var plusNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			var plusField = ImpProtos.CreateField((DefMessageField)plusNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
			                                      nodeType);
			plusNode.fields.Add(plusField);
			if (hasArgs)
			{
				plusField = ImpProtos.CreateField((DefMessageField)plusNode.defMsg.Fields[13], new ProtobufTag(13, WireType.Varint), (uint)numArgs);
				plusNode.fields.Add(plusField);
			}
			plusNode.tag.FieldIndex = 1;
			plusNode.size = plusNode.GetSize();

			AST_node_array.mesgs.Add(plusNode);
			AST_node_array.size = AST_node_array.GetSize();

			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}

		/// <summary>
		/// In cell-formula mode, appends a STRING_NODE with the text in field 6. Conditional-format
		/// mode follows the number path's layouts, but the predicate argument has field 1 set to 3
		/// and the text in field 4 of its data message, and the formula comes from
		/// Add_String_formula. Blank-condition types are not filtered here.
		/// </summary>
		public void Add_AST_String_nodes(int nodeType, string AST_string_node_string)
		{
			if (!isConditionalFormat)
			{
				AST_node_array =
					(StandardMessage)
					((StandardMessage)
						((StandardMessage)
							formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
					.mesgs[0];

				var stringNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
				var stringField = ImpProtos.CreateField((DefMessageField)stringNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
				                                        (int)ASTNodeType.STRING_NODE);
				stringNode.fields.Add(stringField);
				stringField = ImpProtos.CreateField((DefMessageField)stringNode.defMsg.Fields[6], new ProtobufTag(6, WireType.LengthDelimited),
				                                    AST_string_node_string);
				stringNode.fields.Add(stringField);
				stringNode.tag.FieldIndex = 1;
				stringNode.size = stringNode.GetSize();

				AST_node_array.mesgs.Add(stringNode);
				AST_node_array.size = AST_node_array.GetSize();

				StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
				tmp0.size = tmp0.GetSize();
				StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
				tmp1.size = tmp1.GetSize();
				MessageTreeNode.ReCalculateSize(formulaNode);
			}
			else
			{
				if (isConditionalFormatFormula2)
				{
				}
				else
				{
					if (isConditionalFormatPivot)
					{
						// Pivot layout: a single formula at field 1 built by Add_String_formula.
						StandardMessage formula = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.FormulaArchive"]);
						Add_String_formula(formula, 1, AST_string_node_string);

						message.mesgs.Add(formula);
					}
					else
					{
						// Predicate layout: the text argument at field 5, an argument with field 1
						// set to 0 at field 6, then the formula at field 7, appended in that
						// order.
						StandardMessage predArgument_1 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgArchive"]);
						var funcField = ImpProtos.CreateField((DefMessageField)predArgument_1.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), 3);
						predArgument_1.fields.Add(funcField);

						StandardMessage predArgument_2 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgDataArchive"]);
						var dataField = ImpProtos.CreateField((DefMessageField)predArgument_2.defMsg.Fields[4], new ProtobufTag(4, WireType.LengthDelimited),
						                                      AST_string_node_string);
						predArgument_2.fields.Add(dataField);
						predArgument_2.tag.FieldIndex = 2;
						predArgument_2.size = predArgument_2.GetSize();
						predArgument_1.mesgs.Add(predArgument_2);

						predArgument_1.tag.FieldIndex = 5;
						predArgument_1.size = predArgument_1.GetSize();
						message.mesgs.Add(predArgument_1);

						StandardMessage predArgument_3 = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TST.FormulaPredArgArchive"]);
						funcField = ImpProtos.CreateField((DefMessageField)predArgument_3.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), 0);
						predArgument_3.fields.Add(funcField);
						predArgument_3.tag.FieldIndex = 6;
						predArgument_3.size = predArgument_3.GetSize();
						message.mesgs.Add(predArgument_3);

						StandardMessage formula = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.FormulaArchive"]);
						Add_String_formula(formula, 7, AST_string_node_string);

						message.mesgs.Add(formula);
					}
				}
			}
		}

		public void Add_AST_Operator_nodes(char opert)
		{
			// In conditional-format mode nothing is appended for any type. NotContainsBlanks
			// returns early, and the other types reach the end without building a node.
			if (isConditionalFormat)
			{
				if (formatCondition.Type == FormatConditionType.NotContainsBlanks)
					return;
			}
			else
			{
				AST_node_array =
					(StandardMessage)
					((StandardMessage)
						((StandardMessage)
							formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
					.mesgs[0];

				var operatorNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
				StandardFieldInfo operatorField = null;

				// Any character other than + - * / ^ & < > = throws CellsException before anything
				// is appended. ProcessOprIntersect does not call this method, so its space
				// character never reaches the switch.
				switch (opert)
				{
					case '+':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.PLUS_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '-':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.MINUS_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '*':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.MULTIPLY_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '/':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.DIVIDE_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '^':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.POWER_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '&':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.CONCAT_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '<':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.LESS_THAN_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '>':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.GREATER_THAN_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					case '=':
						operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
						                                      (int)ASTNodeType.EQUAL_TO_NODE);
						operatorNode.fields.Add(operatorField);
						break;
					default:
						throw new CellsException(ExceptionType.IO, "Unsupport Operator");
				}

				// The operator node enters the array at field 1, after the operands already there.
				operatorNode.tag.FieldIndex = 1;
				operatorNode.size = operatorNode.GetSize();

				AST_node_array.mesgs.Add(operatorNode);
				AST_node_array.size = AST_node_array.GetSize();

				StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
				tmp0.size = tmp0.GetSize();
				StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
				tmp1.size = tmp1.GetSize();
				MessageTreeNode.ReCalculateSize(formulaNode);
			}
		}

		/// <summary>
		/// Recognizes only &gt;=, &lt;= and &lt;&gt;. Like the one-character overload, it adds no
		/// node in conditional-format mode.
		/// </summary>
		public void Add_AST_Operator_nodes(char c1, char c2)
		{
			if (isConditionalFormat)
				return;

			AST_node_array =
				(StandardMessage)
				((StandardMessage)
					((StandardMessage)
						formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0])
				.mesgs[0];

			var operatorNode = new StandardMessage(ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
			StandardFieldInfo operatorField = null;

			// Pairs are matched in the order >=, <=, <>. Each recognized pair writes its node type
			// into field 1.
			if (c1 == '>' && c2 == '=')
			{
				operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
				                                      (int)ASTNodeType.GREATER_THAN_OR_EQUAL_TO_NODE);
				operatorNode.fields.Add(operatorField);
			}
			else if (c1 == '<' && c2 == '=')
			{
				operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
				                                      (int)ASTNodeType.LESS_THAN_OR_EQUAL_TO_NODE);
				operatorNode.fields.Add(operatorField);
			}
			else if (c1 == '<' && c2 == '>')
			{
				operatorField = ImpProtos.CreateField((DefMessageField)operatorNode.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited),
				                                      (int)ASTNodeType.NOT_EQUAL_TO_NODE);
				operatorNode.fields.Add(operatorField);
			}

			operatorNode.tag.FieldIndex = 1;
			operatorNode.size = operatorNode.GetSize();

			// The node is appended and sizes are refreshed from the array up to the root, as in
			// the one-character overload.
			AST_node_array.mesgs.Add(operatorNode);
			AST_node_array.size = AST_node_array.GetSize();

			StandardMessage tmp0 = (StandardMessage)((StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1]).mesgs[0];
			tmp0.size = tmp0.GetSize();
			StandardMessage tmp1 = (StandardMessage)formulaNode._children[1]._value.mesgs[_startFormulaKey - 1];
			tmp1.size = tmp1.GetSize();
			MessageTreeNode.ReCalculateSize(formulaNode);
		}
	}
}
