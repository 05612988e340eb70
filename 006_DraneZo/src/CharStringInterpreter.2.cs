/*
 * Interprets a glyph's charstring byte program and records it as a list of ProtocolMessage
 * entries: integer operands followed by operator objects looked up in the operators table.
 * BuildGlyph resets the shared state, wraps the charstring in a Type1FontStream and calls
 * RunProgram. RunProgram reads bytes until the stream ends or escape 12 6 occurs, treating bytes
 * 0–31 as operators and every other byte as the start of a number. The drawing handlers keep
 * currentX/currentY and startX/startY in step with the operands, and the move handlers may rewrite
 * earlier entries or turn a move into a line. Subroutine calls and the composite escape save state
 * on savedStates, run the nested program through the same RunProgram, restore afterwards, and
 * store the decoded bytes when rewrittenCharStrings is present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

internal sealed class CharStringInterpreter
{
	/// <summary>
	/// Limit checked by CheckNestingDepth before each subroutine call and composite build; a call
	/// is refused only once depth already exceeds this value.
	/// </summary>
	private const int MaxSubroutineDepth = 10;
	private int runMarkA;
	private int runMarkB;
	private Stream input;
	/// <summary>
	/// The program being built for the current glyph; subroutines append into this same list, so
	/// operands a subroutine leaves behind are visible to its caller.
	/// </summary>
	private List<ProtocolMessage> operations;
	/// <summary>
	/// Nesting level of subroutine and composite runs; it is raised before each nested RunProgram
	/// and lowered after it.
	/// </summary>
	private int depth;
	/// <summary>
	/// Saved input, operation list and depth for each nested run; CallSubroutine restores only
	/// input and depth, while Seac also restores the operation list.
	/// </summary>
	private Stack<StreamBundle> savedStates;
	private ExecutionContext context;
	private int sideBearingX;
	private int sideBearingY;
	private int widthX;
	private int widthY;
	/// <summary>
	/// While true, Hsbw and Sbw drop the width values and only emit the starting point, so
	/// component glyphs do not overwrite this glyph's metrics.
	/// </summary>
	private bool insideSeac;
	/// <summary>
	/// Start of the current subpath; ResolveMoveOperator compares it with the current point to
	/// decide whether a move may become a line.
	/// </summary>
	private int startX;
	private int startY;
	private int currentX;
	private int currentY;
	private ArrayNode program;
	private ConfigTable operators;
	private ConfigTable fontDictionary;
	private ConfigTable privateDictionary;
	/// <summary>
	/// May be null; every write-back of decoded charstring bytes is guarded by a null check on this
	/// table.
	/// </summary>
	private ConfigTable rewrittenCharStrings;
	private ArrayNode subroutines;
	private ArrayNode otherSubroutines;
	/// <summary>
	/// Defaults to 4 when the private dictionary has no matching entry; copied into effectiveLenIV,
	/// which every Type1FontStream created here receives.
	/// </summary>
	private int lenIV;
	private int effectiveLenIV;
	private bool nodeFlag;

	public CharStringInterpreter(ConfigTable operatorTable, bool flag, ConfigTable font, ExecutionContext executionContext)
	{
		operators = operatorTable;
		fontDictionary = font;
		privateDictionary = font.GetChildTable( StringDecoder2.GetString((int)1580571656));
		rewrittenCharStrings = font.GetChildTable( StringDecoder2.GetString((int)1580212034));
		nodeFlag = flag;
		context = executionContext;
		// A missing entry is replaced by an empty ArrayNode, so CallSubroutine and
		// CallOtherSubroutine can range-check without null tests.
		ProtocolMessage entry = privateDictionary.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580572288));
		if(entry != null)
		{
			subroutines = (((ArrayNode)entry));
		}
		else
		{
			subroutines = new ArrayNode(flag);
		}
		entry = privateDictionary.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580472817));
		if(entry != null)
		{
			otherSubroutines = (((ArrayNode)entry));
		}
		else
		{
			otherSubroutines = new ArrayNode(flag);
		}
		lenIV = 4;
		ProtocolMessage lenIVEntry = privateDictionary.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580470863));
		new StringLiteral(StringDecoder2.GetString((int)1580470863));
		if(lenIVEntry != null)
		{
			lenIV = ((IntegerValue6)lenIVEntry).GetIntValue();
		}
		effectiveLenIV = lenIV;
	}
	/// <summary>
	/// Builds the glyph program for one charstring and returns it with widthX and sideBearingX,
	/// which Hsbw or Sbw set during the run.
	/// </summary>
	public TextItem BuildGlyph(TextSegment2 charString, string glyphName)
	{
		// Records the context's size so any values CallOtherSubroutine leaves on the context can
		// be removed after the run.
		int stackCount = context.GetCount();
		savedStates = new Stack<StreamBundle>();
		operations = new List<ProtocolMessage>();
		operations.Add( new TextToken2(StringDecoder2.GetString((int)1580226347)));
		// When write-back is enabled, the stream is given a buffer twice the charstring length for
		// the decoded bytes; otherwise 0.
		int capacity = 0;
		if (rewrittenCharStrings != null)
		{
			capacity = (int)charString.GetStream().Length*2;
		}
		input = new Type1FontStream(charString.GetStream(), 4330, effectiveLenIV, capacity);
		ArrayNode result = RunProgram();
		// Removes the surplus context entries one per iteration; if the run pushed 3 values, the
		// loop pops 3.
		if (stackCount < context.GetCount())
		{
			int extra = context.GetCount() - stackCount;
			for (int i = 0; i < extra; i++)
			{
				context.__n8c4763d5e04cbe367d5eecd8();
			}
		}
		result = FinishProgram(result);
		if (rewrittenCharStrings != null)
		{
			// Stores the decoded bytes under the glyph name, so later uses of this table read
			// PayloadNode2 data instead of the original segment.
			byte[] charData = ((Type1FontStream)input).GetCharData();
			rewrittenCharStrings.SetEntry( glyphName,  new PayloadNode2(charData, rewrittenCharStrings.IsEmpty()));
		}
		return new TextGlyphRun(result, (float)widthX, (float)sideBearingX, glyphName);
	}
	/// <summary>
	/// Runs the byte loop on the current input and returns a disabled ArrayNode built from every
	/// entry in operations, including any the caller added before a nested run.
	/// </summary>
	internal ArrayNode RunProgram()
	{
		this.runMarkB = 0;
		this.runMarkA = 0;
		bool flag = false;
		while (true)
		{
			int code = this.input.ReadByte();
			// End of stream ends the run; a subroutine has no other way to return, because byte 11
			// is ignored.
			if (code < 0)
			{
				flag = true;
			}
			else if (code >= 0 && code <= 31)
			{
				if (code == 12)
				{
					// Byte 12 is a prefix: the following byte selects the extended operator.
					int escape = this.input.ReadByte();
					switch (escape)
					{
					case 6:
						// A composite glyph ends the charstring, so the loop stops after it is
						// built.
						this.Seac();
						flag = true;
						break;
					case 7:
						this.Sbw();
						break;
					case 0:
						// Drop(0) removes nothing, so this escape has no effect on the program.
						this.Drop(0);
						break;
					case 2:
						// Escapes 1 and 2 discard their six operands without emitting an operator.
						this.Drop(6);
						break;
					case 1:
						this.Drop(6);
						break;
					case 33:
						this.SetCurrentPoint();
						break;
					case 16:
						this.CallOtherSubroutine();
						break;
					case 17:
						// Copies a value returned by an executed procedure from the context back
						// into the operand list.
						this.PopFromContext();
						break;
					case 12:
						this.Div();
						break;
					default:
						global::System.Console.Error.WriteLine( StringDecoder2.GetString((int)1580226160) + escape.ToString() +  StringDecoder2.GetString((int)1580226155));
						break;
					}
				}
				else
				{
					switch (code)
					{
					case 14:
						this.AppendOperator( StringDecoder2.GetString((int)1580226485));
						break;
					case 13:
						this.Hsbw();
						break;
					case 9:
						this.AppendOperator( StringDecoder2.GetString((int)1580226123));
						break;
					case 6:
						this.HLineTo();
						break;
					case 22:
						this.HMoveTo();
						break;
					case 31:
						this.HVCurveTo();
						break;
					case 5:
						this.RLineTo();
						break;
					case 21:
						this.RMoveTo();
						break;
					case 8:
						this.RRCurveTo();
						break;
					case 30:
						this.VHCurveTo();
						break;
					case 7:
						this.VLineTo();
						break;
					case 4:
						this.VMoveTo();
						break;
					case 10:
						this.CallSubroutine();
						break;
					case 1:
					case 3:
						// Opcodes 1 and 3 discard their two operands; no operator is recorded for
						// them.
						this.Drop(2);
						break;
					case 11:
						break;
					default:
						global::System.Console.Error.WriteLine( StringDecoder2.GetString((int)1580226138) + code.ToString() +  StringDecoder2.GetString((int)1580226155));
						break;
					}
				}
			}
			else
			{
				// Every byte above 31 begins a number, and ReadNumber may read up to four more
				// bytes.
				int value = this.ReadNumber(code);
				this.PushInt(value);
			}
			if (flag)
			{
				break;
			}
		}
		// Copies the entries into an array in order to build the returned node.
		ProtocolMessage[] array = new ProtocolMessage[this.operations.Count];
		using (global::System.Collections.Generic.List<ProtocolMessage>.Enumerator enumerator = this.operations.GetEnumerator())
		{
			int index = 0;
			while (enumerator.MoveNext())
			{
				array[index++] = enumerator.Current;
			}
		}
		this.program = new ArrayNode(array, this.nodeFlag);
		this.program.Disable();
		return this.program;
	}
	/// <summary>
	/// Makes the program end with the rule and fill commands and then a ReturnMarker; reads the
	/// last two elements, so at least two are required.
	/// </summary>
	private ArrayNode FinishProgram(ArrayNode a)
	{
		List<ProtocolMessage> list = new List<ProtocolMessage>();
		// If the last element is not a FillPathCommand, a SessionCheckRule is added unless one is
		// second to last, then a FillPathCommand follows.
		if (!(a.GetElement(a.Count() - 1) is FillPathCommand))
		{
			if (!(a.GetElement(a.Count() - 2) is SessionCheckRule))
			{
				list.Add( new SessionCheckRule());
			}
			list.Add( new FillPathCommand());
		}
		else if (!(a.GetElement(a.Count() - 2) is SessionCheckRule))
		{
			list.Add( new SessionCheckRule());
		}
		list.Add( new ReturnMarker());
		ProtocolMessage[] array = new ProtocolMessage[a.Count() + list.Count];
		for (int i = 0; i < a.Count(); i++)
		{
			array[i] = a.GetElement(i);
		}
		for (int j = 0; j < list.Count; j++)
		{
			array[a.Count() + j] = list[j];
		}
		ArrayNode finished = new ArrayNode(array, this.nodeFlag);
		finished.Disable();
		return finished;
	}
	/// <summary>
	/// Type1FontStream decodes numbers itself; the fallback branch handles a plain MemoryStream
	/// from an already rewritten PayloadNode2 subroutine.
	/// </summary>
	private int ReadNumber(int a)
	{
		int result;
		if (this.input is Type1FontStream)
		{
			result = ((Type1FontStream)this.input).ReadNumber(a);
		}
		else
		{
			int num2 = 0;
			// One-byte form: byte 139 gives 0 and byte 32 gives -107.
			if (a >= 32 && a <= 246)
			{
				num2 = a - 139;
			}
			else if (a >= 247 && a <= 250)
			{
				int num3 = this.input.ReadByte();
				num2 = (a - 247) * 256 + num3 + 108;
			}
			else if (a >= 251 && a <= 254)
			{
				int num4 = this.input.ReadByte();
				num2 = -(a - 251) * 256 - num4 - 108;
			}
			else
			{
				// Any other byte is followed by four bytes read as a big-endian 32-bit integer.
				num2 = (this.input.ReadByte() << 24) + (this.input.ReadByte() << 16) + (this.input.ReadByte() << 8) + this.input.ReadByte();
			}
			result = num2;
		}
		return result;
	}
	/// <summary>
	/// The operand stays in the list and the operator follows it; only the tracked current point is
	/// advanced.
	/// </summary>
	private void HLineTo()
	{
		this.AddOperand(1, ref this.currentX,  StringDecoder2.GetString((int)1580226050));
		ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580569506));
		this.operations.Add(a);
	}
	private void VLineTo()
	{
		this.AddOperand(1, ref this.currentY,  StringDecoder2.GetString((int)1580226249));
		ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580569594));
		this.operations.Add(a);
	}
	/// <summary>
	/// The operand two back is dx and the last one is dy.
	/// </summary>
	private void RLineTo()
	{
		this.AddOperand(2, ref this.currentX,  StringDecoder2.GetString((int)1580226292));
		this.AddOperand(1, ref this.currentY,  StringDecoder2.GetString((int)1580226292));
		ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580226239));
		this.operations.Add(a);
	}
	/// <summary>
	/// Four operands: x advances by the first two and y by the last two.
	/// </summary>
	private void HVCurveTo()
	{
		this.AddOperand(4, ref this.currentX,  StringDecoder2.GetString((int)1580224844));
		this.AddOperand(3, ref this.currentX,  StringDecoder2.GetString((int)1580224844));
		this.AddOperand(2, ref this.currentY,  StringDecoder2.GetString((int)1580224844));
		this.AddOperand(1, ref this.currentY,  StringDecoder2.GetString((int)1580224844));
		ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580569130));
		this.operations.Add(a);
	}
	/// <summary>
	/// Four operands, alternating y, x, y, x from the oldest to the newest.
	/// </summary>
	private void VHCurveTo()
	{
		this.AddOperand(4, ref this.currentY,  StringDecoder2.GetString((int)1580224844));
		this.AddOperand(3, ref this.currentX,  StringDecoder2.GetString((int)1580224844));
		this.AddOperand(2, ref this.currentY,  StringDecoder2.GetString((int)1580224844));
		this.AddOperand(1, ref this.currentX,  StringDecoder2.GetString((int)1580224844));
		ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580569098));
		this.operations.Add(a);
	}
	/// <summary>
	/// Six operands alternate x and y, so the current point moves by the sum of the three x deltas
	/// and the sum of the three y deltas.
	/// </summary>
	private void RRCurveTo()
	{
		this.AddOperand(6, ref this.currentX,  StringDecoder2.GetString((int)1580224881));
		this.AddOperand(5, ref this.currentY,  StringDecoder2.GetString((int)1580224881));
		this.AddOperand(4, ref this.currentX,  StringDecoder2.GetString((int)1580224881));
		this.AddOperand(3, ref this.currentY,  StringDecoder2.GetString((int)1580224881));
		this.AddOperand(2, ref this.currentX,  StringDecoder2.GetString((int)1580224881));
		this.AddOperand(1, ref this.currentY,  StringDecoder2.GetString((int)1580224881));
		ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580569194));
		this.operations.Add(a);
	}
	private void HMoveTo()
	{
		// ResolveMoveOperator may rewrite earlier entries and return the line operator's name
		// instead, in which case the operand is treated as a line.
		string text = this.ResolveMoveOperator( StringDecoder2.GetString((int)1580569158));
		if (text.Equals( StringDecoder2.GetString((int)1580569158)))
		{
			this.AddOperand(1, ref this.currentX,  StringDecoder2.GetString((int)1580224826));
			this.startX = this.currentX;
			// When the entry before the single operand is a matching operator, the close operator
			// is inserted ahead of the operand.
			if (this.MatchesOperatorAt( 2))
			{
				this.InsertClosePath( 1);
			}
			ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd(text);
			this.operations.Add(a);
		}
		else
		{
			this.HLineTo();
		}
	}
	private void VMoveTo()
	{
		string text = this.ResolveMoveOperator( StringDecoder2.GetString((int)1580569572));
		if (text.Equals( StringDecoder2.GetString((int)1580569572)))
		{
			this.AddOperand(1, ref this.currentY,  StringDecoder2.GetString((int)1580224993));
			this.startY = this.currentY;
			if (this.MatchesOperatorAt( 2))
			{
				this.InsertClosePath( 1);
			}
			ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd(text);
			this.operations.Add(a);
		}
		else
		{
			this.VLineTo();
		}
	}
	private void RMoveTo()
	{
		string text = this.ResolveMoveOperator( StringDecoder2.GetString((int)1580224940));
		if (text.Equals( StringDecoder2.GetString((int)1580224940)))
		{
			this.AddOperand(2, ref this.currentX,  StringDecoder2.GetString((int)1580224957));
			this.startX = this.currentX;
			this.AddOperand(1, ref this.currentY,  StringDecoder2.GetString((int)1580224957));
			this.startY = this.currentY;
			// For the two-operand move, the operator check looks three back and the close operator
			// goes in before both operands.
			if (this.MatchesOperatorAt( 3))
			{
				this.InsertClosePath( 2);
			}
			ProtocolMessage a = this.operators.__n262aba43d16d80bf256e52cd(text);
			this.operations.Add(a);
		}
		else
		{
			this.RLineTo();
		}
	}
	/// <summary>
	/// Adds the integer a positions from the end of operations to b without removing it; any other
	/// element type throws an exception with message c.
	/// </summary>
	private void AddOperand(int a, ref int b,  string c)
	{
		ProtocolMessage operand = this.operations[this.operations.Count - a];
		if (operand is IntegerValue6)
		{
			b += ((IntegerValue6)operand).GetIntValue();
		}
		else
		{
			throw new Exception(c);
		}
	}
	/// <summary>
	/// Inserts the operator that opcode 9 appends, placed before the last a entries, so that it
	/// precedes the move's operands.
	/// </summary>
	private void InsertClosePath(int a)
	{
		ProtocolMessage closePath = this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580226123));
		this.operations.Insert(this.operations.Count - a, closePath);
		if (this.rewrittenCharStrings != null)
		{
			// Mirrors the insertion in the rewritten byte data as byte 9, using an offset one
			// larger than the operand count.
			this.InsertIntoStream( a + 1);
		}
	}
	private void InsertIntoStream(int a)
	{
		if (this.input is Type1FontStream)
		{
			((Type1FontStream)this.input).InsertCharacter( 9, a);
		}
	}
	/// <summary>
	/// Fails with an exception naming the operator when it is missing from the operators table,
	/// instead of recording a null entry.
	/// </summary>
	private void AppendOperator(string a)
	{
		ProtocolMessage op = this.operators.__n262aba43d16d80bf256e52cd(a);
		if (op == null)
		{
			throw new Exception( StringDecoder2.GetString((int)1580226138) + a +  StringDecoder2.GetString((int)1580224612));
		}
		this.operations.Add(op);
	}
	/// <summary>
	/// Returns a to keep the move, or the matching line operator's name to turn it into a line,
	/// possibly merging it into the previous operator's entries.
	/// </summary>
	private string ResolveMoveOperator(string a)
	{
		string result;
		// With four or fewer entries, or right after a rule or fill, or when the subpath has not
		// moved from its start, the move is kept.
		if (this.operations.Count <= 4)
		{
			result = a;
		}
		else if (a.Equals( StringDecoder2.GetString((int)1580224940)) && (this.operations[this.operations.Count - 3] is SessionCheckRule || this.operations[this.operations.Count - 3] is FillPathCommand))
		{
			result = a;
		}
		else if ((a.Equals( StringDecoder2.GetString((int)1580569158)) || a.Equals( StringDecoder2.GetString((int)1580569572))) && (this.operations[this.operations.Count - 2] is SessionCheckRule || this.operations[this.operations.Count - 2] is FillPathCommand))
		{
			result = a;
		}
		else if (this.currentX == this.startX && this.currentY == this.startY)
		{
			result = a;
		}
		else
		{
			// The entry just before the operands is inspected: two back for one-operand moves,
			// three back for the two-operand form.
			ProtocolMessage previous = this.operations[this.operations.Count - 2];
			if (previous is ArgumentHandler)
			{
				ArgumentHandler handler = (ArgumentHandler)this.operations[this.operations.Count - 2];
				// Merging happens only when that earlier operator's kind name contains the text
				// used by StartAt's operator and the list has more than six entries.
				if (handler.GetKindName().Contains( StringDecoder2.GetString((int)1580665457)))
				{
					if (this.operations.Count > 6)
					{
						if (handler.GetKindName().Equals( StringDecoder2.GetString((int)1580569158)) || handler.GetKindName().Equals( StringDecoder2.GetString((int)1580569572)))
						{
							// Copies the newest operand over an earlier slot and removes the two
							// trailing entries; the three-entry removal below applies when the
							// earlier operator is not one of the one-operand moves.
							this.operations[this.operations.Count - 4] = this.operations[this.operations.Count - 1];
							this.operations.RemoveRange(this.operations.Count - 2, 2);
						}
						else
						{
							this.operations[this.operations.Count - 4] = this.operations[this.operations.Count - 1];
							this.operations.RemoveRange(this.operations.Count - 3, 3);
						}
						result = this.ToLineOperator(a);
					}
					else
					{
						result = a;
					}
				}
				else
				{
					result = this.ToLineOperator(a);
				}
			}
			else if (this.operations[this.operations.Count - 3] is ArgumentHandler)
			{
				ArgumentHandler handler2 = (ArgumentHandler)this.operations[this.operations.Count - 3];
				if (handler2.GetKindName().Contains( StringDecoder2.GetString((int)1580665457)))
				{
					if (this.operations.Count > 6)
					{
						if (handler2.GetKindName().Equals( StringDecoder2.GetString((int)1580569158)) || handler2.GetKindName().Equals( StringDecoder2.GetString((int)1580569572)))
						{
							this.operations[this.operations.Count - 3] = this.operations[this.operations.Count - 1];
							this.operations[this.operations.Count - 4] = this.operations[this.operations.Count - 2];
							this.operations.RemoveRange(this.operations.Count - 2, 2);
						}
						else
						{
							this.operations[this.operations.Count - 4] = this.operations[this.operations.Count - 1];
							this.operations[this.operations.Count - 5] = this.operations[this.operations.Count - 2];
							this.operations.RemoveRange(this.operations.Count - 3, 3);
						}
						result = this.ToLineOperator(a);
					}
					else
					{
						result = a;
					}
				}
				else
				{
					result = this.ToLineOperator(a);
				}
			}
			else
			{
				result = this.ToLineOperator(a);
			}
		}
		return result;
	}
	/// <summary>
	/// True when the entry a positions from the end is an ArgumentHandler whose kind name contains
	/// either of two fixed texts.
	/// </summary>
	private bool MatchesOperatorAt(int a)
	{
		bool result;
		if (this.operations[this.operations.Count - a] is ArgumentHandler)
		{
			ArgumentHandler handler = (ArgumentHandler)this.operations[this.operations.Count - a];
			result = handler.GetKindName().Contains( StringDecoder2.GetString((int)1580665348)) || handler.GetKindName().Contains( StringDecoder2.GetString((int)1580665371));
		}
		else
		{
			result = false;
		}
		return result;
	}
	/// <summary>
	/// Drops the last six characters of the name, so a must be at least six long, and maps the rest
	/// to the name HLineTo, VLineTo or, by default, RLineTo looks up.
	/// </summary>
	private string ToLineOperator(string a)
	{
		string text = a.Substring(0, a.Length - 6);
		string result;
		if (text.Equals( StringDecoder2.GetString((int)1580719636)))
		{
			result =  StringDecoder2.GetString((int)1580569506);
		}
		else if (text.Equals( StringDecoder2.GetString((int)1580717684)))
		{
			result =  StringDecoder2.GetString((int)1580569594);
		}
		else
		{
			result =  StringDecoder2.GetString((int)1580226239);
		}
		return result;
	}
	private void PushInt(int a)
	{
		this.operations.Add( new IntegerValue6(a));
	}
	private void Drop(int a)
	{
		for (int i = 0; i < a; i++)
		{
			this.operations.RemoveAt(this.operations.Count - 1);
		}
	}
	/// <summary>
	/// Removes and returns the last entry; it must be an IntegerValue6, otherwise the cast throws.
	/// </summary>
	private int PopInt()
	{
		IntegerValue6 value = ((IntegerValue6)this.operations[this.operations.Count - 1]);
		this.operations.RemoveAt(this.operations.Count - 1);
		return value.GetIntValue();
	}
	/// <summary>
	/// Pops the width first and then the side bearing; the starting point is the side bearing on
	/// the x axis with y 0.
	/// </summary>
	private void Hsbw()
	{
		if (this.insideSeac)
		{
			this.PopInt();
			int num = this.PopInt();
			this.StartAt(num);
		}
		else
		{
			this.widthY = 0;
			this.widthX = this.PopInt();
			this.sideBearingY = 0;
			this.sideBearingX = this.PopInt();
			this.StartAt(this.sideBearingX);
		}
	}
	/// <summary>
	/// Pops four values, top first: widthY, widthX, sideBearingY, sideBearingX; only sideBearingX
	/// sets the start point.
	/// </summary>
	private void Sbw()
	{
		if (this.insideSeac)
		{
			this.PopInt();
			this.PopInt();
			this.PopInt();
			int num = this.PopInt();
			this.StartAt(num);
		}
		else
		{
			this.widthY = this.PopInt();
			this.widthX = this.PopInt();
			this.sideBearingY = this.PopInt();
			this.sideBearingX = this.PopInt();
			this.StartAt(this.sideBearingX);
		}
	}
	/// <summary>
	/// Pops the divisor and then the dividend and pushes the integer quotient, truncated toward
	/// zero: operands 10 4 give 2, and 7 -3 gives -2.
	/// </summary>
	private void Div()
	{
		int num = this.PopInt();
		int num2 = this.PopInt();
		if (num == 0)
		{
			// 0 divided by 0 gives 0; any other value divided by 0 throws.
			if (num2 == 0)
			{
				this.PushInt(0);
			}
			else
			{
				throw new Exception( StringDecoder2.GetString((int)1580224526));
			}
		}
		else
		{
			int a = num2 / num;
			this.PushInt(a);
		}
	}
	/// <summary>
	/// Emits the point (a, 0) followed by the operator also used for the accent offset in Seac, and
	/// resets both the start and current points to it.
	/// </summary>
	private void StartAt(int a)
	{
		this.operations.Add( new IntegerValue6(a));
		this.operations.Add( new IntegerValue6(0));
		this.operations.Add(this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580665457)));
		this.startX = a;
		this.startY = 0;
		this.currentX = this.startX;
		this.currentY = this.startY;
	}
	/// <summary>
	/// Pops y and then x and moves the tracked points to them; nothing is added to the program.
	/// </summary>
	private void SetCurrentPoint()
	{
		this.startY = this.PopInt();
		this.startX = this.PopInt();
		this.currentX = this.startX;
		this.currentY = this.startY;
	}
	/// <summary>
	/// Pops the index and runs that subroutine into the shared operations list; an index out of
	/// range, a null entry or an empty entry is skipped silently, with the index already consumed.
	/// </summary>
	private void CallSubroutine()
	{
		int a = this.PopInt();
		if (a < 0 || a >= this.subroutines.Count())
		{
			return;
		}
		this.CheckNestingDepth();
		ProtocolMessage entry = this.subroutines.GetElement(a);
		if (entry == null)
		{
			return;
		}
		TextSegment2 segment;
		// A PayloadNode2 holds bytes that are already decoded, so they are read through a plain
		// MemoryStream and numbers use ReadNumber's fallback branch.
		if (entry is PayloadNode2)
		{
			PayloadNode2 payload = (PayloadNode2)entry;
			if (payload.__naeccd41de2c455a41ee2d52d() == 0)
			{
				return;
			}
			this.savedStates.Push( new StreamBundle(this.operations, this.input, this.depth));
			this.input = new MemoryStream(payload.GetPayload2());
			this.depth++;
			this.RunProgram();
			if (this.rewrittenCharStrings != null && this.subroutines.GetElement(a) == null)
			{
				byte[] buf = payload.GetPayload2();
				this.subroutines.SetElement( a,  new PayloadNode2(buf, payload.__n640e11da2510f19f55505bc7()));
			}
			StreamBundle saved = this.savedStates.Pop();
			this.input = saved.GetStream();
			this.depth--;
		}
		else
		{
			segment = (TextSegment2)entry;
			if (segment.Size() == 0)
			{
				return;
			}
			this.savedStates.Push( new StreamBundle(this.operations, this.input, this.depth));
			int capacity = 0;
			if (this.rewrittenCharStrings != null)
			{
				capacity = (int)segment.GetStream().Length*2;
			}
			// An original segment is decoded through a Type1FontStream; with write-back on, its
			// decoded bytes replace the entry, so later calls take the PayloadNode2 path.
			this.input = new Type1FontStream(segment.GetStream(), 4330, this.effectiveLenIV, capacity);
			this.depth++;
			this.RunProgram();
			if (this.rewrittenCharStrings != null)
			{
				byte[] buf2 = ((Type1FontStream)this.input).GetCharData();
				this.subroutines.SetElement( a,  new PayloadNode2(buf2, segment.IsOwned()));
			}
			StreamBundle saved2 = this.savedStates.Pop();
			this.input = saved2.GetStream();
			this.depth--;
			segment.Close2();
		}
	}
	/// <summary>
	/// Pops the procedure index and then the argument count, and moves that many integers to the
	/// context, so the last operand is appended first.
	/// </summary>
	private void CallOtherSubroutine()
	{
		int num = this.PopInt();
		int num2 = this.PopInt();
		ProtocolMessage entry = (num >= 0 && num < this.otherSubroutines.Count()) ? this.otherSubroutines.GetElement(num) : null;
		try
		{
			for (int i = 0; i < num2; i++)
			{
				int val = this.PopInt();
				this.context.Append( new IntegerValue6(val));
			}
		}
		catch (Exception)
		{
			if (DocumentProcessor.GetGlobalFlag())
			{
				global::System.Console.WriteLine( StringDecoder2.GetString((int)1580224534) + num2.ToString() +  StringDecoder2.GetString((int)1580224730));
			}
		}
		if (entry == null || !(entry is ArrayNode))
		{
			return;
		}
		ArrayNode procedure = (ArrayNode)entry;
		if (procedure.Count() == 0)
		{
			return;
		}
		// Runs a copy of the procedure with a DefaultDescriptor2 appended, leaving the stored
		// array unchanged.
		ArrayNode call = new ArrayNode(procedure.Count() + 1, this.nodeFlag);
		call.Disable();
		for (int i = 0; i < procedure.Count(); i++)
		{
			call.SetElement(i, procedure.GetElement(i));
		}
		call.SetElement( procedure.Count(),  new DefaultDescriptor2());
		this.context.ExecuteAction( call);
	}
	private void PopFromContext()
	{
		IntegerValue6 item = this.context.PeekSsp();
		this.operations.Add(item);
	}
	private void CheckNestingDepth()
	{
		if (this.depth > MaxSubroutineDepth)
		{
			throw new Exception("Charstring subroutine nesting is too deep");
		}
	}
	/// <summary>
	/// Builds a composite: the base glyph's program followed by an offset to (accentX, accentY) and
	/// the accent's program.
	/// </summary>
	private void Seac()
	{
		int accentCode = this.PopInt();
		int baseCode = this.PopInt();
		int accentY = this.PopInt();
		int accentX = this.PopInt();
		// The fifth operand is discarded.
		this.PopInt();
		this.CheckNestingDepth();
		this.insideSeac = true;
		ArrayNode encoding = this.fontDictionary.GetNode( StringDecoder2.GetString((int)1580571784));
		ConfigTable charStrings = this.fontDictionary.GetChildTable( StringDecoder2.GetString((int)1580572541));
		string text = encoding.GetText(baseCode).__ncb307a60288bfc4318d72642();
		string text2 = FontRegistry.gssw().__n8dfae94a7e81edd90c6e1f1f( StringDecoder2.GetString((int)1580208336)).__nb7ae29b59f03315b73e5361c(baseCode);
		// Either the name is replaced by the registry's name or it already equals it, so the
		// registry name is always the one used.
		if (text.Equals( StringDecoder2.GetString((int)1580668227)) || !text.Equals(text2))
		{
			text = text2;
		}
		// When the name equals the fixed text, the composite stops here without adding anything.
		if (text.Equals( StringDecoder2.GetString((int)1580668227)))
		{
			this.insideSeac = false;
			return;
		}
		ProtocolMessage glyph = charStrings.__n262aba43d16d80bf256e52cd(text);
		ArrayNode parts = null;
		// An already built TextGlyphRun is reused as it is; otherwise the charstring runs in a
		// fresh list with insideSeac set, so its width operator only emits its start point.
		if (glyph is TextGlyphRun)
		{
			TextGlyphRun glyphRun = (TextGlyphRun)glyph;
			if (glyphRun.GetGlyphFont() != null && glyphRun.GetGlyphFont().Count() > 0)
			{
				parts = glyphRun.GetGlyphFont();
			}
		}
		else
		{
			TextSegment2 segment = (TextSegment2)glyph;
			this.savedStates.Push( new StreamBundle(this.operations, this.input, this.depth));
			int capacity = 0;
			if (this.rewrittenCharStrings != null)
			{
				capacity = (int)segment.GetStream().Length*2;
			}
			this.operations = new List<ProtocolMessage>();
			this.input = new Type1FontStream(segment.GetStream(), 4330, this.effectiveLenIV, capacity);
			this.depth++;
			parts = this.RunProgram();
			segment.Close2();
			if (this.rewrittenCharStrings != null)
			{
				byte[] buf = ((Type1FontStream)this.input).GetCharData();
				this.rewrittenCharStrings.SetEntry( text,  new PayloadNode2(buf, this.rewrittenCharStrings.IsEmpty()));
			}
			StreamBundle saved = this.savedStates.Pop();
			this.operations = saved.GetEntries();
			this.input = saved.GetStream();
			this.depth--;
		}
		// Every element of the base program is copied, including its opening start point.
		for (int i = 0; i < parts.anrl; i++)
		{
			this.operations.Add(parts.GetElement(i));
		}
		this.operations.Add( new IntegerValue6(accentX));
		this.operations.Add( new IntegerValue6(accentY));
		this.operations.Add(this.operators.__n262aba43d16d80bf256e52cd( StringDecoder2.GetString((int)1580665457)));
		string text3 = encoding.GetText(accentCode).__ncb307a60288bfc4318d72642();
		string text4 = FontRegistry.gssw().__n8dfae94a7e81edd90c6e1f1f( StringDecoder2.GetString((int)1580208336)).__nb7ae29b59f03315b73e5361c(accentCode);
		if (text3.Equals( StringDecoder2.GetString((int)1580668227)) || !text3.Equals(text4))
		{
			text3 = text4;
		}
		if (text3.Equals( StringDecoder2.GetString((int)1580668227)))
		{
			this.insideSeac = false;
			return;
		}
		glyph = charStrings.__n262aba43d16d80bf256e52cd(text3);
		if (glyph is TextGlyphRun)
		{
			TextGlyphRun glyphRun = (TextGlyphRun)glyph;
			if (glyphRun.GetGlyphFont() != null && glyphRun.GetGlyphFont().Count() > 0)
			{
				parts = glyphRun.GetGlyphFont();
			}
		}
		else
		{
			TextSegment2 segment = (TextSegment2)glyph;
			this.savedStates.Push( new StreamBundle(this.operations, this.input, this.depth));
			int capacity = 0;
			if (this.rewrittenCharStrings != null)
			{
				capacity = (int)segment.GetStream().Length*2;
			}
			this.operations = new List<ProtocolMessage>();
			this.input = new Type1FontStream(segment.GetStream(), 4330, this.effectiveLenIV, capacity);
			this.depth++;
			parts = this.RunProgram();
			segment.Close2();
			if (this.rewrittenCharStrings != null)
			{
				byte[] buf2 = ((Type1FontStream)this.input).GetCharData();
				this.rewrittenCharStrings.SetEntry( text3,  new PayloadNode2(buf2, this.rewrittenCharStrings.IsEmpty()));
			}
			StreamBundle saved2 = this.savedStates.Pop();
			this.operations = saved2.GetEntries();
			this.input = saved2.GetStream();
			this.depth--;
		}
		// Starts at index 3 to skip the three start-point entries StartAt put at the front of the
		// accent's program; the offset emitted above takes their place.
		for (int i = 3; i < parts.anrl; i++)
		{
			this.operations.Add(parts.GetElement(i));
		}
		this.insideSeac = false;
	}
}
