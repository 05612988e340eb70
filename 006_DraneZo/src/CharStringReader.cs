/*
 * Interprets an encoded glyph program byte by byte and rebuilds it as a list of document items:
 * integer operands followed by operator entries looked up in the operators section. Decode sets up
 * the shared items list and a DecryptingStream, and ExecuteProgram sends each byte to a handler.
 * Handlers take operands from the end of items, track the current and start point, and append
 * operators. Subroutine calls and composite accents push the current stream onto stateStack, run
 * ExecuteProgram again and restore it, with callDepth limited. When the font has a charStringsOut
 * section, the decoded bytes of glyphs and subroutines are written back into the font.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class CharStringReader
{
	private const int MaxCallDepth = 10;

	private int firstCounter;

	private int secondCounter;

	private Stream stream;

	/// <summary>
	/// Output list that the handlers append to and pop from. Subroutine calls keep the same list,
	/// so their output is spliced inline; only Seac swaps in a fresh list.
	/// </summary>
	private List<DocumentItem> items;

	/// <summary>
	/// Nesting level of subroutine and accent programs. It is checked against MaxCallDepth before
	/// each nested run.
	/// </summary>
	private int callDepth;

	/// <summary>
	/// Saved streams (and item lists) of the callers while a nested program runs. Each push is
	/// matched by a pop in the same method.
	/// </summary>
	private Stack<ParserState3> stateStack;

	/// <summary>
	/// Shared stack used by CallOtherSubroutine and PopFromOtherStack. Decode trims anything a
	/// glyph leaves on it.
	/// </summary>
	private EvalStack evalStack;

	private int sideBearingX;

	private int sideBearingY;

	private int widthX;

	private int widthY;

	/// <summary>
	/// Set while Seac runs the base and accent programs, so their width commands only position the
	/// path and leave the stored metrics alone.
	/// </summary>
	private bool inComposite;

	private int spare1;

	private int spare2;

	private int spare3;

	private int spare4;

	/// <summary>
	/// Start point of the current subpath. ResolveMoveOperator compares it with the current point.
	/// </summary>
	private int startX;

	private int startY;

	/// <summary>
	/// Current point, kept by summing each relative operand as it is consumed.
	/// </summary>
	private int currentX;

	private int currentY;

	private int spare5;

	private int spare6;

	private ValueList3 program;

	private ConfigSection operators;

	private ConfigSection font;

	private ConfigSection privateDict;

	private ConfigSection charStringsOut;

	private ValueList3 subroutines;

	private ValueList3 otherSubroutines;

	/// <summary>
	/// Default of 4, replaced by the private dictionary's integer entry when present; copied into
	/// keyLength for every DecryptingStream.
	/// </summary>
	private int lenIV;

	private int keyLength;

	private bool readOnly;

	public CharStringReader(ConfigSection operators, bool readOnly, ConfigSection font, EvalStack evalStack)
	{
		this.operators = operators;
		this.font = font;
		privateDict = font.GetNode("9c5f72f28e9f53f1");
		charStringsOut = font.GetNode("17a703621edb2d0c");
		this.readOnly = readOnly;
		this.evalStack = evalStack;
		// A missing subroutine array is replaced by an empty list, so CallSubroutine's lookups do
		// not need a null check.
		DocumentItem entry = privateDict.GetEntryByName("7dc6e136af5b7534");
		if (entry != null)
		{
			subroutines = (ValueList3)entry;
		}
		else
		{
			subroutines = new ValueList3(readOnly);
		}
		entry = privateDict.GetEntryByName("e4c43a42464c7f2b");
		if (entry != null)
		{
			otherSubroutines = (ValueList3)entry;
		}
		else
		{
			otherSubroutines = new ValueList3(readOnly);
		}
		lenIV = 4;
		DocumentItem lenIVEntry = privateDict.GetEntryByName("11814e21831feb42");
		NamedKey lenIVKey = new NamedKey("11814e21831feb42");
		if (lenIVEntry != null)
		{
			lenIV = ((IntegerValue)lenIVEntry).GetInt();
		}
		keyLength = lenIV;
	}

	public TextSpan Decode(TextSegment6 segment, string name)
	{
		// Depth of evalStack before the glyph runs. Anything a glyph pushes through
		// CallOtherSubroutine beyond this depth is popped afterwards.
		int num = evalStack.Count();
		// Every top-level program starts with this node ahead of its operands.
		items = new List<DocumentItem> { new NamedValueNode("7f09989c95b8448d") };
		stateStack = new Stack<ParserState3>();
		callDepth = 0;
		// The last argument is twice the data length when decoded bytes are to be recorded, and 0
		// when there is no output section.
		stream = new DecryptingStream(segment.GetData(), 4330, keyLength, (charStringsOut != null) ? (segment.GetData().Length * 2) : 0);
		ValueList3 result = ExecuteProgram();
		if (num < evalStack.Count())
		{
			int extra = evalStack.Count() - num;
			for (int i = 0; i < extra; i++)
			{
				evalStack.Pop();
			}
		}
		// Makes sure the result ends with the hinting marker, fill command and terminator,
		// whatever the glyph program emitted.
		result = AppendTerminators(result);
		if (charStringsOut != null)
		{
			byte[] array = ((DecryptingStream)stream).GetDecodedBytes();
			charStringsOut.SetEntryByName(name, new ArrayNode(array, charStringsOut.IsDirty()));
		}
		return new Glyph2(result, widthX, sideBearingX, name);
	}

	/// <summary>
	/// Reads until the stream ends or a composite accent (escape 6) runs. Bytes 0 to 31 are
	/// commands, with 12 introducing a second command byte, and 32 and above start numbers. The
	/// result is a read-only snapshot of items. Nested calls also build one, but CallSubroutine
	/// ignores it.
	/// </summary>
	internal ValueList3 ExecuteProgram()
	{
		firstCounter = 0;
		secondCounter = 0;
		int num2;
		bool flag = false;
		do
		{
			num2 = stream.ReadByte();
			if (num2 < 0)
			{
				flag = true;
				continue;
			}
			if (num2 >= 0 && num2 <= 31)
			{
				if (num2 == 12)
				{
					int escape = stream.ReadByte();
					switch (escape)
					{
					case 6:
						Seac();
						flag = true;
						break;
					case 7:
						Sbw();
						break;
					// Escape 0 removes nothing; escapes 1 and 2 discard six operands, and bytes 1
					// and 3 below discard two.
					case 0:
						Drop(0);
						break;
					case 33:
						SetCurrentPoint();
						break;
					case 16:
						CallOtherSubroutine();
						break;
					case 17:
						PopFromOtherStack();
						break;
					case 12:
						Div();
						break;
					case 2:
						Drop(6);
						break;
					case 1:
						Drop(6);
						break;
					default:
						// Unknown escape codes are only logged; decoding continues with the next
						// byte.
						Console.Error.WriteLine("7d0095785342a0ac" + escape + "df8f1cde53a19ea1");
						break;
					}
					continue;
				}
				switch (num2)
				{
				case 11:
					// Byte 11 is skipped with no effect. A nested program therefore ends only at
					// the end of its stream or at escape 6.
					continue;
				case 14:
					AddOperator("f57eca0e81e99226");
					continue;
				case 13:
					Hsbw();
					continue;
				case 9:
					AddOperator("d099ffba648da00b");
					continue;
				case 6:
					HorizontalLineTo();
					continue;
				case 22:
					HMoveTo();
					continue;
				case 31:
					HVCurveTo();
					continue;
				case 5:
					RLineTo();
					continue;
				case 21:
					RMoveTo();
					continue;
				case 8:
					RRCurveTo();
					continue;
				case 30:
					VHCurveTo();
					continue;
				case 7:
					VerticalLineTo();
					continue;
				case 4:
					VMoveTo();
					continue;
				case 10:
					CallSubroutine();
					continue;
				case 3:
					Drop(2);
					continue;
				case 1:
					Drop(2);
					continue;
				}
				Console.Error.WriteLine("7d0095785342a0ac" + num2 + "df8f1cde53a19ea1");
			}
			else
			{
				// The lead byte decides how many further bytes the number takes.
				int num3 = ReadNumber(num2);
				PushNumber(num3);
			}
		}
		while (!flag);
		// Snapshot of items in order; later changes to the list do not affect the returned
		// program.
		DocumentItem[] array = new DocumentItem[items.Count];
		IEnumerator<DocumentItem> enumerator = items.GetEnumerator();
		int num4 = 0;
		while (enumerator.MoveNext())
		{
			array[num4++] = enumerator.Current;
		}
		program = new ValueList3(array, readOnly);
		program.Disable();
		return program;
	}

	/// <summary>
	/// Cases by the last two items: if the last is not a fill command, a hinting marker is added
	/// unless the one before is already a marker, then a fill command. If the last is a fill
	/// command but the one before is not a marker, only a marker is added. A terminator always ends
	/// the list.
	/// </summary>
	private ValueList3 AppendTerminators(ValueList3 source)
	{
		List<DocumentItem> list = new List<DocumentItem>();
		if (!(source.GetItem(source.Size() - 1) is FillAlternateCommand))
		{
			if (!(source.GetItem(source.Size() - 2) is HintingMarker))
			{
				list.Add(new HintingMarker());
			}
			list.Add(new FillAlternateCommand());
		}
		else if (!(source.GetItem(source.Size() - 2) is HintingMarker))
		{
			list.Add(new HintingMarker());
		}
		list.Add(new TerminatorOperator());
		DocumentItem[] array = new DocumentItem[source.Size() + list.Count];
		for (int i = 0; i < source.Size(); i++)
		{
			array[i] = source.GetItem(i);
		}
		for (int j = 0; j < list.Count; j++)
		{
			array[source.Size() + j] = list[j];
		}
		ValueList3 result = new ValueList3(array, readOnly);
		result.Disable();
		return result;
	}

	/// <summary>
	/// Decrypting streams decode numbers themselves. Raw subroutine bytes in a MemoryStream are
	/// decoded here. Examples: 139 gives 0, 32 gives -107; 247 then 0 gives 108; 250 then 255 gives
	/// 3*256+255+108 = 1131; 251 then 0 gives -108. A lead byte of 255 reads four bytes, most
	/// significant first.
	/// </summary>
	private int ReadNumber(int first)
	{
		if (stream is DecryptingStream)
		{
			return ((DecryptingStream)stream).ReadNumber(first);
		}
		int num = 0;
		if (first >= 32 && first <= 246)
		{
			num = first - 139;
		}
		else if (first >= 247 && first <= 250)
		{
			int num2 = stream.ReadByte();
			num = (first - 247) * 256 + num2 + 108;
		}
		else if (first >= 251 && first <= 254)
		{
			int num3 = stream.ReadByte();
			num = -(first - 251) * 256 - num3 - 108;
		}
		else
		{
			num = (stream.ReadByte() << 24) + (stream.ReadByte() << 16) + (stream.ReadByte() << 8) + stream.ReadByte();
		}
		return num;
	}

	/// <summary>
	/// Like the other drawing handlers, it adds each operand to the current point before appending
	/// the operator, so the operands must already be at the end of items.
	/// </summary>
	private void HorizontalLineTo()
	{
		AddOperand(1, ref currentX, "2864529f5d6d2200");
		DocumentItem item = operators.GetEntryByName("c10be84b817a74f0");
		items.Add(item);
	}

	private void VerticalLineTo()
	{
		AddOperand(1, ref currentY, "bc7b1207ef28c54b");
		DocumentItem item = operators.GetEntryByName("c10be84b817af900");
		items.Add(item);
	}

	private void RLineTo()
	{
		AddOperand(2, ref currentX, "56f544902e7d5304");
		AddOperand(1, ref currentY, "56f544902e7d5304");
		DocumentItem item = operators.GetEntryByName("c10be84b817afdc9");
		items.Add(item);
	}

	private void HVCurveTo()
	{
		// Offsets count back from the end of items: the fourth and third operands move x, and the
		// last two move y.
		AddOperand(4, ref currentX, "279beaf79e0c9b4f");
		AddOperand(3, ref currentX, "279beaf79e0c9b4f");
		AddOperand(2, ref currentY, "279beaf79e0c9b4f");
		AddOperand(1, ref currentY, "279beaf79e0c9b4f");
		DocumentItem item = operators.GetEntryByName("c10be84b817aec7c");
		items.Add(item);
	}

	private void VHCurveTo()
	{
		AddOperand(4, ref currentY, "279beaf79e0c9b4f");
		AddOperand(3, ref currentX, "279beaf79e0c9b4f");
		AddOperand(2, ref currentY, "279beaf79e0c9b4f");
		AddOperand(1, ref currentX, "279beaf79e0c9b4f");
		DocumentItem item = operators.GetEntryByName("c10be84b817af118");
		items.Add(item);
	}

	private void RRCurveTo()
	{
		AddOperand(6, ref currentX, "6e28c7da918e244c");
		AddOperand(5, ref currentY, "6e28c7da918e244c");
		AddOperand(4, ref currentX, "6e28c7da918e244c");
		AddOperand(3, ref currentY, "6e28c7da918e244c");
		AddOperand(2, ref currentX, "6e28c7da918e244c");
		AddOperand(1, ref currentY, "6e28c7da918e244c");
		DocumentItem item = operators.GetEntryByName("c10be84b817af96f");
		items.Add(item);
	}

	/// <summary>
	/// If ResolveMoveOperator returns another name, the move is emitted as a horizontal line
	/// instead.
	/// </summary>
	private void HMoveTo()
	{
		string text = ResolveMoveOperator("c10be84b817af461");
		if (text.Equals("c10be84b817af461"))
		{
			AddOperand(1, ref currentX, "1e4e9ec9d051c383");
			startX = currentX;
			// When the item just before the operand is an operator whose name contains either
			// marker in IsPrecededByOperator, a close-path operator is inserted ahead of the
			// operand.
			if (IsPrecededByOperator(2))
			{
				InsertClosePath(1);
			}
			DocumentItem item = operators.GetEntryByName(text);
			items.Add(item);
		}
		else
		{
			HorizontalLineTo();
		}
	}

	private void VMoveTo()
	{
		string text = ResolveMoveOperator("c10be84b817af830");
		if (text.Equals("c10be84b817af830"))
		{
			AddOperand(1, ref currentY, "c697d2548cfe4c95");
			startY = currentY;
			if (IsPrecededByOperator(2))
			{
				InsertClosePath(1);
			}
			DocumentItem item = operators.GetEntryByName(text);
			items.Add(item);
		}
		else
		{
			VerticalLineTo();
		}
	}

	/// <summary>
	/// Two operands: x is taken from two back, y from one back; both become the new start point.
	/// </summary>
	private void RMoveTo()
	{
		string text = ResolveMoveOperator("6914e2460fea5e04");
		if (text.Equals("6914e2460fea5e04"))
		{
			AddOperand(2, ref currentX, "b17c568fb8654fd4");
			startX = currentX;
			AddOperand(1, ref currentY, "b17c568fb8654fd4");
			startY = currentY;
			if (IsPrecededByOperator(3))
			{
				InsertClosePath(2);
			}
			DocumentItem item = operators.GetEntryByName(text);
			items.Add(item);
		}
		else
		{
			RLineTo();
		}
	}

	/// <summary>
	/// Offset 1 is the newest item. A non-integer in that slot throws with the caller's message.
	/// </summary>
	private void AddOperand(int offset, ref int coordinate, string error)
	{
		DocumentItem operand = items[items.Count - offset];
		if (operand is IntegerValue)
		{
			coordinate += ((IntegerValue)operand).GetInt();
			return;
		}
		throw new Exception(error);
	}

	/// <summary>
	/// Inserts the operator that ExecuteProgram maps from byte 9, placed offset items from the end,
	/// so it lands before the move's operands.
	/// </summary>
	private void InsertClosePath(int offset)
	{
		DocumentItem item = operators.GetEntryByName("d099ffba648da00b");
		items.Insert(items.Count - offset, item);
		if (charStringsOut != null)
		{
			// The count includes the inserted item itself; 9 is the byte ExecuteProgram maps to
			// the inserted operator.
			NotifyInsertion(offset + 1);
		}
	}

	private void NotifyInsertion(int count)
	{
		if (stream is DecryptingStream)
		{
			((DecryptingStream)stream).Mark(9, count);
		}
	}

	private void AddOperator(string name)
	{
		DocumentItem operatorItem = operators.GetEntryByName(name);
		if (operatorItem == null)
		{
			throw new Exception("7d0095785342a0ac" + name + "e1b69898cdc210893ef5a754f7d36f07");
		}
		items.Add(operatorItem);
	}

	/// <summary>
	/// Keeps the move name when the program is short (4 items or fewer), when a marker or fill
	/// command sits just before the operands, or when the path has returned to its start point.
	/// Otherwise it may merge the move with a preceding path start and returns a line name from
	/// SimplifyOperator.
	/// </summary>
	private string ResolveMoveOperator(string name)
	{
		if (items.Count <= 4)
		{
			return name;
		}
		if (name.Equals("6914e2460fea5e04") && (items[items.Count - 3] is HintingMarker || items[items.Count - 3] is FillAlternateCommand))
		{
			return name;
		}
		if ((name.Equals("c10be84b817af461") || name.Equals("c10be84b817af830")) && (items[items.Count - 2] is HintingMarker || items[items.Count - 2] is FillAlternateCommand))
		{
			return name;
		}
		if (currentX == startX && currentY == startY)
		{
			return name;
		}
		// A one-operand move whose previous operator sits just before its operand.
		if (items[items.Count - 2] is ActionBase2)
		{
			ActionBase2 previous = (ActionBase2)items[items.Count - 2];
			if (previous.OperationName().Contains("1ba229da03a0e5b9b86c"))
			{
				if (items.Count <= 6)
				{
					return name;
				}
				if (previous.OperationName().Equals("c10be84b817af461") || previous.OperationName().Equals("c10be84b817af830"))
				{
					// Example: [..., a, b, P, v] becomes [..., v, b]: the new operand overwrites
					// the slot four back, and P and v are removed.
					items[items.Count - 4] = items[items.Count - 1];
					items.RemoveRange(items.Count - 2, 2);
				}
				else
				{
					items[items.Count - 4] = items[items.Count - 1];
					items.RemoveRange(items.Count - 3, 3);
				}
				return SimplifyOperator(name);
			}
			return SimplifyOperator(name);
		}
		// A two-operand move whose previous operator sits before both operands.
		if (items[items.Count - 3] is ActionBase2)
		{
			ActionBase2 previous2 = (ActionBase2)items[items.Count - 3];
			if (previous2.OperationName().Contains("1ba229da03a0e5b9b86c"))
			{
				if (items.Count <= 6)
				{
					return name;
				}
				if (previous2.OperationName().Equals("c10be84b817af461") || previous2.OperationName().Equals("c10be84b817af830"))
				{
					// Example: [..., a, b, P, u, v] becomes [..., a, u, v]; in the else branch,
					// [..., a, b, P, u, v] becomes [..., u, v].
					items[items.Count - 3] = items[items.Count - 1];
					items[items.Count - 4] = items[items.Count - 2];
					items.RemoveRange(items.Count - 2, 2);
				}
				else
				{
					items[items.Count - 4] = items[items.Count - 1];
					items[items.Count - 5] = items[items.Count - 2];
					items.RemoveRange(items.Count - 3, 3);
				}
				return SimplifyOperator(name);
			}
			return SimplifyOperator(name);
		}
		return SimplifyOperator(name);
	}

	private bool IsPrecededByOperator(int offset)
	{
		if (items[items.Count - offset] is ActionBase2)
		{
			ActionBase2 previous = (ActionBase2)items[items.Count - offset];
			if (previous.OperationName().Contains("f7a37b03bcb56a94") || previous.OperationName().Contains("62a9e5e3ff4037f2"))
			{
				return true;
			}
		}
		return false;
	}

	private string SimplifyOperator(string name)
	{
		// Drops the last six characters of the move name and maps the stem to the name used by
		// HorizontalLineTo, VerticalLineTo or RLineTo; any other stem gives RLineTo's.
		string text = name.Substring(0, name.Length - 6);
		if (text.Equals("106d9b89e067665d"))
		{
			return "c10be84b817a74f0";
		}
		if (text.Equals("106ca9899da451b9"))
		{
			return "c10be84b817af900";
		}
		return "c10be84b817afdc9";
	}

	private void PushNumber(int value)
	{
		items.Add(new IntegerValue(value));
	}

	private void Drop(int count)
	{
		for (int i = 0; i < count; i++)
		{
			items.RemoveAt(items.Count - 1);
		}
	}

	/// <summary>
	/// Throws if the last item is not an IntegerValue or if items is empty.
	/// </summary>
	private int PopInt()
	{
		int result = ((IntegerValue)items[items.Count - 1]).GetInt();
		items.RemoveAt(items.Count - 1);
		return result;
	}

	/// <summary>
	/// The width is on top, with the side bearing below it. Inside a composite, the width is
	/// discarded and only the side bearing positions the path.
	/// </summary>
	private void Hsbw()
	{
		if (inComposite)
		{
			PopInt();
			int num = PopInt();
			StartPath(num);
			return;
		}
		widthY = 0;
		widthX = PopInt();
		sideBearingY = 0;
		sideBearingX = PopInt();
		StartPath(sideBearingX);
	}

	/// <summary>
	/// Pops in order width y, width x, side bearing y, side bearing x.
	/// </summary>
	private void Sbw()
	{
		if (inComposite)
		{
			PopInt();
			PopInt();
			PopInt();
			int num = PopInt();
			StartPath(num);
			return;
		}
		widthY = PopInt();
		widthX = PopInt();
		sideBearingY = PopInt();
		sideBearingX = PopInt();
		StartPath(sideBearingX);
	}

	/// <summary>
	/// The divisor is on top. 0/0 gives 0; any other division by zero throws. Integer division
	/// truncates, so 7 and 2 give 3, and -7 and 2 give -3.
	/// </summary>
	private void Div()
	{
		int num = PopInt();
		int num2 = PopInt();
		if (num == 0)
		{
			if (num2 == 0.0)
			{
				PushNumber(0);
				return;
			}
			throw new Exception("472b3e2726b7e166");
		}
		int num3 = num2 / num;
		PushNumber(num3);
	}

	/// <summary>
	/// Emits x, 0 and the path-start operator that ResolveMoveOperator looks for. Both points are
	/// reset to (x, 0).
	/// </summary>
	private void StartPath(int x)
	{
		items.Add(new IntegerValue(x));
		items.Add(new IntegerValue(0));
		items.Add(operators.GetEntryByName("1ba229da03a0e5b9b86c"));
		currentY = (startY = 0);
		startX = x;
		currentX = startX;
		currentY = startY;
	}

	/// <summary>
	/// Moves the current point without emitting any item: y is on top, x below it.
	/// </summary>
	private void SetCurrentPoint()
	{
		startY = PopInt();
		startX = PopInt();
		currentX = startX;
		currentY = startY;
	}

	private void EnsureCallDepth()
	{
		if (callDepth > MaxCallDepth)
		{
			throw new Exception("Subroutine nesting too deep");
		}
	}

	/// <summary>
	/// Missing or empty entries are skipped, but their index is still consumed. The subroutine
	/// writes into the same items list, so its output appears inline.
	/// </summary>
	private void CallSubroutine()
	{
		int num = PopInt();
		EnsureCallDepth();
		DocumentItem entry = subroutines.GetItem(num);
		if (entry == null)
		{
			return;
		}
		// Byte arrays are read raw, so ReadNumber decodes their numbers itself.
		if (entry is ArrayNode)
		{
			ArrayNode data = (ArrayNode)entry;
			if (data.Size() == 0)
			{
				return;
			}
			stateStack.Push(new ParserState3(items, stream, callDepth));
			stream = new MemoryStream(data.GetBytes());
			callDepth++;
			ExecuteProgram();
			if (charStringsOut != null && subroutines.GetItem(num) == null)
			{
				byte[] array = data.GetBytes();
				subroutines.Set(num, new ArrayNode(array, data.IsDirty()));
			}
			ParserState3 state = stateStack.Pop();
			stream = state.GetStream();
			callDepth--;
		}
		else
		{
			// Encrypted subroutines are decrypted. When recording, their decoded bytes replace the
			// entry, so later calls take the raw ArrayNode path.
			TextSegment6 segment = (TextSegment6)entry;
			if (segment.GetCount() == 0)
			{
				return;
			}
			stateStack.Push(new ParserState3(items, stream, callDepth));
			stream = new DecryptingStream(segment.GetData(), 4330, keyLength, (charStringsOut != null) ? (segment.GetData().Length * 2) : 0);
			callDepth++;
			ExecuteProgram();
			if (charStringsOut != null)
			{
				byte[] array2 = ((DecryptingStream)stream).GetDecodedBytes();
				subroutines.Set(num, new ArrayNode(array2, segment.IsReadOnly()));
			}
			ParserState3 state2 = stateStack.Pop();
			stream = state2.GetStream();
			callDepth--;
			segment.Reset();
		}
	}

	private void CallOtherSubroutine()
	{
		// The index is on top and the argument count below it. Arguments are moved to evalStack
		// top first.
		int num = PopInt();
		int num2 = PopInt();
		DocumentItem entry = otherSubroutines.GetItem(num);
		try
		{
			for (int i = 0; i < num2; i++)
			{
				IntegerValue item = new IntegerValue(PopInt());
				evalStack.Push(item);
			}
		}
		catch (Exception)
		{
			// Missing or non-integer arguments are swallowed here. The message is printed only
			// when the global suppress flag is set.
			if (ContentLoader.GetGlobalSuppress())
			{
				Console.WriteLine("30c13e45880815f8" + num2 + "e6f1770fc57bb05b");
			}
		}
		if (entry is ValueList3)
		{
			ValueList3 source = (ValueList3)entry;
			if (source.Size() == 0)
			{
				return;
			}
			// The stored program is copied with an EndMarker appended before evalStack runs it.
			ValueList3 extended = new ValueList3(source.Size() + 1, readOnly);
			extended.Disable();
			for (int i = 0; i < source.Size(); i++)
			{
				extended.Set(i, source.GetItem(i));
			}
			extended.Set(source.Size(), new EndMarker());
			evalStack.ExecuteOperation(extended);
		}
	}

	private void PopFromOtherStack()
	{
		// Peeks rather than pops, so the value stays on evalStack until Decode trims it.
		IntegerValue item = evalStack.PeekAsIntValue();
		items.Add(item);
	}

	/// <summary>
	/// Pops accent code, base code, accent dy and dx, and discards a fifth operand. ExecuteProgram
	/// stops after this returns.
	/// </summary>
	private void Seac()
	{
		int accentCode = PopInt();
		int baseCode = PopInt();
		int accentDy = PopInt();
		int accentDx = PopInt();
		PopInt();
		EnsureCallDepth();
		inComposite = true;
		ValueList3 encoding = font.GetArray("ced816eb919dec04");
		ConfigSection charStrings = font.GetNode("fb3d0466b8e017df");
		string text = encoding.GetString(baseCode).Name();
		string text2 = HandlerRegistry.GetInstance().Get("4b19608a47a9af8d").ResolveText(baseCode);
		// The registry's name is used when the encoding gives the placeholder name or disagrees
		// with it. A placeholder result abandons the composite.
		if (text.Equals("f7a37b03bcb56a94") || !text.Equals(text2))
		{
			text = text2;
		}
		if (text.Equals("f7a37b03bcb56a94"))
		{
			inComposite = false;
			return;
		}
		DocumentItem glyphEntry = charStrings.GetEntryByName(text);
		ValueList3 glyphProgram = null;
		if (glyphEntry is Glyph2)
		{
			Glyph2 glyph = (Glyph2)glyphEntry;
			if (glyph.Style() != null && glyph.Style().Size() > 0)
			{
				glyphProgram = glyph.Style();
			}
		}
		else
		{
			// The base glyph is decoded into a fresh list; the caller's list is restored from
			// stateStack afterwards.
			TextSegment6 segment = (TextSegment6)glyphEntry;
			stateStack.Push(new ParserState3(items, stream, callDepth));
			items = new List<DocumentItem>();
			stream = new DecryptingStream(segment.GetData(), 4330, keyLength, (charStringsOut != null) ? (segment.GetData().Length * 2) : 0);
			callDepth++;
			glyphProgram = ExecuteProgram();
			segment.Reset();
			if (charStringsOut != null)
			{
				byte[] array = ((DecryptingStream)stream).GetDecodedBytes();
				charStringsOut.SetEntryByName(text, new ArrayNode(array, charStringsOut.IsDirty()));
			}
			ParserState3 state = stateStack.Pop();
			items = state.GetItems();
			stream = state.GetStream();
			callDepth--;
		}
		for (int i = 0; i < glyphProgram.Length; i++)
		{
			items.Add(glyphProgram.GetItem(i));
		}
		// Positions the accent: its offsets are followed by the path-start operator.
		items.Add(new IntegerValue(accentDx));
		items.Add(new IntegerValue(accentDy));
		items.Add(operators.GetEntryByName("1ba229da03a0e5b9b86c"));
		string text3 = encoding.GetString(accentCode).Name();
		string text4 = HandlerRegistry.GetInstance().Get("4b19608a47a9af8d").ResolveText(accentCode);
		string text5 = text3;
		if (text3.Equals("f7a37b03bcb56a94") || !text3.Equals(text4))
		{
			text5 = text4;
		}
		if (text5.Equals("f7a37b03bcb56a94"))
		{
			inComposite = false;
			return;
		}
		glyphEntry = charStrings.GetEntryByName(text5);
		if (glyphEntry is Glyph2)
		{
			Glyph2 accentGlyph = (Glyph2)glyphEntry;
			if (accentGlyph.Style() != null && accentGlyph.Style().Size() > 0)
			{
				glyphProgram = accentGlyph.Style();
			}
		}
		else
		{
			TextSegment6 accentSegment = (TextSegment6)glyphEntry;
			stateStack.Push(new ParserState3(items, stream, callDepth));
			items = new List<DocumentItem>();
			stream = new DecryptingStream(accentSegment.GetData(), 4330, keyLength, (charStringsOut != null) ? (accentSegment.GetData().Length * 2) : 0);
			callDepth++;
			glyphProgram = ExecuteProgram();
			accentSegment.Reset();
			if (charStringsOut != null)
			{
				byte[] array2 = ((DecryptingStream)stream).GetDecodedBytes();
				charStringsOut.SetEntryByName(text5, new ArrayNode(array2, charStringsOut.IsDirty()));
			}
			ParserState3 state2 = stateStack.Pop();
			items = state2.GetItems();
			stream = state2.GetStream();
			callDepth--;
		}
		// Skips the accent program's first three items, which its width command emits through
		// StartPath when inComposite is set, so the offset emitted above is used instead.
		for (int i = 3; i < glyphProgram.Length; i++)
		{
			items.Add(glyphProgram.GetItem(i));
		}
		inComposite = false;
	}
}
