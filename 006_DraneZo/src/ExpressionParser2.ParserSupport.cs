/*
 * Support members for a recursive-descent parser that builds its tree through ActiveBuffer. They
 * cover lookahead predicates with caller-supplied caches, a backward walk that marks and skips an
 * earlier token, helpers that split slash paths, and unescaping of quoted literals.
 * ParseStatement, ParseExpression and ParseArgument share one rule shape: they record the first
 * token, pick an alternative from one lookahead value, build a subtree under a fresh root, then
 * bound it by the first and last token. On a ParseException a rule reports the error,
 * resynchronizes the input and returns an error node instead. Reported errors collect in the
 * entries list, ExtractSourceSpan copies source text only while tracking is on, and ParseKindName
 * maps names through a dictionary built on first use.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class ExpressionParser2 : ProxyNode
{
	/// <summary>
	/// Returns the builder that every parse method here uses to create, join and bound nodes.
	/// </summary>
	public ITreeNodeOps GetCurrentNode()
	{
		return ActiveBuffer;
	}

	/// <summary>
	/// Replacing it before a rule call changes which builder the following ParseStatement,
	/// ParseExpression and ParseArgument calls create nodes in.
	/// </summary>
	public void SetCurrentNode(ITreeNodeOps node)
	{
		ActiveBuffer = node;
	}

	/// <summary>
	/// Returns the KnownNames array itself, not a copy, so changes a caller makes to it are seen
	/// here too.
	/// </summary>
	public override string[] GetTokenNames()
	{
		return KnownNames;
	}

	public override string GetHelpText()
	{
		return StringTable5.Lookup(-844379847);
	}

	/// <summary>
	/// The result is memoized in cache[0]: the caller passes a one-element array, and once it holds
	/// a value that value is returned without looking at node or the input again. Otherwise the
	/// result is true only when IsDeclarationNode(node) holds and Input.ReadInt(1) is one of the
	/// twelve listed values.
	/// </summary>
	private bool ShouldSkipNode(Node node, object[] cache)
	{
		if (cache[0] != null)
		{
			return Convert.ToBoolean(cache[0]);
		}
		bool flag = false;
		if (IsDeclarationNode(node))
		{
			switch (Input.ReadInt(1))
			{
			case 6:
			case 8:
			case 11:
			case 40:
			case 96:
			case 98:
			case 114:
			case 135:
			case 138:
			case 140:
			case 147:
			case 169:
				flag = true;
				break;
			}
		}
		// The boxed false is non-null too, so a negative result is cached as well.
		cache[0] = flag;
		return flag;
	}

	/// <summary>
	/// Null counts as a match, so a caller without a node still gets the lookahead check.
	/// </summary>
	private static bool IsDeclarationNode(Node node)
	{
		if (node == null)
		{
			return true;
		}
		if (node is DeclarationNode)
		{
			return true;
		}
		if (node is VisitableNode)
		{
			return true;
		}
		return node is TypeNode;
	}

	/// <summary>
	/// Uses the same caching as ShouldSkipNode, but accepts the single value 76.
	/// </summary>
	private bool IsDeclarationWithFlag(Node node, object[] cache)
	{
		if (cache[0] != null)
		{
			return Convert.ToBoolean(cache[0]);
		}
		bool result = IsDeclarationNode(node) && Input.ReadInt(1) == 76;
		cache[0] = result;
		return result;
	}

	/// <summary>
	/// Looks back from the next token for an earlier token to attach, and does nothing when the
	/// next token's index is 133, -1, 125, 47 or 99. Otherwise positions from GetLevel() - 1 down
	/// to 1 are read, stopping at the first token whose variant is 0. The first token with index
	/// 47, or with index 99 and a family name ending in either looked-up suffix, is set to variant
	/// 0, passed to Input.Skip by its level and stored as pair's First when pair is not null.
	/// </summary>
	private void AttachPrecedingTrivia(SlotPair pair)
	{
		ILayoutSettings token = Input.PeekToken(1);
		int type = token.GetIndex();
		if (type != 133)
		{
			if (type != -1 && type != 125 && type != 47 && type != 99)
			{
				for (int index = token.GetLevel() - 1; index > 0; index--)
				{
					token = Input.GetToken(index);
					if (token.GetVariant() == 0)
					{
						break;
					}
					if (token.GetIndex() == 47 || (token.GetIndex() == 99 && (token.GetFamilyName().EndsWith(StringTable5.Lookup(-844753817)) || token.GetFamilyName().EndsWith(StringTable5.Lookup(-844753847)))))
					{
						// Setting variant 0 makes a later walk stop at this token instead of
						// taking it again.
						token.SetVariant(0);
						Input.Skip(token.GetLevel());
						if (pair != null)
						{
							pair.set_First(token);
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Drops the first character and everything from the last '/' on, e.g. "/a/b/c" has its last
	/// slash at 4 and gives Substring(1, 3) = "a/b".
	/// </summary>
	private string GetDirectoryFromPath(string path)
	{
		return path.Substring(1, path.LastIndexOf('/') - 1);
	}

	/// <summary>
	/// Returns the text after the last '/', e.g. "/a/b/c" gives "c"; a path ending in '/' gives an
	/// empty string.
	/// </summary>
	private string GetFileNameFromPath(string path)
	{
		if (path[path.Length - 1] != '/')
		{
			return path.Substring(path.LastIndexOf('/') + 1);
		}
		return string.Empty;
	}

	/// <summary>
	/// Takes a literal with its opening and closing quote characters and returns the text between
	/// them with escapes resolved. Each pass copies the plain text from start up to the next
	/// backslash, appends the escape's value and moves index past the escape; the loop step then
	/// sets start to index. E.g. 'a\tb' (six characters): the backslash is at 2, "a" is copied, a
	/// tab is appended, index becomes 4, no further backslash is found, and the tail from 4 without
	/// the closing quote adds "b".
	/// </summary>
	private string UnescapeLiteral(string literal)
	{
		// The input length is an upper bound on the output, since every escape turns two or more
		// characters into one.
		StringBuilder stringBuilder = new StringBuilder(literal.Length);
		// Starting at 1 steps over the opening quote.
		int start = 1;
		int index;
		char c;
		for (; (index = literal.IndexOf('\\', start)) != -1; start = index)
		{
			stringBuilder.Append(literal, start, index - start);
			switch ((c = literal[index + 1]))
			{
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
			{
				// One to three digits follow the backslash, the later ones only while they are 0 to
				// 7 before the closing quote, and are read as base 8, e.g. "\101" gives byte 65.
				// Anything above octal 377 does not fit a byte and makes Convert.ToByte throw.
				int digits = 1;
				while (digits < 3 && index + 1 + digits < literal.Length - 1 && literal[index + 1 + digits] >= '0' && literal[index + 1 + digits] <= '7') digits++;
				string octal = literal.Substring(index + 1, digits);
				byte[] bytes = new byte[1];
				bytes[0] = Convert.ToByte(octal, 8);
				char value = byteEncoding.GetChars(bytes)[0];
				stringBuilder.Append(value);
				// Skips the backslash and the digits.
				index += 1 + digits;
				continue;
			}
			case 'x':
			{
				// Exactly two hex digits after 'x' are read and turned into a char through
				// byteEncoding, so this escape spans four characters.
				string hex = literal.Substring(index + 2, 2);
				byte[] bytes = new byte[1];
				bytes[0] = Convert.ToByte(hex, 16);
				char value = byteEncoding.GetChars(bytes)[0];
				stringBuilder.Append(value);
				index += 4;
				continue;
			}
			case 'u':
			{
				// Exactly four hex digits after 'u' give the UTF-16 code unit directly, without
				// byteEncoding; this escape spans six characters.
				char value = Convert.ToChar(int.Parse(literal.Substring(index + 2, 4), System.Globalization.NumberStyles.AllowHexSpecifier));
				stringBuilder.Append(value);
				index += 6;
				continue;
			}
			case 'b':
				stringBuilder.Append('\b');
				index += 2;
				continue;
			case 'f':
				stringBuilder.Append('\f');
				index += 2;
				continue;
			case 'n':
				stringBuilder.Append('\n');
				index += 2;
				continue;
			case '\'':
				stringBuilder.Append('\'');
				index += 2;
				continue;
			case '"':
				stringBuilder.Append('"');
				index += 2;
				continue;
			// A backslash before a line break adds nothing, so the break is dropped from the
			// result.
			case '\n':
				index += 2;
				continue;
			case '\r':
				// A backslash followed by CR LF skips all three characters; a lone CR skips two.
				if (literal[index + 2] == '\n')
				{
					index += 3;
					continue;
				}
				index += 2;
				continue;
			case 'r':
				stringBuilder.Append('\r');
				index += 2;
				continue;
			case 't':
				stringBuilder.Append('\t');
				index += 2;
				continue;
			case 'v':
				stringBuilder.Append('\v');
				index += 2;
				continue;
			// Handled here so the second backslash is consumed and is not taken as the start of
			// another escape.
			case '\\':
				stringBuilder.Append('\\');
				index += 2;
				continue;
			}
			// Any other escaped character is kept as itself without the backslash, e.g. "\q" gives
			// "q".
			stringBuilder.Append(c);
			index += 2;
		}
		// A start still at 1 means no backslash was found, so the text between the quotes is
		// returned unchanged.
		if (start == 1)
		{
			return literal.Substring(1, literal.Length - 2);
		}
		// Copies the tail after the last escape, leaving out the closing quote.
		stringBuilder.Append(literal, start, literal.Length - start - 1);
		return stringBuilder.ToString();
	}

	public List<string> GetEntries()
	{
		return entries;
	}

	public void SetEntries(List<string> value)
	{
		entries = value;
	}

	/// <summary>
	/// After the base handling, the entries list is created on first use and gets one line per
	/// call: the built message, a looked-up separator and the formatted header, so every reported
	/// error is kept.
	/// </summary>
	public override void DisplayError(string[] tokenNames, ParseException exception)
	{
		base.DisplayError(tokenNames, exception);
		if (GetEntries() == null)
		{
			SetEntries(new List<string>());
		}
		string item = FormatHeader(exception);
		string text = BuildMessage(exception, tokenNames);
		GetEntries().Add(text + StringTable5.Lookup(-844756303) + item);
	}

	/// <summary>
	/// The isInitialized flag decides whether ExtractSourceSpan copies source text.
	/// </summary>
	public bool IsTrackingEnabled()
	{
		return isInitialized;
	}

	public void SetTracking(bool value)
	{
		isInitialized = value;
	}

	/// <summary>
	/// Builds a span from start to end, taking lines as 1-based indexes into extraNames and
	/// GetSize() as a 0-based column. With tracking off, or when any step throws (for instance on a
	/// column past a line's end), the span gets a fixed looked-up text instead. E.g. start (2, 3)
	/// and end (3, 5) copy extraNames[1] from column 3 to its end and extraNames[2] columns 0 to 4.
	/// </summary>
	private SourceSpan3 ExtractSourceSpan(SourceLocation start, SourceLocation end)
	{
		if (!IsTrackingEnabled())
		{
			return new SourceSpan3(start.GetLine(), start.GetSize(), end.GetLine(), end.GetSize(), StringTable5.Lookup(-844374063));
		}
		try
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = start.GetLine() - 1; i <= end.GetLine() - 1; i++)
			{
				int from = 0;
				int to = extraNames[i].Length;
				if (i == start.GetLine() - 1)
				{
					from = start.GetSize();
				}
				if (i == end.GetLine() - 1)
				{
					to = end.GetSize();
				}
				int count = to - from;
				// Every copied line, the last one included, is followed by Environment.NewLine.
				stringBuilder.Append(extraNames[i], from, count).Append(Environment.NewLine);
			}
			return new SourceSpan3(start.GetLine(), start.GetSize(), end.GetLine(), end.GetSize(), stringBuilder.ToString());
		}
		catch
		{
			return new SourceSpan3(start.GetLine(), start.GetSize(), end.GetLine(), end.GetSize(), StringTable5.Lookup(-844374063));
		}
	}

	/// <summary>
	/// Turns a name into a TokenKind2. The name-to-number dictionary is built on the first call and
	/// kept in KerningTables.KerningTable for later calls. A null or unknown name throws
	/// NotSupportedException with the name appended.
	/// </summary>
	public TokenKind2 ParseKindName(string name)
	{
		if (name != null)
		{
			if (KerningTables.KerningTable == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(12);
				dictionary.Add(StringTable5.Lookup(-844677469), 0);
				dictionary.Add(StringTable5.Lookup(-844379673), 1);
				dictionary.Add(StringTable5.Lookup(-844379462), 2);
				dictionary.Add(StringTable5.Lookup(-844949610), 3);
				dictionary.Add(StringTable5.Lookup(-844379426), 4);
				dictionary.Add(StringTable5.Lookup(-844379501), 5);
				dictionary.Add(StringTable5.Lookup(-844379495), 6);
				dictionary.Add(StringTable5.Lookup(-844379467), 7);
				dictionary.Add(StringTable5.Lookup(-844379666), 8);
				dictionary.Add(StringTable5.Lookup(-844949519), 9);
				dictionary.Add(StringTable5.Lookup(-844949512), 10);
				dictionary.Add(StringTable5.Lookup(-844379741), 11);
				KerningTables.KerningTable = dictionary;
			}
			int value;
			if (KerningTables.KerningTable.TryGetValue(name, out value))
			{
				// The numbers do not follow the enum order: 1 gives Kind4, 3 gives Kind1 and 11
				// gives Kind2, so a new name needs both a dictionary number and a case here.
				switch (value)
				{
				case 0:
					return TokenKind2.Kind0;
				case 1:
					return TokenKind2.Kind4;
				case 2:
					return TokenKind2.Kind5;
				case 3:
					return TokenKind2.Kind1;
				case 4:
					return TokenKind2.Kind3;
				case 5:
					return TokenKind2.Kind6;
				case 6:
					return TokenKind2.Kind7;
				case 7:
					return TokenKind2.Kind8;
				case 8:
					return TokenKind2.Kind9;
				case 9:
					return TokenKind2.Kind10;
				case 10:
					return TokenKind2.Kind11;
				case 11:
					return TokenKind2.Kind2;
				}
			}
		}
		throw new NotSupportedException(StringTable5.Lookup(-844374031) + name);
	}

	/// <summary>
	/// These three overrides have empty bodies, so messages and rule open and close events passed
	/// to them are dropped.
	/// </summary>
	public override void Emit(string message)
	{
	}

	public override void OnNodeOpened(string ruleName, int ruleIndex, object inputSymbol)
	{
	}

	public override void OnNodeClosed(string ruleName, int ruleIndex, object inputSymbol)
	{
	}

	/// <summary>
	/// Parses one statement-level item, choosing the alternative from Input.ReadInt(1) alone; a
	/// value in none of the lists throws DiagnosticMessage. Each branch fills a new root with one
	/// subrule result or one matched token. After the switch the root is normalized and bounded by
	/// the token seen on entry and the last token before the current position.
	/// </summary>
	private AssignmentBuilder ParseStatement()
	{
		AssignmentBuilder result = new AssignmentBuilder();
		// Recorded before anything is consumed, so both the normal result and an error node start
		// at this token.
		result.set_First(Input.PeekToken(1));
		Checkpoint root = null;
		try
		{
			int alternative;
			switch (Input.ReadInt(1))
			{
			case 4:
			case 14:
			case 15:
			case 19:
			case 21:
			case 22:
			case 24:
			case 26:
			case 29:
			case 30:
			case 32:
			case 37:
			case 38:
			case 41:
			case 43:
			case 45:
			case 46:
			case 51:
			case 53:
			case 54:
			case 56:
			case 57:
			case 58:
			case 59:
			case 62:
			case 63:
			case 73:
			case 74:
			case 75:
			case 76:
			case 78:
			case 79:
			case 80:
			case 89:
			case 101:
			case 105:
			case 108:
			case 115:
			case 120:
			case 121:
			case 123:
			case 130:
			case 136:
			case 144:
			case 148:
			case 149:
			case 150:
			case 152:
			case 153:
			case 154:
			case 155:
			case 156:
			case 157:
			case 158:
			case 161:
			case 162:
			case 163:
			case 165:
			case 167:
				// These 59 values are exactly the ones ParseExpression spreads over its four
				// alternatives, so ParseExpression is entered from here only with a value it
				// handles.
				alternative = 1;
				break;
			case 69:
				alternative = 2;
				break;
			case 5:
			case 6:
			case 7:
			case 8:
			case 11:
			case 27:
			case 28:
			case 33:
			case 39:
			case 40:
			case 42:
			case 48:
			case 64:
			case 65:
			case 77:
			case 81:
			case 84:
			case 85:
			case 86:
			case 90:
			case 91:
			case 93:
			case 94:
			case 95:
			case 96:
			case 97:
			case 98:
			case 104:
			case 106:
			case 107:
			case 113:
			case 114:
			case 124:
			case 125:
			case 126:
			case 131:
			case 132:
			case 133:
			case 134:
			case 135:
			case 137:
			case 138:
			case 139:
			case 140:
			case 146:
			case 147:
			case 168:
			case 169:
				alternative = 3;
				break;
			case 36:
			case 68:
			case 112:
				alternative = 4;
				break;
			case 145:
				alternative = 5;
				break;
			default:
				throw new DiagnosticMessage(string.Empty, 1, 0, Input);
			}
			switch (alternative)
			{
			case 1:
			{
				root = ActiveBuffer.CreateEmpty();
				// The follow-set push and the FollowDepth decrement after the call go in pairs;
				// removing one leaves the depth out of step for later rules.
				PushFollowSet(CodeDescriptor001);
				Cell12 expression = ParseExpression();
				SharedState.FollowDepth--;
				ActiveBuffer.AddChild(root, expression.GetValue());
				break;
			}
			case 2:
			{
				root = ActiveBuffer.CreateEmpty();
				// Single-token alternative: Match is asked for value 69, and the token it returns
				// becomes a leaf node.
				ILayoutSettings token = (ILayoutSettings)Match(Input, 69, CastRule);
				ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(token));
				break;
			}
			case 3:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(BlockRule);
				Cell37 typeSpecifier = ParseTypeSpecifier();
				SharedState.FollowDepth--;
				ActiveBuffer.AddChild(root, typeSpecifier.GetValue());
				break;
			}
			case 4:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(CodeDescriptor004);
				Cell43 numericLiteral = ParseNumericLiteral();
				SharedState.FollowDepth--;
				ActiveBuffer.AddChild(root, numericLiteral.GetValue());
				break;
			}
			case 5:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 145, ArrayRule);
				ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(token));
				break;
			}
			}
			// PeekToken(-1) is the last token before the current position and closes the span of
			// the built subtree.
			result.set_Second(Input.PeekToken(-1));
			result.SetValue(ActiveBuffer.Normalize(root));
			ActiveBuffer.SetBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			// On a parse failure the error is reported, the input is resynchronized, and an error
			// node covering First through the last consumed token replaces the subtree, so the
			// caller still receives a node rather than the exception.
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Follows ParseStatement's shape with four alternatives: an argument token, ParseStatement2,
	/// the single token 108, or ParseBooleanLiteral.
	/// </summary>
	private Cell12 ParseExpression()
	{
		Cell12 result = new Cell12();
		result.set_First(Input.PeekToken(1));
		Checkpoint root = null;
		try
		{
			int alternative;
			switch (Input.ReadInt(1))
			{
			case 15:
			case 21:
			case 22:
			case 30:
			case 37:
			case 38:
			case 41:
			case 45:
			case 57:
			case 59:
			case 62:
			case 73:
			case 76:
			case 78:
			case 105:
			case 130:
			case 149:
			case 152:
			case 153:
			case 157:
			case 158:
			case 161:
			case 162:
			case 165:
			case 167:
				alternative = 1;
				break;
			case 4:
			case 14:
			case 19:
			case 24:
			case 26:
			case 29:
			case 32:
			case 43:
			case 46:
			case 51:
			case 53:
			case 56:
			case 58:
			case 63:
			case 74:
			case 75:
			case 79:
			case 80:
			case 89:
			case 101:
			case 115:
			case 120:
			case 121:
			case 123:
			case 136:
			case 144:
			case 148:
			case 150:
			case 154:
			case 155:
			case 163:
				alternative = 2;
				break;
			case 108:
				alternative = 3;
				break;
			case 54:
			case 156:
				alternative = 4;
				break;
			default:
				// Unlisted values throw DiagnosticMessage with 2 where ParseStatement passes 1.
				throw new DiagnosticMessage(string.Empty, 2, 0, Input);
			}
			switch (alternative)
			{
			case 1:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(CodeDescriptor006);
				ArgumentBuilder argument = ParseArgument();
				SharedState.FollowDepth--;
				ActiveBuffer.AddChild(root, argument.GetSlotValue());
				break;
			}
			case 2:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(CodeDescriptor007);
				Cell53 statement = ParseStatement2();
				SharedState.FollowDepth--;
				ActiveBuffer.AddChild(root, statement.GetValue());
				break;
			}
			case 3:
			{
				root = ActiveBuffer.CreateEmpty();
				ILayoutSettings token = (ILayoutSettings)Match(Input, 108, CodeDescriptor008);
				ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(token));
				break;
			}
			case 4:
			{
				root = ActiveBuffer.CreateEmpty();
				PushFollowSet(CodeDescriptor009);
				BooleanResult booleanLiteral = ParseBooleanLiteral();
				SharedState.FollowDepth--;
				ActiveBuffer.AddChild(root, booleanLiteral.GetValue());
				break;
			}
			}
			result.set_Second(Input.PeekToken(-1));
			result.SetValue(ActiveBuffer.Normalize(root));
			ActiveBuffer.SetBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Accepts one token whose value falls in the listed set and makes it a leaf under a new root;
	/// any other value throws ExpressionWrapper.
	/// </summary>
	private ArgumentBuilder ParseArgument()
	{
		ArgumentBuilder result = new ArgumentBuilder();
		result.set_First(Input.PeekToken(1));
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			ILayoutSettings token = Input.PeekToken(1);
			// The accepted values are the same 25 that ParseExpression routes to its first
			// alternative, so calls from there always take this branch; Input.ReadInt(1) is read
			// again for each test.
			if ((Input.ReadInt(1) == 15 || (Input.ReadInt(1) >= 21 && Input.ReadInt(1) <= 22) || Input.ReadInt(1) == 30 || (Input.ReadInt(1) >= 37 && Input.ReadInt(1) <= 38) || Input.ReadInt(1) == 41 || Input.ReadInt(1) == 45 || Input.ReadInt(1) == 57 || Input.ReadInt(1) == 59 || Input.ReadInt(1) == 62 || Input.ReadInt(1) == 73 || Input.ReadInt(1) == 76 || Input.ReadInt(1) == 78 || Input.ReadInt(1) == 105 || Input.ReadInt(1) == 130 || Input.ReadInt(1) == 149 || (Input.ReadInt(1) >= 152 && Input.ReadInt(1) <= 153) || (Input.ReadInt(1) >= 157 && Input.ReadInt(1) <= 158) || (Input.ReadInt(1) >= 161 && Input.ReadInt(1) <= 162) || Input.ReadInt(1) == 165 || Input.ReadInt(1) == 167))
			{
				Input.Clear();
				ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(token));
				// Failed is cleared only after a successful match.
				SharedState.Failed = false;
				result.set_Second(Input.PeekToken(-1));
				result.SetSlotValue(ActiveBuffer.Normalize(root));
				ActiveBuffer.SetBoundaries(result.GetSlotValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
			}
			else
			{
				throw new ExpressionWrapper((TokenKind5)null, Input);
			}
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.PeekToken(-1), ex));
		}
		return result;
	}
}
