/*
 * Turns a parsed formula tree into binary tokens. Each FormulaNode2 goes through CompileFunction,
 * which stores a byte array on the node with SetData and returns one of the shared ValueKind6
 * arrays from FunctionDescriptor. Constants, operators, a few special-cased functions, entries of
 * a lazily built name table and other named functions each get their own token layout. Anything
 * left over is compiled as an operand: a string, a number, a cell, span or sheet-range area, a
 * comma list, or a defined or external name. Reference encoders share WriteRow and WriteColumn,
 * whose output depends on aafl() and the origin aaff and aafg, while aafm() switches references to
 * sheet-qualified, all-absolute tokens; extra byte arrays such as array-constant bodies go to aafd
 * as aafc grows by their length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Cells;

/// <summary>
/// Subclass of FormulaCompilerBase. SupportsRangeRefs reports false and GetMaxBounds supplies fixed
/// limits, while the reference parser here still rejects column indexes past 255.
/// </summary>
internal sealed class WorksheetFormulaParser : FormulaCompilerBase
{
	/// <summary>
	/// Marks a table entry with no upper argument limit, so CheckArgumentCount accepts any count
	/// above the minimum. The one-byte count fields in CompileVariableFunction and CompileSum still
	/// cap the count at 255.
	/// </summary>
	private const int Unbounded = int.MaxValue;

	/// <summary>
	/// Name-to-entry cache filled by CreateBuiltInFunctions on the first GetBuiltInFunctions call
	/// and reused afterwards. It uses the default comparer, so lookups are exact and
	/// case-sensitive.
	/// </summary>
	private static Dictionary<string, BuiltInFunction> builtInFunctions;

	/// <summary>
	/// One row of the built-in table. Index is written into the token, FixedArgs picks the
	/// three-byte CompileFixedFunction layout over the four-byte CompileVariableFunction one,
	/// MinArgs and MaxArgs bound the child count, and ArgsOptional lets a node with no child list
	/// pass the count check.
	/// </summary>
	private sealed class BuiltInFunction
	{
		internal readonly ushort Index;

		internal readonly bool FixedArgs;

		internal readonly int MinArgs;

		internal readonly int MaxArgs;

		internal readonly bool ArgsOptional;

		internal BuiltInFunction(ushort index, bool fixedArgs, int minArgs, int maxArgs, bool argsOptional)
		{
			Index = index;
			FixedArgs = fixedArgs;
			MinArgs = minArgs;
			MaxArgs = maxArgs;
			ArgsOptional = argsOptional;
		}
	}

	internal WorksheetFormulaParser(Aspose.Cells.WorksheetCollection c) : base(c)
	{
	}

	[SpecialName]
	internal override bool SupportsRangeRefs()
	{
		return false;
	}

	/// <summary>
	/// Dispatches one node in a fixed order: custom function, array, nameless node, constant,
	/// operator, special function, built-in table, other function, and finally operand. The first
	/// stage that matches ends the search, so a text matching several stages is compiled only by
	/// the earliest one. Every branch leaves the node's token bytes in its data, and array
	/// constants also append their body to aafd.
	/// </summary>
	internal override ValueKind6[] CompileFunction(FormulaNode2 c, ValueKind6 e, ParseOptions g)
	{
		if (c.GetKind() == TokenKind.CustomFunction)
		{
			// Byte 1 holds one more than the child count, so 254 children is the most that still
			// fits in one byte (254 + 1 = 255).
			int count = (c.GetChildren() == null) ? 0 : c.GetChildren().Count;
			if (count > 254)
			{
				throw FormulaError();
			}
			// Four bytes: a lead byte chosen by kind through TokenFor, the adjusted count, then
			// 255 and 0, which bytes 2 and 3 read as the little-endian ushort 255.
			c.SetData(new byte[4]);
			c.GetData()[0] = TokenFor(e, 34, 66, 98);
			c.GetData()[1] = (byte)(count + 1);
			c.GetData()[2] = 255;
			return FunctionDescriptor.bhdr;
		}
		if (c.GetKind() == TokenKind.Array)
		{
			// An array node needs its first child, so a missing or empty child list is a formula
			// error.
			if (c.GetChildren() == null || c.GetChildren().Count == 0)
			{
				throw FormulaError();
			}
			object item = c.GetChildren()[0];
			// A null first child gives an eight-byte token led by 96 and an all-zero three-byte
			// body in aafd, with aafc raised by 3 to match.
			if (item == null)
			{
				c.SetData(new byte[8]);
				c.GetData()[0] = 96;
				aafc += 3;
				aafd.Add(new byte[3]);
				return FunctionDescriptor.bhds;
			}
			// The body is a three-byte header followed by every item's encoding, row by row. num2
			// starts at 3 for the header and adds each item's length, so a 2 by 3 array of numbers
			// needs 3 + 6 × 9 = 57 bytes.
			if (item is FormulaNode2[][] array5)
			{
				c.SetData(new byte[8]);
				// The lead byte is 64 only for a Value request; Reference, Array and any other
				// kind get 96.
				c.GetData()[0] = ((e != ValueKind6.Value) ? ((byte)96) : ((byte)64));
				ArrayList arrayList = new ArrayList();
				int num2 = 3;
				for (int i = 0; i < array5.Length; i++)
				{
					for (int j = 0; j < array5[i].Length; j++)
					{
						FormulaNode2 node = array5[i][j];
						CompileArrayItem(node);
						arrayList.Add(node.GetData());
						num2 += node.GetData().Length;
					}
				}
				byte[] value = new byte[num2];
				aafd.Add(value);
				aafc += num2;
				// Byte 0 is the column count minus one, taken from the first row, and bytes 1–2
				// the row count minus one; the 2 by 3 example writes 2, then 1, 0.
				value[0] = (byte)(array5[0].Length - 1);
				Array.Copy(BitConverter.GetBytes((ushort)(array5.Length - 1)), 0, value, 1, 2);
				int num3 = 3;
				for (int i = 0; i < arrayList.Count; i++)
				{
					byte[] array4 = (byte[])arrayList[i];
					Array.Copy(array4, 0, value, num3, array4.Length);
					num3 += array4.Length;
				}
			}
			return FunctionDescriptor.bhds;
		}
		string text = c.GetName();
		if (text == null)
		{
			// A node with no name compiles to the single byte 22.
			c.SetData(new byte[1] { 22 });
			return FunctionDescriptor.bhdr;
		}
		if (c.GetKind() == TokenKind.Constant)
		{
			// Constant nodes never reach the operator or function lookups, even when their text
			// matches one of those names.
			return CompileConstant(c, text, e);
		}
		ValueKind6[] result;
		if (TryCompileOperator(c, text, e, out result))
		{
			return result;
		}
		if (TryCompileSpecialFunction(c, text, e, g, out result))
		{
			return result;
		}
		BuiltInFunction function;
		if (GetBuiltInFunctions().TryGetValue(text, out function))
		{
			// The child count is checked against the entry's limits first, which throws on a
			// mismatch, then the layout is chosen by FixedArgs.
			CheckArgumentCount(c, function.MinArgs, function.MaxArgs, function.ArgsOptional);
			if (function.FixedArgs)
			{
				return CompileFixedFunction(c, function.Index, e, g);
			}
			return CompileVariableFunction(c, function.Index, e, g);
		}
		// Functions missing from the table are resolved through LookupFunction inside
		// CompileNamedFunction; anything else, such as a reference or a literal, is compiled as an
		// operand.
		if (c.GetKind() == TokenKind.Function || c.GetKind() == TokenKind.CustomFunction)
		{
			return CompileNamedFunction(c, e, g);
		}
		CompileOperand(c, e);
		return FunctionDescriptor.bhdq;
	}

	/// <summary>
	/// Maps a constant's text to a short token. Empty text and one exact string give the
	/// empty-string bytes {23, 0, 0} also written by CompileOperand; one string gives {21}; a known
	/// error text gives {28, code}; two exact and two case-insensitive strings give {29, 0} or {29,
	/// 1}; any other text is compiled as an operand.
	/// </summary>
	private ValueKind6[] CompileConstant(FormulaNode2 c, string text, ValueKind6 e)
	{
		if (text.Length == 0 || text == StringTable.xjd(-301352354))
		{
			c.SetData(new byte[3]);
			c.GetData()[0] = 23;
			return FunctionDescriptor.bhdq;
		}
		if (text == StringTable.xjd(-301452728))
		{
			c.SetData(new byte[1] { 21 });
			// This branch returns a new one-element array holding the requested kind itself rather
			// than a shared descriptor array.
			return new ValueKind6[1] { e };
		}
		// GetErrorCode returns -1 for text it does not know, so only its seven strings take this
		// branch.
		int errorCode = GetErrorCode(text);
		if (errorCode != -1)
		{
			c.SetData(new byte[2] { 28, (byte)errorCode });
			return FunctionDescriptor.bhdq;
		}
		if (text == StringTable.xjd(-301351972))
		{
			c.SetData(new byte[2] { 29, 0 });
			return FunctionDescriptor.bhdr;
		}
		if (text == StringTable.xjd(-301351961))
		{
			c.SetData(new byte[2] { 29, 1 });
			return FunctionDescriptor.bhdr;
		}
		// These two compares ignore case, while the exact checks above do not; both pairs produce
		// the same {29, 0} and {29, 1} tokens.
		if (StringHelper.EqualsIgnoreCase(text, StringTable.xjd(-301353507)))
		{
			c.SetData(new byte[2] { 29, 1 });
		}
		else if (StringHelper.EqualsIgnoreCase(text, StringTable.xjd(-301353503)))
		{
			c.SetData(new byte[2] { 29, 0 });
		}
		else
		{
			CompileOperand(c, e);
		}
		return FunctionDescriptor.bhdr;
	}

	/// <summary>
	/// Looks up one of seven fixed strings by exact match and returns its code byte (0, 7, 15, 23,
	/// 29, 36 or 42), or -1 when none matches. CompileConstant and CompileArrayItem use the code
	/// directly, and CompileSheetReference compares against the same string that maps to 23.
	/// </summary>
	private static int GetErrorCode(string text)
	{
		if (text == StringTable.xjd(-301374352))
		{
			return 0;
		}
		if (text == StringTable.xjd(-301374453))
		{
			return 7;
		}
		if (text == StringTable.xjd(-301395481))
		{
			return 15;
		}
		if (text == StringTable.xjd(-301374369))
		{
			return 23;
		}
		if (text == StringTable.xjd(-301374459))
		{
			return 29;
		}
		if (text == StringTable.xjd(-301374365))
		{
			return 36;
		}
		if (text == StringTable.xjd(-301372023))
		{
			return 42;
		}
		return -1;
	}

	/// <summary>
	/// Matches the node's name against fixed operator strings and writes a one-byte token. Binary
	/// forms first demand exactly two children, the two sign forms accept one or two and pick a
	/// unary or binary byte, and the rest take their token without any count check. A miss returns
	/// false with a null result so CompileFunction moves on to special functions.
	/// </summary>
	private static bool TryCompileOperator(FormulaNode2 c, string name, ValueKind6 e, out ValueKind6[] result)
	{
		if (name == StringTable.xjd(-301352415))
		{
			result = CompileBinaryOperator(c, 15, FunctionDescriptor.bhdr);
			return true;
		}
		if (name == StringTable.xjd(-301418063))
		{
			result = CompileSignOperator(c, 18, 3);
			return true;
		}
		if (name == StringTable.xjd(-301378435))
		{
			result = CompileSignOperator(c, 19, 4);
			return true;
		}
		if (name == StringTable.xjd(-301358173))
		{
			result = CompileBinaryOperator(c, 5, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301357307))
		{
			result = CompileBinaryOperator(c, 6, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301419994))
		{
			result = CompileBinaryOperator(c, 7, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301358165))
		{
			result = CompileBinaryOperator(c, 8, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301353964))
		{
			result = CompileOperatorToken(c, 16, FunctionDescriptor.bhdr);
			return true;
		}
		if (name == StringTable.xjd(-301351153))
		{
			result = CompileBinaryOperator(c, 17, FunctionDescriptor.bhdr);
			return true;
		}
		if (name == StringTable.xjd(-301423968))
		{
			result = CompileOperatorToken(c, 20, FunctionDescriptor.bhdq);
			return true;
		}
		// The same string is also a constant in CompileConstant; here too the result is a
		// one-element array holding the requested kind.
		if (name == StringTable.xjd(-301452728))
		{
			result = CompileOperatorToken(c, 21, new ValueKind6[1] { e });
			return true;
		}
		if (name == StringTable.xjd(-301382652))
		{
			result = CompileOperatorToken(c, 9, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301352423))
		{
			result = CompileOperatorToken(c, 11, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301450335))
		{
			result = CompileOperatorToken(c, 10, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301450344))
		{
			result = CompileOperatorToken(c, 12, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301382549))
		{
			result = CompileOperatorToken(c, 13, FunctionDescriptor.bhdq);
			return true;
		}
		if (name == StringTable.xjd(-301452268))
		{
			result = CompileOperatorToken(c, 14, FunctionDescriptor.bhdq);
			return true;
		}
		result = null;
		return false;
	}

	private static ValueKind6[] CompileBinaryOperator(FormulaNode2 c, byte token, ValueKind6[] result)
	{
		// Throws a formula error unless the node has exactly two children, then writes the single
		// token byte.
		CheckArgumentCount(c, 2, 2, false);
		return CompileOperatorToken(c, token, result);
	}

	private static ValueKind6[] CompileOperatorToken(FormulaNode2 c, byte token, ValueKind6[] result)
	{
		// The node's data becomes just the token byte, and the given kind array is returned
		// unchanged.
		c.SetData(new byte[1] { token });
		return result;
	}

	/// <summary>
	/// After the one-or-two child check, one child picks the unary byte and two the binary one: the
	/// first sign string gives 18 for one child and 3 for two, the second gives 19 or 4.
	/// </summary>
	private static ValueKind6[] CompileSignOperator(FormulaNode2 c, byte unaryToken, byte binaryToken)
	{
		CheckArgumentCount(c, 1, 2, false);
		c.SetData(new byte[1]);
		c.GetData()[0] = (c.GetChildren().Count == 1) ? unaryToken : binaryToken;
		return FunctionDescriptor.bhdq;
	}

	/// <summary>
	/// Handles six names that need more than a table entry: one inspects its first argument, one
	/// also calls aafn(true), three get a default second argument and one uses the CompileSum
	/// layout. Each match writes the node's data and returns true; false leaves the built-in table
	/// to try next.
	/// </summary>
	private bool TryCompileSpecialFunction(FormulaNode2 c, string name, ValueKind6 e, ParseOptions g, out ValueKind6[] result)
	{
		if (name == StringTable.xjd(-301449627))
		{
			CheckArgumentCount(c, 2, 4, false);
			result = CompileVariableFunction(c, 29, e, g);
			// When the first child is an Operator node named by either sign operator or by the
			// binary operators with tokens 5 and 6, the returned kinds become bhdt; the token
			// bytes already written stay as they are.
			FormulaNode2 first = (FormulaNode2)c.GetChildren()[0];
			if (first.GetKind() == TokenKind.Operator)
			{
				string op = first.GetName();
				if (op == StringTable.xjd(-301418063) || op == StringTable.xjd(-301378435) || op == StringTable.xjd(-301358173) || op == StringTable.xjd(-301357307))
				{
					result = FunctionDescriptor.bhdt;
				}
			}
			return true;
		}
		if (name == StringTable.xjd(-301457861))
		{
			CheckArgumentCount(c, 1, 2, false);
			result = CompileVariableFunction(c, 148, e, g);
			aafn(true);
			return true;
		}
		if (name == StringTable.xjd(-301464453))
		{
			result = CompileWithDefaultSecondArgument(c, 27, e, g);
			return true;
		}
		if (name == StringTable.xjd(-301458919))
		{
			result = CompileWithDefaultSecondArgument(c, 213, e, g);
			return true;
		}
		if (name == StringTable.xjd(-301458897))
		{
			result = CompileWithDefaultSecondArgument(c, 212, e, g);
			return true;
		}
		if (name == StringTable.xjd(-301464414))
		{
			// CheckArgumentCount rejects a missing or empty child list here, so CompileSum gets at
			// least one child on this path.
			CheckArgumentCount(c, 1, Unbounded, false);
			result = CompileSum(c, e);
			return true;
		}
		result = null;
		return false;
	}

	/// <summary>
	/// Pads a one-argument call to two by appending a new Constant child named by a fixed string,
	/// then compiles the node as a fixed two-argument function. The child is added to the tree in
	/// place, so it stays in the node's child list after this call. An empty list, or three or more
	/// children, fails the check for exactly two.
	/// </summary>
	private ValueKind6[] CompileWithDefaultSecondArgument(FormulaNode2 c, ushort index, ValueKind6 e, ParseOptions g)
	{
		if (c.GetChildren() == null)
		{
			throw FormulaError();
		}
		if (c.GetChildren().Count == 1)
		{
			FormulaNode2 node = new FormulaNode2();
			node.SetName(StringTable.xjd(-301355666));
			node.SetKind(TokenKind.Constant);
			c.AddChild(node);
		}
		if (c.GetChildren().Count != 2)
		{
			throw FormulaError();
		}
		return CompileFixedFunction(c, index, e, g);
	}

	/// <summary>
	/// A null child list passes only when argsOptional is set, while an empty list counts as zero
	/// and must meet minArgs. An optional entry with minimum 1 therefore accepts no list at all yet
	/// rejects an empty one. Bounds are inclusive: 3 passes a 3–5 range and 6 fails.
	/// </summary>
	private static void CheckArgumentCount(FormulaNode2 c, int minArgs, int maxArgs, bool argsOptional)
	{
		if (c.GetChildren() == null)
		{
			if (!argsOptional)
			{
				throw FormulaError();
			}
			return;
		}
		int count = c.GetChildren().Count;
		if (count < minArgs || count > maxArgs)
		{
			throw FormulaError();
		}
	}

	/// <summary>
	/// Builds the generic formula error: ExceptionType.Formula with the base class's shared message
	/// aafb.
	/// </summary>
	private static CellsException FormulaError()
	{
		return new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
	}

	/// <summary>
	/// Picks one of three lead bytes by requested kind; any other kind returns 0, leaving a zero
	/// lead byte. Every triple passed in this class steps by 32, such as 34, 66, 98.
	/// </summary>
	private static byte TokenFor(ValueKind6 kind, byte reference, byte value, byte array)
	{
		switch (kind)
		{
		case ValueKind6.Reference:
			return reference;
		case ValueKind6.Value:
			return value;
		case ValueKind6.Array:
			return array;
		default:
			return 0;
		}
	}

	private static Dictionary<string, BuiltInFunction> GetBuiltInFunctions()
	{
		// Builds the table on first use and stores it in the static field; later calls return that
		// same instance.
		Dictionary<string, BuiltInFunction> table = builtInFunctions;
		if (table == null)
		{
			table = CreateBuiltInFunctions();
			builtInFunctions = table;
		}
		return table;
	}

	/// <summary>
	/// Resolves the name through StringTable and adds the entry only when that name is not yet
	/// present, so for duplicate names the first registration in CreateBuiltInFunctions wins.
	/// </summary>
	private static void AddFunction(Dictionary<string, BuiltInFunction> table, int nameId, ushort index, bool fixedArgs, int minArgs, int maxArgs, bool argsOptional)
	{
		string name = StringTable.xjd(nameId);
		if (!table.ContainsKey(name))
		{
			table.Add(name, new BuiltInFunction(index, fixedArgs, minArgs, maxArgs, argsOptional));
		}
	}

	/// <summary>
	/// Fixed-count entry: minimum and maximum both equal argCount and a missing child list is
	/// rejected.
	/// </summary>
	private static void AddFixed(Dictionary<string, BuiltInFunction> table, int nameId, ushort index, int argCount)
	{
		AddFunction(table, nameId, index, true, argCount, argCount, false);
	}

	/// <summary>
	/// Variable-count entry, compiled in the four-byte layout; a missing child list is rejected.
	/// </summary>
	private static void AddVariable(Dictionary<string, BuiltInFunction> table, int nameId, ushort index, int minArgs, int maxArgs)
	{
		AddFunction(table, nameId, index, false, minArgs, maxArgs, false);
	}

	/// <summary>
	/// Entry whose node may have no child list at all; the fixed flag is passed through as given.
	/// </summary>
	private static void AddOptional(Dictionary<string, BuiltInFunction> table, int nameId, ushort index, bool fixedArgs, int minArgs, int maxArgs)
	{
		AddFunction(table, nameId, index, fixedArgs, minArgs, maxArgs, true);
	}

	/// <summary>
	/// Lists every table-driven function as a name id, a function index, a layout flag and an
	/// argument range. Several names share one index, such as 18, which is registered once as
	/// variable 1 to 1 and once as fixed 1. A name also handled by TryCompileOperator or
	/// TryCompileSpecialFunction is matched there first and never looked up in this table.
	/// </summary>
	private static Dictionary<string, BuiltInFunction> CreateBuiltInFunctions()
	{
		Dictionary<string, BuiltInFunction> t = new Dictionary<string, BuiltInFunction>();
		AddFixed(t, -301464550, 24, 1);
		AddFixed(t, -301464196, 99, 1);
		AddFixed(t, -301458864, 233, 1);
		// A 0 to Unbounded optional entry accepts no list, an empty one or any count, up to the
		// 255 that CompileVariableFunction allows.
		AddOptional(t, -301453083, 219, false, 0, Unbounded);
		AddFixed(t, -301457554, 214, 1);
		AddFixed(t, -301464313, 98, 1);
		AddFixed(t, -301458844, 232, 1);
		AddVariable(t, -301458979, 36, 1, Unbounded);
		AddVariable(t, -301457564, 18, 1, 1);
		AddFixed(t, -301464360, 18, 1);
		AddFixed(t, -301464309, 97, 2);
		AddFixed(t, -301458868, 234, 1);
		AddVariable(t, -301457577, 269, 1, Unbounded);
		AddVariable(t, -301459372, 5, 1, Unbounded);
		AddVariable(t, -301457455, 361, 1, Unbounded);
		AddVariable(t, -301457479, 270, 3, 5);
		AddVariable(t, -301457494, 272, 3, 5);
		AddFixed(t, -301458520, 273, 4);
		AddVariable(t, -301457712, 125, 1, 2);
		AddFixed(t, -301458536, 288, 2);
		AddFixed(t, -301464219, 111, 1);
		AddFixed(t, -301458550, 274, 2);
		AddFixed(t, -301458556, 275, 2);
		AddFixed(t, -301457598, 306, 2);
		AddVariable(t, -301449656, 100, 2, Unbounded);
		AddFixed(t, -301458244, 162, 1);
		AddFixed(t, -301458264, 121, 1);
		AddOptional(t, -301459030, 9, false, 0, 1);
		AddFixed(t, -301464279, 77, 1);
		AddFixed(t, -301458267, 276, 2);
		AddVariable(t, -301457514, 336, 1, Unbounded);
		AddFixed(t, -301458288, 277, 3);
		AddFixed(t, -301458620, 307, 2);
		AddFixed(t, -301464332, 16, 1);
		AddFixed(t, -301458830, 230, 1);
		AddVariable(t, -301458954, 0, 1, Unbounded);
		AddVariable(t, -301458974, 169, 1, Unbounded);
		AddFixed(t, -301459418, 347, 1);
		AddFixed(t, -301459404, 346, 2);
		AddFixed(t, -301458297, 308, 2);
		AddFixed(t, -301458189, 278, 3);
		AddFixed(t, -301464147, 65, 3);
		AddFixed(t, -301463734, 351, 3);
		AddFixed(t, -301463740, 352, 1);
		AddFixed(t, -301458709, 140, 1);
		AddFixed(t, -301458205, 42, 3);
		AddVariable(t, -301457811, 220, 2, 3);
		AddFixed(t, -301458212, 40, 3);
		AddFixed(t, -301458225, 199, 3);
		AddFixed(t, -301464180, 67, 1);
		AddVariable(t, -301458375, 247, 4, 5);
		AddVariable(t, -301457715, 144, 4, 5);
		AddFixed(t, -301458384, 235, 3);
		AddFixed(t, -301459398, 343, 1);
		AddVariable(t, -301458387, 318, 0, Unbounded);
		AddFixed(t, -301458407, 44, 3);
		AddFixed(t, -301458410, 43, 3);
		AddVariable(t, -301457915, 204, 1, 2);
		AddFixed(t, -301458429, 189, 3);
		AddFixed(t, -301458308, 45, 3);
		AddFixed(t, -301458321, 195, 3);
		AddFixed(t, -301458343, 41, 3);
		AddFixed(t, -301458346, 47, 3);
		AddFixed(t, -301458365, 196, 3);
		AddFixed(t, -301457985, 261, 1);
		AddFixed(t, -301458441, 279, 1);
		AddFixed(t, -301464242, 117, 2);
		AddFixed(t, -301464519, 21, 1);
		AddFixed(t, -301458452, 280, 3);
		AddFixed(t, -301458002, 184, 1);
		// Zero-argument optional entries pass only with no child list or an empty one. This name
		// id is also one of CompileConstant's exact strings, which is used instead when the node
		// is a Constant.
		AddOptional(t, -301351972, 35, true, 0, 0);
		AddFixed(t, -301458468, 281, 3);
		AddFixed(t, -301458488, 282, 3);
		AddVariable(t, -301457701, 124, 2, 3);
		AddVariable(t, -301458021, 205, 2, 3);
		AddVariable(t, -301459057, 14, 1, 3);
		AddFixed(t, -301458491, 285, 2);
		AddFixed(t, -301459273, 309, 3);
		AddFixed(t, -301458504, 252, 2);
		AddFixed(t, -301458025, 310, 2);
		AddVariable(t, -301459186, 57, 3, 5);
		AddFixed(t, -301458639, 286, 4);
		AddFixed(t, -301458655, 287, 3);
		AddFixed(t, -301458045, 271, 1);
		AddVariable(t, -301457500, 319, 0, Unbounded);
		AddVariable(t, -301457923, 358, 2, Unbounded);
		AddVariable(t, -301457950, 320, 0, Unbounded);
		AddVariable(t, -301457753, 101, 3, 4);
		AddFixed(t, -301464093, 71, 1);
		AddVariable(t, -301457439, 359, 1, 2);
		AddFixed(t, -301457956, 289, 4);
		AddVariable(t, -301449647, 1, 2, 3);
		AddVariable(t, -301457982, 244, 1, 1);
		AddFixed(t, -301464560, 25, 1);
		AddFixed(t, -301458113, 311, 2);
		AddVariable(t, -301457868, 167, 4, 6);
		AddVariable(t, -301459099, 62, 1, 2);
		AddFixed(t, -301458695, 129, 1);
		AddFixed(t, -301458783, 126, 1);
		AddFixed(t, -301458129, 198, 1);
		AddFixed(t, -301464427, 3, 1);
		AddFixed(t, -301464424, 2, 1);
		AddFixed(t, -301458881, 190, 1);
		AddFixed(t, -301458808, 128, 1);
		AddFixed(t, -301458145, 350, 4);
		AddFixed(t, -301464215, 105, 1);
		AddFixed(t, -301458787, 127, 1);
		AddVariable(t, -301458165, 322, 0, Unbounded);
		AddFixed(t, -301459320, 325, 2);
		AddVariable(t, -301457789, 115, 1, 2);
		AddVariable(t, -301458176, 208, 1, 2);
		AddFixed(t, -301464486, 32, 1);
		AddFixed(t, -301458052, 211, 1);
		AddVariable(t, -301459006, 49, 1, 4);
		AddOptional(t, -301464521, 22, true, 0, Unbounded);
		AddVariable(t, -301458071, 109, 1, 2);
		AddFixed(t, -301464530, 23, 1);
		AddFixed(t, -301458073, 290, 3);
		AddFixed(t, -301458091, 291, 3);
		AddVariable(t, -301459159, 51, 1, 4);
		AddFixed(t, -301458112, 292, 3);
		AddVariable(t, -301458949, 28, 2, 3);
		AddFixed(t, -301460811, 112, 1);
		AddVariable(t, -301459117, 64, 2, 3);
		AddVariable(t, -301459012, 7, 1, Unbounded);
		AddVariable(t, -301457470, 362, 1, Unbounded);
		AddVariable(t, -301457825, 227, 1, Unbounded);
		AddVariable(t, -301460831, 163, 1, 1);
		AddVariable(t, -301460845, 164, 1, 1);
		AddFixed(t, -301464468, 31, 3);
		AddFixed(t, -301460852, 210, 3);
		AddVariable(t, -301459386, 6, 1, Unbounded);
		AddVariable(t, -301457601, 363, 1, Unbounded);
		AddFixed(t, -301464104, 72, 1);
		AddFixed(t, -301460743, 61, 3);
		AddFixed(t, -301460746, 165, 2);
		AddFixed(t, -301464134, 39, 2);
		AddVariable(t, -301460766, 330, 0, Unbounded);
		AddFixed(t, -301464070, 68, 1);
		AddOptional(t, -301460769, 131, true, 0, Unbounded);
		AddOptional(t, -301464441, 10, true, 0, Unbounded);
		AddFixed(t, -301458670, 293, 4);
		AddFixed(t, -301458685, 294, 1);
		AddFixed(t, -301458573, 295, 3);
		AddFixed(t, -301458579, 296, 1);
		AddFixed(t, -301464500, 38, 1);
		AddOptional(t, -301464122, 74, true, 0, 0);
		AddFixed(t, -301460777, 353, 2);
		AddVariable(t, -301459195, 58, 3, 5);
		AddVariable(t, -301459035, 11, 2, Unbounded);
		AddFixed(t, -301460796, 298, 1);
		AddVariable(t, -301457735, 78, 3, 5);
		AddVariable(t, -301458997, 37, 1, Unbounded);
		AddFixed(t, -301459296, 312, 2);
		AddFixed(t, -301459216, 328, 2);
		AddVariable(t, -301460942, 329, 2, 3);
		AddFixed(t, -301460960, 299, 2);
		AddFixed(t, -301460973, 360, 1);
		AddOptional(t, -301464363, 19, true, 0, 0);
		AddVariable(t, -301459086, 59, 3, 5);
		AddFixed(t, -301458594, 300, 3);
		AddFixed(t, -301459236, 337, 2);
		AddVariable(t, -301457887, 168, 4, 6);
		AddVariable(t, -301460980, 317, 3, 4);
		AddVariable(t, -301406662, 183, 1, Unbounded);
		AddOptional(t, -301460871, 114, true, 1, 1);
		AddVariable(t, -301459177, 56, 3, 5);
		AddFixed(t, -301460876, 327, 2);
		AddFixed(t, -301459256, 342, 1);
		AddOptional(t, -301464166, 63, true, 0, 0);
		AddVariable(t, -301457808, 216, 2, 3);
		AddVariable(t, -301459096, 60, 3, 6);
		AddFixed(t, -301458761, 119, 4);
		AddFixed(t, -301460891, 207, 4);
		AddFixed(t, -301464457, 30, 2);
		AddVariable(t, -301457672, 116, 1, 2);
		AddVariable(t, -301460906, 209, 1, 2);
		AddVariable(t, -301460927, 354, 1, 2);
		AddOptional(t, -301453073, 8, false, 0, 1);
		AddFixed(t, -301464260, 76, 1);
		AddFixed(t, -301459310, 313, 2);
		AddVariable(t, -301457740, 82, 2, 3);
		AddVariable(t, -301460547, 206, 2, 3);
		AddFixed(t, -301464117, 73, 1);
		AddFixed(t, -301464562, 26, 1);
		AddFixed(t, -301464322, 15, 1);
		AddFixed(t, -301458939, 229, 1);
		AddVariable(t, -301460561, 323, 0, Unbounded);
		AddFixed(t, -301458741, 142, 3);
		AddFixed(t, -301459324, 326, 2);
		AddFixed(t, -301464372, 20, 1);
		AddFixed(t, -301460572, 297, 3);
		AddVariable(t, -301459053, 12, 1, Unbounded);
		AddVariable(t, -301460598, 366, 1, Unbounded);
		AddVariable(t, -301457890, 193, 1, Unbounded);
		AddVariable(t, -301457612, 364, 1, Unbounded);
		AddFixed(t, -301460603, 314, 2);
		AddVariable(t, -301457676, 120, 3, 4);
		AddVariable(t, -301457532, 344, 2, Unbounded);
		AddVariable(t, -301457846, 228, 1, Unbounded);
		AddVariable(t, -301457419, 345, 2, 3);
		// The only finite upper bound above 6 in the table: up to 30 arguments, and a missing
		// child list is allowed.
		AddOptional(t, -301460495, 321, false, 0, 30);
		AddFixed(t, -301460499, 304, 2);
		AddFixed(t, -301460514, 305, 2);
		AddFixed(t, -301460529, 303, 2);
		AddFixed(t, -301458751, 143, 4);
		AddFixed(t, -301460679, 130, 1);
		AddFixed(t, -301464350, 17, 1);
		AddFixed(t, -301458833, 231, 1);
		AddFixed(t, -301458616, 301, 3);
		AddFixed(t, -301464144, 48, 2);
		AddFixed(t, -301464169, 66, 3);
		AddFixed(t, -301458725, 141, 1);
		AddFixed(t, -301459225, 332, 2);
		AddOptional(t, -301458935, 221, true, 0, 0);
		AddFixed(t, -301464293, 83, 1);
		AddVariable(t, -301459139, 50, 1, 4);
		AddFixed(t, -301458758, 118, 1);
		AddFixed(t, -301460687, 331, 2);
		AddOptional(t, -301351961, 34, true, 0, 0);
		AddVariable(t, -301457911, 197, 1, 2);
		AddFixed(t, -301460702, 316, 4);
		AddFixed(t, -301453292, 86, 1);
		AddFixed(t, -301464238, 113, 1);
		AddFixed(t, -301464496, 33, 1);
		AddVariable(t, -301460706, 46, 1, Unbounded);
		AddVariable(t, -301460716, 367, 1, Unbounded);
		AddVariable(t, -301460735, 194, 1, Unbounded);
		AddVariable(t, -301460610, 365, 1, Unbounded);
		AddVariable(t, -301460630, 222, 1, Unbounded);
		AddVariable(t, -301457775, 102, 3, 4);
		AddVariable(t, -301459121, 70, 1, 2);
		AddVariable(t, -301460640, 302, 4, 4);
		AddFixed(t, -301460654, 215, 1);
		AddFixed(t, -301464074, 69, 1);
		AddVariable(t, -301460669, 324, 2, 3);
		return t;
	}

	/// <summary>
	/// Encodes one array-constant item as a self-contained value: nine zero bytes for a missing or
	/// empty name, a string for quoted or unrecognised text, or a nine-byte entry for an error, a
	/// double or a 0 or 1 flag. CompileFunction concatenates these arrays into the body it stores
	/// in aafd.
	/// </summary>
	private void CompileArrayItem(FormulaNode2 c)
	{
		string text = c.GetName();
		if (text == null || text.Length == 0)
		{
			c.SetData(new byte[9]);
			return;
		}
		if (text[0] == '"')
		{
			// The first and last characters are stripped. An empty remainder gets a four-byte
			// string header with length 0; a non-empty one skips the checks below and reaches the
			// string layout at the end.
			text = text.Substring(1, text.Length - 2);
			if (text.Length == 0)
			{
				c.SetData(new byte[4] { 2, 0, 0, 0 });
				return;
			}
		}
		else if (AlignmentCode.les(text))
		{
			// Texts accepted by AlignmentCode.les get lead 16 and GetErrorCode's code in byte 1;
			// one that GetErrorCode does not know keeps code 0.
			c.SetData(new byte[9] { 16, 0, 0, 0, 0, 0, 0, 0, 0 });
			int errorCode = GetErrorCode(text);
			if (errorCode != -1)
			{
				c.GetData()[1] = (byte)errorCode;
			}
			return;
		}
		else if (DoubleFormatter.IsNumericString(text))
		{
			// Parsing uses the invariant culture, so a period is the decimal separator; the
			// double's eight bytes follow lead byte 1.
			double @double = double.Parse(text, NumberFormatInfo.InvariantInfo);
			c.SetData(new byte[9] { 1, 0, 0, 0, 0, 0, 0, 0, 0 });
			Array.Copy(BitConverter.GetBytes(@double), 0, c.GetData(), 1, 8);
			return;
		}
		else if (text.ToUpper().Equals(StringTable.xjd(-301351961)))
		{
			c.SetData(new byte[9] { 4, 1, 0, 0, 0, 0, 0, 0, 0 });
			return;
		}
		else if (text.ToUpper().Equals(StringTable.xjd(-301351972)))
		{
			c.SetData(new byte[9] { 4, 0, 0, 0, 0, 0, 0, 0, 0 });
			return;
		}
		// String layout: lead 2, the length in two little-endian bytes, a 1 flag, then the
		// UTF-16LE characters. 'ab' becomes 2, 2, 0, 1, 97, 0, 98, 0, eight bytes in all.
		c.SetData(new byte[4 + text.Length * 2]);
		c.GetData()[0] = 2;
		Array.Copy(BitConverter.GetBytes(text.Length), 0, c.GetData(), 1, 2);
		c.GetData()[3] = 1;
		Array.Copy(Encoding.Unicode.GetBytes(text), 0, c.GetData(), 4, text.Length * 2);
	}

	/// <summary>
	/// Compiles a leaf that is not a function: a quoted string, a number, or one or more
	/// references. Text with a comma is split by NameFormatter2.biue; a single part goes to
	/// CompileSingleOperand, while several parts become one list token wrapping each part's
	/// reference bytes.
	/// </summary>
	private void CompileOperand(FormulaNode2 c, ValueKind6 e)
	{
		if (c.GetName()[0] == '"' && c.GetName()[c.GetName().Length - 1] == '"')
		{
			// The character count between the quotes must fit the one-byte length field, so at
			// most 255 pass; the check runs on the text before the replacement below.
			if (c.GetName().Length - 2 > 255)
			{
				throw FormulaError();
			}
			// One fixed quoted string maps straight to the empty-string bytes {23, 0, 0}, as
			// CompileConstant writes them.
			if (c.GetName() == StringTable.xjd(-301352354))
			{
				c.SetData(new byte[3] { 23, 0, 0 });
				return;
			}
			// The node's name is overwritten with the unquoted, replaced text, so later GetName
			// calls see the content without quotes.
			c.SetName(c.GetName().Substring(1, c.GetName().Length - 2));
			c.SetName(c.GetName().Replace(StringTable.xjd(-301352354), StringTable.xjd(-301352431)));
			// The StringCodec.acha bytes are kept when their count equals the character count,
			// giving flag 0 in byte 2; otherwise the text is re-encoded as UTF-16LE and byte 2 is
			// 1. Byte 1 always holds the character count, so 'abc' in the single-byte form becomes
			// 23, 3, 0 and three bytes.
			byte[] array = StringCodec.acha(c.GetName());
			if (array.Length == c.GetName().Length)
			{
				c.SetData(new byte[array.Length + 3]);
			}
			else
			{
				array = Encoding.Unicode.GetBytes(c.GetName());
				c.SetData(new byte[array.Length + 3]);
				c.GetData()[2] = 1;
			}
			c.GetData()[1] = (byte)c.GetName().Length;
			Array.Copy(array, 0, c.GetData(), 3, array.Length);
			c.GetData()[0] = 23;
			return;
		}
		// Whole numbers from 0 to 65535 get the three-byte form led by 30; negatives, larger
		// values and fractions get 31 and the eight-byte double. 12 gives 30, 12, 0; 1.5 fails the
		// fraction test since 1.5 - 1 exceeds double.Epsilon; 70000 fails the range test.
		if (DoubleFormatter.IsNumericString(c.GetName()))
		{
			double num = double.Parse(c.GetName(), NumberFormatInfo.InvariantInfo);
			if (num < 0.0 || num > 65535.0 || num - (double)(ushort)num > double.Epsilon)
			{
				c.SetData(new byte[9]);
				c.GetData()[0] = 31;
				Array.Copy(BitConverter.GetBytes(num), 0, c.GetData(), 1, 8);
			}
			else
			{
				ushort value = (ushort)num;
				c.SetData(new byte[3]);
				c.GetData()[0] = 30;
				Array.Copy(BitConverter.GetBytes(value), 0, c.GetData(), 1, 2);
			}
			return;
		}
		string[] array3 = null;
		// Only text containing a comma is split; a null result or a single part falls back to the
		// single-operand path.
		if (c.GetName().IndexOf(',') != -1)
		{
			array3 = NameFormatter2.biue(c.GetName());
		}
		if (array3 == null || array3.Length == 1)
		{
			CompileSingleOperand(c, e);
			return;
		}
		ArrayList arrayList = new ArrayList();
		// num2 starts at 2 and each kept part adds its length plus 1, which equals the three-byte
		// header, all parts, and one byte 16 after each part but the first. Two 5-byte parts give
		// 2 + 6 + 6 = 14 bytes, with 14 - 3 = 11 stored in bytes 1–2.
		int num2 = 2;
		for (int i = 0; i < array3.Length; i++)
		{
			// Each part is compiled through the node itself, so its name and data are overwritten
			// per part and the node ends with the last part's name; parts that compile to null are
			// left out.
			c.SetName(array3[i]);
			c.SetData(null);
			if (IsSingleReference(c.GetName()))
			{
				c.SetData(CompileSheetReference(c, c.GetName(), e));
			}
			else
			{
				c.SetData(CompileRangeOrReference(c, e));
			}
			if (c.GetData() != null)
			{
				arrayList.Add(c.GetData());
				num2 += c.GetData().Length + 1;
			}
		}
		c.SetData(new byte[num2]);
		c.GetData()[0] = 41;
		Array.Copy(BitConverter.GetBytes((ushort)(num2 - 3)), 0, c.GetData(), 1, 2);
		int num3 = 3;
		for (int i = 0; i < arrayList.Count; i++)
		{
			byte[] array4 = (byte[])arrayList[i];
			Array.Copy(array4, 0, c.GetData(), num3, array4.Length);
			num3 += array4.Length;
			// A 16 follows each part from the second on, never the first, matching the bytes
			// reserved in num2.
			if (i > 0)
			{
				c.GetData()[num3] = 16;
				num3++;
			}
		}
	}

	/// <summary>
	/// Sorts one operand by shape: text IsDdeReference accepts, bracketed text for the structured
	/// path, text IsSingleReference accepts for CompileSheetReference, and everything else for
	/// CompileRangeOrReference.
	/// </summary>
	private void CompileSingleOperand(FormulaNode2 c, ValueKind6 e)
	{
		if (IsDdeReference(c.GetName()))
		{
			// SheetList.anlv returns two indexes, stored as little-endian ushorts in bytes 1–2 and
			// 3–4 of a seven-byte token; bytes 5–6 stay zero.
			int[] array = SheetList.anlv(aafe, c.GetName());
			c.SetData(new byte[7]);
			c.GetData()[0] = TokenFor(e, 57, 89, 121);
			Array.Copy(BitConverter.GetBytes((ushort)array[0]), 0, c.GetData(), 1, 2);
			Array.Copy(BitConverter.GetBytes((ushort)array[1]), 0, c.GetData(), 3, 2);
			return;
		}
		if (IsStructuredReference(c.GetName()))
		{
			// ExpressionResolver2.anaw fills the fourteen-byte buffer and may return extra bytes,
			// which go to aafd with aafc raised by their length. When it reports flag, aafm(true)
			// is called.
			c.SetData(new byte[14]);
			bool flag;
			byte[] array2 = ExpressionResolver2.anaw(c.GetData(), aafe, aafh, aaff, aafg, c.GetName(), e, out flag);
			if (array2 != null)
			{
				aafc += array2.Length;
				aafd.Add(array2);
			}
			if (flag)
			{
				aafm(true);
			}
			return;
		}
		if (IsSingleReference(c.GetName()))
		{
			c.SetData(CompileSheetReference(c, c.GetName(), e));
		}
		else
		{
			c.SetData(CompileRangeOrReference(c, e));
		}
	}

	/// <summary>
	/// Compiles one cell reference, optionally sheet-qualified, or passes the text to a name
	/// compiler. A bare reference while aafm() is false becomes a five-byte token; a qualified one,
	/// or any reference while aafm() is true, becomes a seven-byte token carrying a ref index from
	/// NameFormatter2.biub or amyl. Unparsable text goes to CompileName or CompileLocalName.
	/// </summary>
	internal byte[] CompileSheetReference(FormulaNode2 c, string e, ValueKind6 g)
	{
		if (aafe != null && aafe.cjez() != null && aafe.cjez().Count != 0)
		{
			aafe.cjey();
		}
		int row = 0;
		int col = 0;
		bool rowAbsolute = false;
		bool colAbsolute = false;
		try
		{
			int num = e.LastIndexOf('!');
			// A lone '!' becomes the error token {28, 23}, using the code GetErrorCode gives one
			// of its strings.
			if (num == 0 && e.Length == 1)
			{
				return new byte[2] { 28, 23 };
			}
			// When '!' is the last character, the first '!' is used instead: for 'a!b!' the split
			// moves from index 3 to index 1.
			if (num == e.Length - 1)
			{
				num = e.IndexOf('!');
			}
			if (num == -1 && !aafm())
			{
				bool wholeRow = false;
				bool wholeColumn = false;
				// Only this unqualified path upper-cases the whole text; the qualified path
				// upper-cases just the part after '!'.
				e = e.ToUpper();
				// With forExt false, whole rows and columns such as '5' or 'C' are rejected here,
				// so they are compiled as names.
				if (!TryParseCellReference(e, out row, out col, false, ref rowAbsolute, ref colAbsolute, ref wholeRow, ref wholeColumn))
				{
					return CompileName(c, e, g);
				}
				byte[] array = new byte[5];
				WriteCellAddress(array, 1, row, col, rowAbsolute, colAbsolute);
				// With aafl() set and either part relative, the triple 44, 76, 108 is used;
				// WriteCellAddress has already stored those parts as offsets from aaff and aafg.
				if (aafl() && (!colAbsolute || !rowAbsolute))
				{
					array[0] = TokenFor(g, 44, 76, 108);
				}
				else
				{
					array[0] = TokenFor(g, 36, 68, 100);
				}
				return array;
			}
			string name;
			int extIndex;
			int firstSheet;
			int lastSheet;
			int refIndex;
			if (num != -1)
			{
				string text = UnquoteSheetName(e.Substring(0, num));
				name = e.Substring(num + 1).ToUpper();
				// biub returns the ref index, extIndex and firstSheet in its first three slots;
				// the last two feed CompileLocalName below.
				int[] array2 = NameFormatter2.biub(aafe, text, false, -1);
				refIndex = array2[0];
				extIndex = array2[1];
				firstSheet = array2[2];
				lastSheet = array2[3];
			}
			else
			{
				// Reached only when aafm() is true and there is no '!': the cjey() value and aafh
				// for both sheet slots are turned into a ref index by amyl.
				extIndex = aafe.cjey();
				firstSheet = aafh;
				lastSheet = aafh;
				refIndex = aafe.cjev().amyl(extIndex, firstSheet, lastSheet, false);
				name = e;
			}
			// A ref index of -1 sends the whole text, sheet part included, to CompileName.
			if (refIndex == -1)
			{
				return CompileName(c, e, g);
			}
			bool wholeRow2 = false;
			bool wholeColumn2 = false;
			if (!TryParseCellReference(name, out row, out col, false, ref rowAbsolute, ref colAbsolute, ref wholeRow2, ref wholeColumn2))
			{
				// One fixed non-cell text, the string GetErrorCode maps to 23, gets a seven-byte
				// token holding only the ref index; any other non-cell text becomes a local name.
				if (name == StringTable.xjd(-301374369))
				{
					byte[] array3 = new byte[7];
					array3[0] = TokenFor(g, 60, 92, 124);
					Array.Copy(BitConverter.GetBytes((ushort)refIndex), 0, array3, 1, 2);
					return array3;
				}
				return CompileLocalName(aafe, extIndex, refIndex, firstSheet, name, c.GetKind(), g);
			}
			byte[] array4 = new byte[7];
			// With aafm() set, both parts are forced absolute, so plain indexes are stored and no
			// relative bits are set.
			if (aafm())
			{
				rowAbsolute = (colAbsolute = true);
			}
			WriteCellAddress(array4, 3, row, col, rowAbsolute, colAbsolute);
			array4[0] = TokenFor(g, 58, 90, 122);
			Array.Copy(BitConverter.GetBytes((ushort)refIndex), 0, array4, 1, 2);
			return array4;
		}
		catch (Exception)
		{
			return CompileName(c, e, g);
		}
	}

	/// <summary>
	/// Writes a four-byte address at offset: two row bytes, one column byte, then a byte that gains
	/// 64 for a relative column and 128 for a relative row. The flag byte is ORed, so it must start
	/// zero. With aafl() false, row 4 and column 2, both relative, at offset 1 give 4, 0, 2, 192.
	/// </summary>
	internal void WriteCellAddress(byte[] d, int offset, int row, int col, bool rowAbsolute, bool colAbsolute)
	{
		WriteRow(d, offset, row, rowAbsolute);
		WriteColumn(d, offset + 2, col, colAbsolute);
		if (!colAbsolute)
		{
			d[offset + 3] |= 64;
		}
		if (!rowAbsolute)
		{
			d[offset + 3] |= 128;
		}
	}

	/// <summary>
	/// Stores a row in two little-endian bytes. Under aafl() a relative row becomes its distance
	/// from aaff, wrapped into 16 bits when negative: with aaff 10, row 7 stores 65535 - 10 + 7 + 1
	/// = 65533. Otherwise the low two bytes of row are written.
	/// </summary>
	private void WriteRow(byte[] d, int offset, int row, bool rowAbsolute)
	{
		if (aafl() && !rowAbsolute)
		{
			if (row >= aaff)
			{
				Array.Copy(BitConverter.GetBytes((ushort)(row - aaff)), 0, d, offset, 2);
			}
			else
			{
				Array.Copy(BitConverter.GetBytes((ushort)(65535 - aaff + row + 1)), 0, d, offset, 2);
			}
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(row), 0, d, offset, 2);
		}
	}

	/// <summary>
	/// Same scheme in one byte against aafg: with aafg 5, column 2 stores 255 - 5 + 2 + 1 = 253 and
	/// column 9 stores 4. Without aafl(), or for an absolute column, the column is cast to a byte.
	/// </summary>
	private void WriteColumn(byte[] d, int offset, int col, bool colAbsolute)
	{
		if (aafl() && !colAbsolute)
		{
			if (col >= aafg)
			{
				d[offset] = (byte)(col - aafg);
			}
			else
			{
				d[offset] = (byte)(255 - aafg + col + 1);
			}
		}
		else
		{
			d[offset] = (byte)col;
		}
	}

	/// <summary>
	/// Splits a reference on colons and '!' and picks an encoder. No colon means one reference; one
	/// colon means a span, or a sheet area when the left side holds '!'; several colons without '!'
	/// become pairs joined by 17; several colons with '!' are read as a range of sheets.
	/// </summary>
	private byte[] CompileRangeOrReference(FormulaNode2 c, ValueKind6 e)
	{
		int num = c.GetName().IndexOf(':');
		if (num == -1)
		{
			return CompileSheetReference(c, c.GetName(), e);
		}
		int num2 = c.GetName().LastIndexOf(':');
		// If a backslash follows the first colon, the last colon becomes the split point, so the
		// text takes the single-colon path below.
		if (num != c.GetName().Length - 1 && c.GetName()[num + 1] == '\\')
		{
			num = num2;
		}
		int num3 = c.GetName().LastIndexOf('!');
		if (num == num2)
		{
			string text = c.GetName().Substring(0, num);
			string text2 = c.GetName().Substring(num + 1).TrimEnd();
			if (text == null || text2 == null)
			{
				return null;
			}
			int num4 = text.LastIndexOf('!');
			if (num4 == -1)
			{
				return CompileSheetSpan(c, text, text2, e);
			}
			return CompileSheetArea(c, text, text2, num4, e);
		}
		if (num3 == -1)
		{
			// Parts are taken two at a time as spans, and an odd last part becomes one reference.
			// With aafm() false, 'A1:B2:C3' yields a 9-byte span, a 5-byte reference and one byte
			// 17, 15 bytes in all.
			string[] array = c.GetName().Split(':');
			ArrayList arrayList = new ArrayList();
			int num5 = 0;
			for (int num6 = 0; num6 < array.Length; num6 += 2)
			{
				byte[] array2 = ((num6 + 1 >= array.Length) ? CompileSheetReference(c, array[num6], e) : CompileSheetSpan(c, array[num6], array[num6 + 1], e));
				arrayList.Add(array2);
				num5 += array2.Length;
				if (num6 != 0)
				{
					num5++;
				}
			}
			byte[] array3 = new byte[num5];
			int num7 = 0;
			for (int num8 = 0; num8 < arrayList.Count; num8++)
			{
				byte[] array4 = (byte[])arrayList[num8];
				Array.Copy(array4, 0, array3, num7, array4.Length);
				num7 += array4.Length;
				if (num8 != 0)
				{
					array3[num7++] = 17;
				}
			}
			return array3;
		}
		// For 'S1:S3!A1:B2' the four pieces are 'S1', 'S3', 'A1' and 'B2', passed to Compile3DArea
		// as first sheet, last sheet, start and end.
		string text3 = c.GetName().Substring(0, num);
		string text4 = c.GetName().Substring(num + 1, num3 - num - 1);
		string text5 = c.GetName().Substring(num3 + 1, num2 - num3 - 1);
		string text6 = c.GetName().Substring(num2 + 1);
		return Compile3DArea(c, text3, text4, text5, text6, e);
	}

	/// <summary>
	/// Encodes 'start:end' without a sheet as a nine-byte area: rows in bytes 1–2 and 3–4, first
	/// column in 5 with its flags in 6, last column in 7 with flags in 8. Both ends are parsed with
	/// forExt true, so whole rows and columns are allowed. When aafm() is set the result grows to
	/// eleven bytes with a ref index.
	/// </summary>
	internal byte[] CompileSheetSpan(FormulaNode2 c, string Start, string end, ValueKind6 e)
	{
		byte[] array = new byte[9];
		bool startRowAbsolute = false;
		bool startColAbsolute = false;
		bool startWholeRow = false;
		bool startWholeColumn = false;
		bool endRowAbsolute = false;
		bool endColAbsolute = false;
		bool endWholeRow = false;
		bool endWholeColumn = false;
		try
		{
			int startRow;
			int startCol;
			int endRow;
			int endCol;
			bool startParsed = TryParseCellReference(Start, out startRow, out startCol, true, ref startRowAbsolute, ref startColAbsolute, ref startWholeRow, ref startWholeColumn);
			bool endParsed = TryParseCellReference(end, out endRow, out endCol, true, ref endRowAbsolute, ref endColAbsolute, ref endWholeRow, ref endWholeColumn);
			// If either end fails to parse, or only one end is a whole row or column, each end is
			// compiled as its own reference, with the kind turned to Reference unless it is Array,
			// and the two are joined by a trailing 17.
			if (!startParsed || !endParsed || startWholeRow != endWholeRow || startWholeColumn != endWholeColumn)
			{
				if (e != ValueKind6.Array)
				{
					e = ValueKind6.Reference;
				}
				c.SetName(Start);
				c.SetData(null);
				byte[] first = CompileSheetReference(c, c.GetName(), e);
				c.SetName(end);
				c.SetData(null);
				byte[] second = CompileSheetReference(c, c.GetName(), e);
				array = new byte[first.Length + second.Length + 1];
				Array.Copy(first, 0, array, 0, first.Length);
				Array.Copy(second, 0, array, first.Length, second.Length);
				array[array.Length - 1] = 17;
				return array;
			}
			if (aafm())
			{
				startRowAbsolute = true;
				startColAbsolute = true;
				endRowAbsolute = true;
				endColAbsolute = true;
			}
			// A whole-row start keeps column 0 and sets the last-column byte to 255; a
			// whole-column start keeps row 0 and sets the last-row bytes 3 and 4 to 255, which the
			// matching whole-column end leaves alone.
			if (startWholeRow)
			{
				WriteRow(array, 1, startRow, startRowAbsolute);
				array[7] = byte.MaxValue;
				if (!startRowAbsolute)
				{
					array[6] |= 128;
				}
			}
			else if (startWholeColumn)
			{
				array[3] = byte.MaxValue;
				array[4] = byte.MaxValue;
				WriteColumn(array, 5, startCol, startColAbsolute);
				if (!startColAbsolute)
				{
					array[6] |= 64;
				}
			}
			else
			{
				WriteRow(array, 1, startRow, startRowAbsolute);
				WriteColumn(array, 5, startCol, startColAbsolute);
				if (!startRowAbsolute)
				{
					array[6] |= 128;
				}
				if (!startColAbsolute)
				{
					array[6] |= 64;
				}
			}
			if (endWholeRow)
			{
				WriteRow(array, 3, endRow, endRowAbsolute);
				if (!endRowAbsolute)
				{
					array[8] |= 128;
				}
			}
			else if (endWholeColumn)
			{
				WriteColumn(array, 7, endCol, endColAbsolute);
				if (!endColAbsolute)
				{
					array[8] |= 64;
				}
			}
			else
			{
				WriteRow(array, 3, endRow, endRowAbsolute);
				WriteColumn(array, 7, endCol, endColAbsolute);
				if (!endRowAbsolute)
				{
					array[8] |= 128;
				}
				if (!endColAbsolute)
				{
					array[8] |= 64;
				}
			}
		}
		catch (Exception)
		{
			// Parse failures, and errors while compiling the two ends separately, become the
			// generic formula error.
			throw FormulaError();
		}
		// With aafm() set, the nine bytes are shifted right by two to make room for the ref index
		// amyl returns for cjey() and aafh, giving an eleven-byte token.
		if (aafm())
		{
			byte[] array2 = new byte[array.Length + 2];
			Array.Copy(BitConverter.GetBytes(aafe.cjev().amyl(aafe.cjey(), aafh, aafh, false)), 0, array2, 1, 2);
			Array.Copy(array, 1, array2, 3, array.Length - 1);
			array = array2;
			array[0] = TokenFor(e, 59, 91, 123);
			return array;
		}
		if (aafl())
		{
			array[0] = TokenFor(e, 45, 77, 109);
			return array;
		}
		array[0] = TokenFor(e, 37, 69, 101);
		return array;
	}

	private void ParseCellIndex(string cell, out int r, out int c, bool forExt)
	{
		if (cell[0] >= 'A' && cell[0] <= 'Z')
		{
			if (cell[cell.Length - 1] >= '0' && cell[cell.Length - 1] <= '9')
			{
				CellsHelper.CellNameToIndex(cell, out r, out c);
				return;
			}
			c = CellsHelper.ColumnNameToIndex(cell);
			if (forExt)
			{
				r = 0;
			}
			else
			{
				r = 65535;
			}
		}
		else
		{
			r = int.Parse(cell);
			r--;
			if (forExt)
			{
				c = 0;
				return;
			}
			c = 255;
		}
	}

	/// <summary>
	/// Strips one pair of surrounding single quotes and replaces a fixed inner sequence with
	/// another; text not quoted at both ends is returned as is.
	/// </summary>
	private string UnquoteSheetName(string s)
	{
		string text = s;
		if (text[0] == '\'' && text[text.Length - 1] == '\'')
		{
			text = text.Substring(1, text.Length - 2);
			text = text.Replace(StringTable.xjd(-301360243), StringTable.xjd(-301356183));
		}
		return text;
	}

	/// <summary>
	/// Returns the position of the first cjez() entry whose IsInternal() is true, or 0 when there
	/// is none or the list is empty.
	/// </summary>
	private int FindInternalLinkIndex()
	{
		if (aafe.cjez() != null && aafe.cjez().Count != 0)
		{
			for (int i = 0; i < aafe.cjez().Count; i++)
			{
				if (aafe.cjez()[i].IsInternal())
				{
					return i;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Fills bytes 3 to 10 of an eleven-byte area token in the layout CompileSheetSpan uses at
	/// bytes 1 to 8. Both ends must parse with forExt true or the formula error is thrown, and they
	/// must agree on whole row and whole column. The flag variables are reset between the ends
	/// because TryParseCellReference only ever sets them to true.
	/// </summary>
	private void WriteAreaBody(byte[] d, string start, string end)
	{
		bool rowAbsolute = false;
		bool colAbsolute = false;
		bool wholeRow = false;
		bool wholeColumn = false;
		int row;
		int col;
		if (!TryParseCellReference(start, out row, out col, true, ref rowAbsolute, ref colAbsolute, ref wholeRow, ref wholeColumn))
		{
			throw FormulaError();
		}
		if (aafm())
		{
			rowAbsolute = (colAbsolute = true);
		}
		if (wholeRow)
		{
			WriteRow(d, 3, row, rowAbsolute);
			d[9] = 255;
			if (!rowAbsolute)
			{
				d[8] |= 128;
			}
		}
		else if (wholeColumn)
		{
			d[5] = byte.MaxValue;
			d[6] = byte.MaxValue;
			WriteColumn(d, 7, col, colAbsolute);
			if (!colAbsolute)
			{
				d[8] |= 64;
			}
		}
		else
		{
			WriteRow(d, 3, row, rowAbsolute);
			WriteColumn(d, 7, col, colAbsolute);
			if (!rowAbsolute)
			{
				d[8] |= 128;
			}
			if (!colAbsolute)
			{
				d[8] |= 64;
			}
		}
		// The start's whole-row and whole-column state is kept so the end can be compared with it
		// after the flags are cleared.
		bool startWholeRow = wholeRow;
		bool startWholeColumn = wholeColumn;
		rowAbsolute = false;
		colAbsolute = false;
		wholeRow = false;
		wholeColumn = false;
		if (!TryParseCellReference(end, out row, out col, true, ref rowAbsolute, ref colAbsolute, ref wholeRow, ref wholeColumn))
		{
			throw FormulaError();
		}
		if (aafm())
		{
			rowAbsolute = (colAbsolute = true);
		}
		// A mismatch such as '3' with 'B7' is refused with its own message; both callers here turn
		// it into the generic error.
		if (startWholeRow != wholeRow || startWholeColumn != wholeColumn)
		{
			throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301461338));
		}
		if (wholeRow)
		{
			WriteRow(d, 5, row, rowAbsolute);
			if (!rowAbsolute)
			{
				d[10] |= 128;
			}
		}
		else if (wholeColumn)
		{
			WriteColumn(d, 9, col, colAbsolute);
			if (!colAbsolute)
			{
				d[10] |= 64;
			}
		}
		else
		{
			WriteRow(d, 5, row, rowAbsolute);
			WriteColumn(d, 9, col, colAbsolute);
			if (!rowAbsolute)
			{
				d[10] |= 128;
			}
			if (!colAbsolute)
			{
				d[10] |= 64;
			}
		}
	}

	/// <summary>
	/// Builds an eleven-byte area token over a range of sheets. Both sheet names are unquoted and
	/// compared case-insensitively with each sheet in aafe, and the last must not come before the
	/// first. The ref index comes from amyl with the internal link index and both sheet positions,
	/// using the three-argument overload when that returns -1. Any exception, including the
	/// specific ones thrown here, leaves as the generic formula error.
	/// </summary>
	private byte[] Compile3DArea(FormulaNode2 c, string w1, string w2, string start, string end, ValueKind6 e)
	{
		int num = FindInternalLinkIndex();
		try
		{
			string text = UnquoteSheetName(w1).ToUpper();
			bool flag = false;
			int num2 = 0;
			int num3 = 0;
			for (int j = 0; j < aafe.Count; j++)
			{
				if (aafe[j].Name.ToUpper() == text)
				{
					flag = true;
					num2 = j;
					break;
				}
			}
			if (!flag)
			{
				throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301449604) + c.GetName());
			}
			text = UnquoteSheetName(w2).ToUpper();
			flag = false;
			for (int j = 0; j < aafe.Count; j++)
			{
				if (aafe[j].Name.ToUpper() == text)
				{
					num3 = j;
					flag = true;
					break;
				}
			}
			// Sheets are matched by position in aafe, so a second name found before the first one
			// fails here.
			if (!flag || num3 < num2)
			{
				throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301461313) + CellsHelper.CellIndexToName(aafj(), aafk()));
			}
			int num4 = aafe.cjev().amyl(num, num2, num3, false);
			if (num4 == -1)
			{
				num4 = aafe.cjev().amyl((int)(ushort)num, (int)(ushort)num2, (int)(ushort)num3);
			}
			byte[] array = new byte[11];
			Array.Copy(BitConverter.GetBytes((ushort)num4), 0, array, 1, 2);
			try
			{
				WriteAreaBody(array, start, end);
			}
			catch (Exception)
			{
				throw FormulaError();
			}
			array[0] = TokenFor(e, 59, 91, 123);
			return array;
		}
		catch (Exception)
		{
			throw FormulaError();
		}
	}

	/// <summary>
	/// Handles 'sheet!start:end'. If the end also holds '!', as in 'S1!A1:S2!B2', each side is
	/// compiled as a Reference-kind cell and the two are joined by 17. Otherwise start is the index
	/// of '!' in w1: 'S1!A1' with start 2 gives sheet 'S1' and start cell 'A1'. A ref index of -1
	/// from biub falls back to amyl with the internal link index and -1.
	/// </summary>
	private byte[] CompileSheetArea(FormulaNode2 c, string w1, string w2, int start, ValueKind6 e)
	{
		if (w2.IndexOf('!') != -1)
		{
			byte[] first = CompileSheetReference(c, w1, ValueKind6.Reference);
			byte[] second = CompileSheetReference(c, w2, ValueKind6.Reference);
			byte[] union = new byte[first.Length + second.Length + 1];
			Array.Copy(first, union, first.Length);
			Array.Copy(second, 0, union, first.Length, second.Length);
			union[union.Length - 1] = 17;
			return union;
		}
		int num = FindInternalLinkIndex();
		try
		{
			string text = UnquoteSheetName(w1.Substring(0, start));
			int[] array = NameFormatter2.biub(aafe, text, false, -1);
			int num2 = array[0];
			if (num2 == -1)
			{
				num2 = aafe.cjev().amyl(num, -1);
			}
			byte[] array2 = new byte[11];
			Array.Copy(BitConverter.GetBytes((ushort)num2), 0, array2, 1, 2);
			w1 = w1.Substring(start + 1);
			try
			{
				WriteAreaBody(array2, w1, w2);
			}
			catch (Exception)
			{
				throw FormulaError();
			}
			array2[0] = TokenFor(e, 59, 91, 123);
			return array2;
		}
		catch (Exception)
		{
			throw FormulaError();
		}
	}

	/// <summary>
	/// Four-byte token with lead 98 for Array and 66 for any other kind, the child count in byte 1
	/// and 4, 0 in bytes 2–3. It does not use TokenFor, so a Reference request also gets 66. More
	/// than 255 children is an error because the count is one byte; with no children the fixed
	/// bytes 25, 16, 0, 0 are used.
	/// </summary>
	private ValueKind6[] CompileSum(FormulaNode2 c, ValueKind6 e)
	{
		if (c.GetChildren() == null || c.GetChildren().Count == 0)
		{
			c.SetData(new byte[4] { 25, 16, 0, 0 });
		}
		else
		{
			if (c.GetChildren().Count > 255)
			{
				throw FormulaError();
			}
			c.SetData(new byte[4]);
			if (e == ValueKind6.Array)
			{
				c.GetData()[0] = 98;
			}
			else
			{
				c.GetData()[0] = 66;
			}
			c.GetData()[1] = (byte)c.GetChildren().Count;
			c.GetData()[2] = 4;
		}
		return FunctionDescriptor.bhdr;
	}

	/// <summary>
	/// Writes the four-byte variable-count token: TokenFor lead byte, child count in byte 1 (0 for
	/// a null or empty list), and the function index as a little-endian ushort in bytes 2–3. Index
	/// 36 with three children and a Value request gives 66, 3, 36, 0. The kinds returned come from
	/// NameFormatter2.biub for the index, options and node.
	/// </summary>
	private ValueKind6[] CompileVariableFunction(FormulaNode2 c, ushort refNameIndex, ValueKind6 g, ParseOptions aca)
	{
		if (c.GetChildren() != null && c.GetChildren().Count > 255)
		{
			throw FormulaError();
		}
		c.SetData(new byte[4]);
		c.GetData()[0] = TokenFor(g, 34, 66, 98);
		if (c.GetChildren() != null && c.GetChildren().Count != 0)
		{
			c.GetData()[1] = (byte)c.GetChildren().Count;
		}
		Array.Copy(BitConverter.GetBytes(refNameIndex), 0, c.GetData(), 2, 2);
		return NameFormatter2.biub((int)refNameIndex, aca, c);
	}

	/// <summary>
	/// Writes the three-byte fixed-count token: a lead byte then the index in bytes 1–2. With
	/// aafl() set the lead is 33 for any kind. Otherwise Reference gives 33, Array 97, and Value 97
	/// only when biub reports Array for the index and the node has a parent, else 65; any other
	/// kind leaves 0. Index 24 as a parentless Value gives 65, 24, 0.
	/// </summary>
	private ValueKind6[] CompileFixedFunction(FormulaNode2 c, ushort nameIndex, ValueKind6 g, ParseOptions aca)
	{
		c.SetData(new byte[3]);
		if (aafl())
		{
			c.GetData()[0] = 33;
		}
		else
		{
			switch (g)
			{
			case ValueKind6.Reference:
				c.GetData()[0] = 33;
				break;
			case ValueKind6.Value:
				if (NameFormatter2.biub((int)nameIndex, aca) == ValueKind6.Array && c.GetParent() != null)
				{
					c.GetData()[0] = 97;
				}
				else
				{
					c.GetData()[0] = 65;
				}
				break;
			case ValueKind6.Array:
				c.GetData()[0] = 97;
				break;
			}
		}
		Array.Copy(BitConverter.GetBytes(nameIndex), 0, c.GetData(), 1, 2);
		return NameFormatter2.biub((int)nameIndex, aca, c);
	}

	/// <summary>
	/// Resolves the name with cjef(name, true) and writes a seven-byte token: the first result in
	/// bytes 1–2, the second plus one in bytes 3–4, and a lead chosen by kind. The node becomes a
	/// Name node.
	/// </summary>
	private void CompileExternalName(FormulaNode2 c, string name, ValueKind6 e)
	{
		int[] array = aafe.cjef(name, true);
		int num = array[0];
		int num2 = array[1];
		byte[] array2 = new byte[7];
		Array.Copy(BitConverter.GetBytes((ushort)num), 0, array2, 1, 2);
		Array.Copy(BitConverter.GetBytes((ushort)(num2 + 1)), 0, array2, 3, 2);
		array2[0] = TokenFor(e, 57, 89, 121);
		c.SetKind(TokenKind.Name);
		c.SetData(array2);
	}

	/// <summary>
	/// Finds a descriptor through FunctionDescriptor.bheg. Descriptor numbers 480 to 484 are not
	/// returned as functions: the result is null and a fixed replacement text goes into the node's
	/// alro field, which CompileNamedFunction then compiles as a name.
	/// </summary>
	internal override FunctionDescriptor LookupFunction(FormulaNode2 c, string formulaStr, ParseOptions aca)
	{
		FunctionDescriptor function = FunctionDescriptor.bheg(formulaStr, aca);
		if (function != null)
		{
			switch (function.bhdk)
			{
			case 480:
				function = null;
				c.alro = StringTable.xjd(-301461361);
				break;
			case 481:
				function = null;
				c.alro = StringTable.xjd(-301461303);
				break;
			case 482:
				function = null;
				c.alro = StringTable.xjd(-301461261);
				break;
			case 483:
				function = null;
				c.alro = StringTable.xjd(-301461444);
				break;
			case 484:
				function = null;
				c.alro = StringTable.xjd(-301461280);
				break;
			}
		}
		return function;
	}

	/// <summary>
	/// Handles functions missing from the built-in table. One of two prefixes is stripped before
	/// lookup, and the second also sets a flag that sends an unknown name to CompileExternalName.
	/// With no descriptor the node becomes a name built from alro; descriptor 255 is compiled as an
	/// external name; others get the variable or fixed layout depending on whether bhdm and bhdn
	/// differ, and bhdo is returned.
	/// </summary>
	private ValueKind6[] CompileNamedFunction(FormulaNode2 c, ValueKind6 e, ParseOptions aca)
	{
		string text = c.GetName();
		bool flag = false;
		if (text.StartsWith(StringTable.xjd(-301461466)))
		{
			text = text.Substring(6);
		}
		else if (text.StartsWith(StringTable.xjd(-301461487)))
		{
			text = text.Substring(5);
			flag = true;
		}
		FunctionDescriptor function = LookupFunction(c, text, aca);
		if (function == null)
		{
			if (flag)
			{
				c.SetKind(TokenKind.Name);
				// Five characters are also dropped from alro before it is used as the external
				// name.
				c.alro = c.alro.Substring(5);
				CompileExternalName(c, c.alro, e);
				return FunctionDescriptor.bhdr;
			}
			c.SetKind(TokenKind.Name);
			c.SetData(CompileDefinedName(c, c.alro, e));
			return FunctionDescriptor.bhdr;
		}
		if (function.bhdk == 255)
		{
			c.SetKind(TokenKind.Name);
			CompileExternalName(c, c.alro, e);
		}
		else if (function.bhdm != function.bhdn)
		{
			c.SetData(new byte[4]);
			c.GetData()[0] = TokenFor(e, 34, 66, 98);
			if (c.GetChildren() != null && c.GetChildren().Count != 0)
			{
				c.GetData()[1] = (byte)c.GetChildren().Count;
			}
			Array.Copy(BitConverter.GetBytes(function.bhdk), 0, c.GetData(), 2, 2);
		}
		else
		{
			c.SetData(new byte[3]);
			if (aafl())
			{
				c.GetData()[0] = 33;
			}
			else
			{
				switch (e)
				{
				case ValueKind6.Reference:
					c.GetData()[0] = 33;
					break;
				case ValueKind6.Value:
					if (function.bhdp == ValueKind6.Array && c.GetParent() != null)
					{
						c.GetData()[0] = 97;
					}
					else
					{
						c.GetData()[0] = 65;
					}
					break;
				case ValueKind6.Array:
					c.GetData()[0] = 97;
					break;
				}
			}
			Array.Copy(BitConverter.GetBytes(function.bhdk), 0, c.GetData(), 1, 2);
		}
		return function.bhdo;
	}

	/// <summary>
	/// Name indexes are stored one-based, so index 0 is written as 1. With an external index the
	/// token is seven bytes: extIndex in 1–2, the name in 3–4 and a lead by kind. With -1 it is
	/// five bytes: the name in 1–2, zeros in 3–4 and the caller's lead byte.
	/// </summary>
	private static byte[] BuildNameToken(int extIndex, int nameIndex, ValueKind6 e, byte localToken)
	{
		byte[] array;
		if (extIndex != -1)
		{
			array = new byte[7];
			Array.Copy(BitConverter.GetBytes((ushort)extIndex), 0, array, 1, 2);
			Array.Copy(BitConverter.GetBytes((ushort)(nameIndex + 1)), 0, array, 3, 2);
			array[0] = TokenFor(e, 57, 89, 121);
			return array;
		}
		array = new byte[5];
		Array.Copy(BitConverter.GetBytes((ushort)(nameIndex + 1)), 0, array, 1, 2);
		array[0] = localToken;
		return array;
	}

	/// <summary>
	/// Compiles text as a name. A Function-kind node is turned into a Name node and skips
	/// ExpressionResolver2; other nodes first let ExpressionResolver2.anaw return finished bytes.
	/// Otherwise cjcq.cgam, given aafh and whether the node is a Name, returns the pair
	/// BuildNameToken encodes with the local lead 35, 67 or 99. Any exception becomes the generic
	/// formula error.
	/// </summary>
	private byte[] CompileName(FormulaNode2 c, string f, ValueKind6 e)
	{
		aafe.cjey();
		try
		{
			if (c.GetKind() == TokenKind.Function)
			{
				c.SetKind(TokenKind.Name);
			}
			else
			{
				byte[] array = ExpressionResolver2.anaw(aafe, f, e);
				if (array != null)
				{
					return array;
				}
			}
			int[] array2 = aafe.cjcq.cgam(aafh, f, c.GetKind() == TokenKind.Name, true);
			return BuildNameToken(array2[0], array2[1], e, TokenFor(e, 35, 67, 99));
		}
		catch (Exception)
		{
			throw FormulaError();
		}
	}

	/// <summary>
	/// Marks the node as a Name, then resolves through cjef(name, false) and, when that gives null,
	/// through cjcq.cgam. Because the kind was just set to Name, a Value request gets local lead 35
	/// rather than TokenFor's 67; other kinds use 35, 67 or 99.
	/// </summary>
	private byte[] CompileDefinedName(FormulaNode2 c, string name, ValueKind6 e)
	{
		c.SetKind(TokenKind.Name);
		aafe.cjey();
		try
		{
			int[] array = aafe.cjef(name, false);
			if (array == null)
			{
				array = aafe.cjcq.cgam(aafh, name, true, true);
			}
			byte localToken;
			if (e == ValueKind6.Value)
			{
				localToken = (c.GetKind() == TokenKind.Name) ? ((byte)35) : ((byte)67);
			}
			else
			{
				localToken = TokenFor(e, 35, 67, 99);
			}
			return BuildNameToken(array[0], array[1], e, localToken);
		}
		catch (Exception)
		{
			throw FormulaError();
		}
	}

	private bool IsStructuredReference(string f)
	{
		// True only for text that starts with '[' and ends with ']'; a lone '[' fails the second
		// test.
		if (f.Length > 0 && f[0] == '[' && f[f.Length - 1] == ']')
		{
			return true;
		}
		return false;
	}

	private bool IsDdeReference(string name)
	{
		// True for non-empty text containing '|' whose first character is not a single quote.
		if (name.Length > 0 && name[0] != '\'' && name.IndexOf('|') != -1)
		{
			return true;
		}
		return false;
	}

	private bool IsSingleReference(string f)
	{
		// Scans from the right and decides on the first ':' or '!' met: 'A1' and 'S!A1' are
		// single, 'A1:B2' is not, and 'S1:S3!A1' is single because '!' comes before the colon from
		// that side.
		for (int num = f.Length - 1; num >= 0; num--)
		{
			switch (f[num])
			{
			case ':':
				return false;
			case '!':
				return true;
			}
		}
		return true;
	}

	/// <summary>
	/// Builds a seven-byte token with row in bytes 1–2 and a link-local index plus one in bytes
	/// 3–4. When index equals cjey(), cjcq.cgap(col, refersTo) supplies the index. Otherwise
	/// refersTo loses its first and last characters if it starts with a quote, is upper-cased and
	/// compared with each record of that link, the last match winning; with no match a new
	/// CellFormulaRecord is appended and its position used.
	/// </summary>
	internal static byte[] CompileLocalName(Aspose.Cells.WorksheetCollection sl, int index, int row, int col, string refersTo, TokenKind id, ValueKind6 g)
	{
		int num = -1;
		int current = sl.cjey();
		if (index == current)
		{
			num = sl.cjcq.cgap(col, refersTo);
		}
		else
		{
			if (refersTo.Length > 2 && refersTo[0] == '\'')
			{
				refersTo = refersTo.Substring(1, refersTo.Length - 2);
			}
			refersTo = refersTo.ToUpper();
			ExternalLink link = sl.cjez()[index];
			if (link.GetLinks().Count > 0)
			{
				for (int i = 0; i < link.GetLinks().Count; i++)
				{
					if (((CellFormulaRecord)link.GetLinks()[i]).GetText().ToUpper() == refersTo)
					{
						num = i;
					}
				}
			}
			if (num == -1)
			{
				CellFormulaRecord record = new CellFormulaRecord(link);
				record.SetText(refersTo);
				num = link.GetLinks().Add(record);
			}
		}
		byte[] array = new byte[7];
		array[0] = TokenFor(g, 57, 89, 121);
		Array.Copy(BitConverter.GetBytes((ushort)row), 0, array, 1, 2);
		Array.Copy(BitConverter.GetBytes((ushort)(num + 1)), 0, array, 3, 2);
		return array;
	}

	private static int[] ResolveExternalReference(Aspose.Cells.WorksheetCollection sl, string sheetName, string cellName, bool createIfMissing)
	{
		int index = 0;
		int refColumn = 0;
		SheetList links = sl.cjez();
		sheetName = ExternalLink.EncodePath(sheetName, PathFlags.None);
		bool flag = false;
		if (links != null)
		{
			if (DoubleFormatter.IsNumericString(sheetName))
			{
				index = int.Parse(sheetName);
				ExternalLink link = links[index];
				int[] result = FindSheetName(sl, link, link.GetReference(), cellName, index);
				int refSheet = ((result != null) ? result[0] : 0);
				refColumn = sl.cjev().amyl(index, refSheet);
				return new int[2] { index, refColumn };
			}
			for (int num = 0; num < links.Count; num++)
			{
				ExternalLink link2 = links[num];
				if (link2.IsExternal())
				{
					int[] result2 = FindSheetName(sl, link2, sheetName, cellName, num);
					flag = result2 != null;
					if (flag)
					{
						index = num;
						refColumn = sl.cjev().amyl(num, result2[0]);
						break;
					}
				}
			}
		}
		if (!flag)
		{
			ExternalLink link3 = new ExternalLink();
			link3.SetSourceKind(AddInKind.External);
			link3.SetReference(sheetName);
			index = sl.cjez().Count;
			sl.cjez().anlv(link3);
			if (cellName == null || cellName == string.Empty)
			{
				link3.SetSheetNames(new string[1] { StringTable.xjd(-301339536) });
				refColumn = sl.cjev().amyl((int)(ushort)(sl.cjez().Count - 1), 65534, 65534);
			}
			else
			{
				link3.SetSheetNames(new string[1] { cellName });
				refColumn = sl.cjev().amyl((int)(ushort)(sl.cjez().Count - 1), 0, 0);
			}
		}
		return new int[2] { index, refColumn };
	}

	private static int[] FindSheetName(Aspose.Cells.WorksheetCollection sl, ExternalLink excelSheet, string sName, string cellName, int sheetIndex)
	{
		int num = -1;
		if (string.Compare(excelSheet.GetReference(), sName, ignoreCase: true) == 0)
		{
			bool flag = false;
			if (cellName == null || cellName == string.Empty)
			{
				if (sl.cjev().amyl((int)(ushort)sheetIndex, 65534) == -1)
				{
					sl.cjev().amyl((int)(ushort)sheetIndex, 65534, 65534);
				}
				num = 65534;
			}
			else
			{
				cellName = cellName.ToUpper();
				for (int i = 0; i < excelSheet.GetSheetNames().Length; i++)
				{
					if (excelSheet.GetSheetNames()[i].ToUpper() == cellName.ToUpper())
					{
						num = i;
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					excelSheet.AddSheetName(cellName);
					num = excelSheet.GetSheetNames().Length - 1;
					sl.cjev().amyl((int)(ushort)sheetIndex, (int)(ushort)num, (int)(ushort)num);
				}
			}
			return new int[1] { num };
		}
		return null;
	}

	internal override int[] GetMaxBounds(string c, bool forExt)
	{
		// Passes this parser's fixed limits, 1048575 and 16383, with the text to the base-class
		// helper.
		return FormulaCompilerBase.aafj(c, forExt, 1048575, 16383);
	}

	/// <summary>
	/// Parses A1-style text into a zero-based row and the column from
	/// CellsHelper.ColumnNameToIndex, setting the ref flags for '$' parts and for whole rows or
	/// columns. A full cell returns true only when a column index of at most 255 is found with a
	/// row after it. Whole rows and columns return forExt, so only area callers accept them. The
	/// flags are only set, never cleared, so callers reset them first.
	/// </summary>
	internal static bool TryParseCellReference(string c, out int r, out int col, bool forExt, ref bool rowAbsolute, ref bool colAbsolute, ref bool isWholeRow, ref bool isWholeColumn)
	{
		r = 0;
		col = 0;
		if (c == string.Empty)
		{
			return false;
		}
		int num = 0;
		string text;
		// With '$' first, '$7' is an absolute whole row with r 6. '$B$3' finds its first digit at
		// index 3 and, with '$' before it, takes 'B' and marks the row absolute; '$B3' takes 'B'
		// with a relative row; r is 2 in both.
		if (c[0] == '$')
		{
			if (char.IsDigit(c, 1))
			{
				rowAbsolute = true;
				isWholeRow = true;
				r = int.Parse(c.Substring(1)) - 1;
				return forExt;
			}
			colAbsolute = true;
			for (int i = 2; i < c.Length; i++)
			{
				if (char.IsDigit(c, i))
				{
					num = i;
					break;
				}
			}
			// No digit after the '$' means an absolute whole column, allowed for text of two to
			// four characters such as '$AB'.
			if (num == 0)
			{
				if (c.Length > 4 || c.Length == 1)
				{
					return false;
				}
				isWholeColumn = true;
				col = CellsHelper.ColumnNameToIndex(c.Substring(1));
				return forExt;
			}
			if (c[num - 1] == '$')
			{
				text = c.Substring(1, num - 2);
				rowAbsolute = true;
			}
			else
			{
				text = c.Substring(1, num - 1);
			}
			r = int.Parse(c.Substring(num)) - 1;
			col = CellsHelper.ColumnNameToIndex(text);
			if (col > 255)
			{
				return false;
			}
			return true;
		}
		if (char.IsDigit(c, 0))
		{
			// A leading digit means a relative whole row: '7' gives r 6.
			isWholeRow = true;
			r = int.Parse(c) - 1;
			return forExt;
		}
		for (int j = 1; j < c.Length; j++)
		{
			if (char.IsDigit(c, j))
			{
				num = j;
				break;
			}
		}
		if (num == 0)
		{
			// No digit at all means a relative whole column of one to three characters.
			if (c.Length > 3 || c.Length == 0)
			{
				return false;
			}
			isWholeColumn = true;
			col = CellsHelper.ColumnNameToIndex(c);
			return forExt;
		}
		// 'B$3' finds its first digit at index 2, leaves the '$' out of the letters and marks the
		// row absolute; 'B3' keeps 'B' with a relative row.
		if (c[num - 1] == '$')
		{
			text = c.Substring(0, num - 1);
			rowAbsolute = true;
		}
		else
		{
			text = c.Substring(0, num);
		}
		if (text.Length > 3)
		{
			return false;
		}
		string text2 = c.Substring(num);
		// Everything after the first digit must be a digit, so 'B3C' fails; 'A0' gives r -1 and
		// fails the check below.
		for (int k = 0; k < text2.Length; k++)
		{
			if (!char.IsDigit(text2, k))
			{
				return false;
			}
		}
		r = int.Parse(text2) - 1;
		if (r < 0)
		{
			return false;
		}
		col = CellsHelper.ColumnNameToIndex(text);
		// Columns past index 255 are rejected, so CompileSheetReference compiles such text through
		// its name path instead.
		if (col > 255)
		{
			return false;
		}
		return true;
	}
}
