/*
 * Turns a text source into a list of CommandResult entries by reading raw tokens, regrouping them
 * into command strings and handing each one to a parser chosen by the longest registered key.
 * ParseDocument drives the path: OpenSource gives a TokenReader, ReadCommands builds one batch at
 * a time into tokenStack, and ProcessBuffer strips comments, opens and closes brace groups through
 * ProcessGroups, gathers formula pieces in pendingFormula and dispatches the rest through
 * ProcessText and ExecuteCommand. ReadGroupArguments and ProcessParameters also read from
 * tokenStack, so they can consume tokens that ParseDocument would otherwise reach. Group depth
 * lives in the view, and mode flags change how ExecuteCommand records results. Header, text and
 * language values may only be added before ParseDocument sets parsingStarted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class TexParser : HostView
{
	/// <summary>
	/// Static, yet each constructor replaces both slots; valueBinder gets its own array holding the
	/// two stores present when that instance was built.
	/// </summary>
	private static readonly IAttributeStore[] attributeStores;

	/// <summary>
	/// ExecuteCommand records here each command string passed to a parser; in binding mode it
	/// records only the part the parser consumed.
	/// </summary>
	public List<string> ExpandedTokens;

	private readonly PackageLoader packageLoader;

	/// <summary>
	/// The current batch of command strings. ReadGroupArguments pulls further tokens from it and
	/// removes them, and ProcessParameters swaps it out temporarily.
	/// </summary>
	private StringCursor tokenStack = new StringCursor();

	private DateTime lastTimestamp = DateTime.MinValue;

	private readonly Dictionary<string, ParserBase2> parsers = new Dictionary<string, ParserBase2>();

	/// <summary>
	/// Longest-prefix index over the parser keys. It is filled only by InitializeKeyIndex, so keys
	/// registered later by LoadPackage are not in it until that method runs again.
	/// </summary>
	private readonly PrefixTrie keyIndex = new PrefixTrie(string.Empty);

	/// <summary>
	/// Read by SplitWords together with aliasIndex, which the static constructor builds from these
	/// keys.
	/// </summary>
	private static readonly Dictionary<string, string> commandAliases;

	private static readonly Dictionary<string, string> lowerCaseAliases;

	private readonly Dictionary<string, HandlerBase> handlers = new Dictionary<string, HandlerBase>();

	private static readonly PrefixTrie aliasIndex;

	private static readonly PrefixTrie lowerCaseAliasIndex;

	private readonly IList<CommandResult> entries;

	private readonly IDocumentView view;

	private Stream sourceStream;

	private readonly string fileName;

	/// <summary>
	/// Builds up across ProcessBuffer calls until its content is enclosed in delimiters.
	/// TakePendingFormula then takes it, and while it is non-empty ProcessGroups does nothing.
	/// </summary>
	private readonly StringBuilder pendingFormula;

	private readonly StringBuilder secondaryBuffer;

	private readonly ValueBinder2 valueBinder;

	private readonly ResultWriter resultWriter;

	private readonly ReferenceParser referenceParser;

	private readonly UnknownCommandParser unknownCommandParser;

	/// <summary>
	/// Set by EnterGroup and cleared only when LeaveGroup brings the view's group depth back to
	/// zero.
	/// </summary>
	private bool inGroup;

	private bool suppressOutput;

	private bool parsingStarted;

	private bool bindingMode;

	private bool referenceMode;

	private bool skipSpaces;

	private IConverterFactory errorListener;

	private IValueConverter3 observer;

	/// <summary>
	/// Set when the error listener answers Abort. It stops ReadCommands and the ParseDocument loop
	/// after the current batch, and makes any later ParseDocument call throw.
	/// </summary>
	private bool aborted;

	/// <summary>
	/// One-shot flag: the next EnterGroup call skips its depth increment and then clears the flag.
	/// </summary>
	private bool skipNextIncrement;

	private string pendingPrefix;

	private ParserBase2 textParser;

	private Stream inputStream;

	private bool isDisabled;

	private bool isSuspended;

	/// <summary>
	/// Builds the two alias tables and their tries once. The lower-case table reuses four of the
	/// seven keys and maps the first of them to a different value.
	/// </summary>
	static TexParser()
	{
		attributeStores = new IAttributeStore[2];
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable5.Lookup(-844757569), StringTable5.Lookup(-843789952));
		dictionary.Add(StringTable5.Lookup(-844751001), StringTable5.Lookup(-843789926));
		dictionary.Add(StringTable5.Lookup(-844745277), StringTable5.Lookup(-843789899));
		dictionary.Add(StringTable5.Lookup(-843789748), StringTable5.Lookup(-843789899));
		dictionary.Add(StringTable5.Lookup(-843789741), StringTable5.Lookup(-843789734));
		dictionary.Add(StringTable5.Lookup(-844955915), StringTable5.Lookup(-843789710));
		dictionary.Add(StringTable5.Lookup(-843789824), StringTable5.Lookup(-843789802));
		commandAliases = dictionary;
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable5.Lookup(-844757569), StringTable5.Lookup(-843789788));
		dictionary.Add(StringTable5.Lookup(-844751001), StringTable5.Lookup(-843789926));
		dictionary.Add(StringTable5.Lookup(-844745277), StringTable5.Lookup(-843789899));
		dictionary.Add(StringTable5.Lookup(-843789741), StringTable5.Lookup(-843789734));
		lowerCaseAliases = dictionary;
		aliasIndex = new PrefixTrie(string.Empty);
		lowerCaseAliasIndex = new PrefixTrie(string.Empty);
		aliasIndex.AddKeys(commandAliases.Keys);
		lowerCaseAliasIndex.AddKeys(lowerCaseAliases.Keys);
	}

	/// <summary>
	/// Order matters here. The view must exist before the package loader. The initial package must
	/// register its parsers before InitializeKeyIndex so their keys enter keyIndex. The stores cast
	/// view to CacheHost, which holds because view was created as one just above. A null filename
	/// leaves fileName null, so parsing then depends on an input stream being set.
	/// </summary>
	public TexParser(string filename)
	{
		entries = new List<CommandResult>();
		pendingFormula = new StringBuilder();
		secondaryBuffer = new StringBuilder();
		ExpandedTokens = new List<string>();
		if (filename != null)
		{
			FileInfo fileInfo = new FileInfo(filename);
			fileName = fileInfo.FullName;
		}
		pendingPrefix = string.Empty;
		view = new CacheHost(this);
		packageLoader = new PackageLoader(this, view);
		packageLoader.Load(StringTable5.Lookup(-843789774), null).Register(parsers, handlers);
		InitializeKeyIndex();
		textParser = new TokenParser2(this, view);
		unknownCommandParser = new UnknownCommandParser(this, view);
		attributeStores[0] = new CacheActionRouter((CacheHost)view);
		attributeStores[1] = new CacheAttributeStore((CacheHost)view);
		valueBinder = new ValueBinder2(this, new IAttributeStore[] { attributeStores[0], attributeStores[1] });
		resultWriter = new ResultWriter(this, view, new LengthStyleApplier());
		referenceParser = new ReferenceParser(view);
	}

	public IGraphicsFactory GetSettings()
	{
		return AppContext2.GetInstance().GetSettings();
	}

	public string GetCurrentFolder()
	{
		return view.GetDocumentTitle();
	}

	public string GetRootName()
	{
		return view.GetRootName();
	}

	public IDocumentView GetContext()
	{
		return view;
	}

	public bool IsInGroup()
	{
		return inGroup;
	}

	/// <summary>
	/// Tracks nesting depth through curly_brace_count and returns the index at which the depth
	/// reaches zero, or -1. The depth is passed by reference, so a search can continue into the
	/// next chunk. Example: depth 1 and "a{b}c}" gives '{' at 1 → 2, '}' at 3 → 1, '}' at 5 → 0, so
	/// it returns 5. When the opening and closing characters are the same, the first closing
	/// character ends the search.
	/// </summary>
	private int FindClosingIndex(string buff, TextUtils.BracketPair tag, ref byte curly_brace_count)
	{
		for (int i = 0; i < buff.Length; i++)
		{
			char c = buff[i];
			if (tag.GetOpeningChar() != tag.GetClosingChar())
			{
				if (c == tag.GetOpeningChar())
				{
					curly_brace_count++;
				}
				else if (c == tag.GetClosingChar())
				{
					curly_brace_count--;
				}
			}
			else if (c == tag.GetClosingChar())
			{
				curly_brace_count = 0;
			}
			if (curly_brace_count == 0)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Reads one bracketed argument from the front of parentString and leaves the unread rest in
	/// it. When the closing bracket is missing, it continues through later tokens on tokenStack. An
	/// empty list means no argument or an unbalanced one.
	/// </summary>
	public List<string> ReadGroupArguments(ref string parentString, TextUtils.BracketPair tag = null)
	{
		List<string> list = new List<string>();
		parentString = parentString.TrimStart(new char[0]);
		if (tag != null)
		{
			if (!string.IsNullOrEmpty(parentString) && parentString[0] != tag.GetOpeningChar())
			{
				// An absent argument with a '[' or '(' tag yields an empty list and leaves
				// parentString as it is; any other tag takes the single next character as the
				// argument.
				if (tag.GetOpeningChar() == '[' || tag.GetOpeningChar() == '(')
				{
					return list;
				}
				list.Add(parentString.Substring(0, 1));
				parentString = parentString.Substring(1);
				return list;
			}
			// Nothing is left on this line, so the argument is taken from the leading token of the
			// next stacked string.
			if (string.IsNullOrEmpty(parentString))
			{
				string text = tokenStack.ReadNext();
				if (string.IsNullOrEmpty(text))
				{
					list.Clear();
					return list;
				}
				string text2 = TextScanner.ReadLeadingToken(text);
				if (!string.IsNullOrEmpty(text2))
				{
					list.Add(text2);
				}
				parentString = text.Substring(text2.Length).TrimStart(new char[0]);
				return list;
			}
		}
		TextUtils.BracketPair bracket;
		byte curly_brace_count;
		int num;
		string text3;
		string text4;
		string text5;
		// Without a tag, TextScanner.DetectBracket decides whether position 0 opens a bracket; if
		// it does not, one character is taken.
		if ((bracket = ((tag == null) ? TextScanner.DetectBracket(parentString, 0) : tag)) == null)
		{
			if (!string.IsNullOrEmpty(parentString))
			{
				list.Add(parentString.Substring(0, 1));
				parentString = parentString.Substring(1);
			}
			return list;
		}
		// The opening character is dropped and the depth starts at 1, so FindClosingIndex stops at
		// the matching close.
		curly_brace_count = 1;
		parentString = parentString.Substring(1);
		num = FindClosingIndex(parentString, bracket, ref curly_brace_count);
		if (curly_brace_count == 0)
		{
			list.Add(parentString.Substring(0, num));
			parentString = parentString.Substring(num + 1);
			return list;
		}
		if (!string.IsNullOrEmpty(parentString))
		{
			list.Add(parentString);
		}
		// Gathers whole following tokens until the depth reaches zero. Each consumed token is
		// removed from the stack so it is not processed again. If the stack runs out, the argument
		// is unbalanced and the list is emptied.
		while (true)
		{
			text3 = tokenStack.ReadNext();
			if (string.IsNullOrEmpty(text3))
			{
				list.Clear();
				break;
			}
			num = FindClosingIndex(text3, bracket, ref curly_brace_count);
			if (curly_brace_count == 0)
			{
				if (!string.IsNullOrEmpty(text3.Substring(0, num)))
				{
					list.Add(text3.Substring(0, num));
				}
				parentString = text3.Substring(num + 1);
				tokenStack.RemovePrevious();
				break;
			}
			list.Add(text3);
			tokenStack.RemovePrevious();
		}
		// Pieces that are not enclosed in delimiters and start with one of two marker strings are
		// rejoined. The first such piece opens a run, later pieces are appended to the previous
		// one, and the next piece starting with the same marker closes the run.
		byte openCount = 0;
		text4 = null;
		for (int i = 0; i < list.Count && !GetIsDisabled(); i++)
		{
			text5 = list[i];
			if (!TextUtils.IsEnclosedInDelimiters(text5))
			{
				if (text4 == null)
				{
					if (text5.StartsWith(StringTable5.Lookup(-844372729)))
					{
						text4 = StringTable5.Lookup(-844372729);
					}
					else if (text5.StartsWith(StringTable5.Lookup(-844751169)))
					{
						text4 = StringTable5.Lookup(-844751169);
					}
				}
				if (text4 != null && text5.StartsWith(text4) && openCount == 0)
				{
					openCount++;
				}
				else if (text4 != null && openCount > 0)
				{
					if (text5.StartsWith(text4))
					{
						// The closing marker goes onto the previous piece. Any text after it stays
						// at index i, and i is decremented so that text is examined again on the
						// next pass.
						list[i - 1] = list[i - 1] + text4;
						string rest = list[i].Substring(text4.Length);
						if (!string.IsNullOrEmpty(rest))
						{
							list[i--] = rest;
						}
						else
						{
							list.RemoveAt(i--);
						}
						openCount--;
						text4 = null;
					}
					else
					{
						list[i - 1] = list[i - 1] + list[i];
						list.RemoveAt(i--);
					}
				}
			}
		}
		// A run that was opened but never closed makes the whole argument invalid.
		if (openCount > 0)
		{
			list.Clear();
		}
		return list;
	}

	/// <summary>
	/// Runs batch after batch until the processed result of the last token starts with the
	/// terminator string or an error aborts. last_buffer carries text left after a boundary marker
	/// into the next ReadCommands call. FinishDocument runs once at the end.
	/// </summary>
	public ICollection<CommandResult> ParseDocument()
	{
		if (aborted)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843789626));
		}
		TextUtils.SetDirection(Alignment4.LeftToRight);
		TokenReader reader = OpenSource(fileName, GetInputStream());
		parsingStarted = true;
		string text = null;
		string last_buffer = null;
		do
		{
			tokenStack.Initialize(ReadCommands(reader, ref last_buffer));
			for (int i = 0; i < tokenStack.GetCount(); i++)
			{
				text = tokenStack.ReadNext();
				text = ((!string.IsNullOrEmpty(text)) ? ProcessBuffer(text) : string.Empty);
			}
		}
		while (!text.StartsWith(StringTable5.Lookup(-844749581)) && !aborted);
		FinishDocument();
		return entries;
	}

	/// <summary>
	/// Reads tokens into one batch up to the first token holding the boundary marker, the
	/// terminator or an abort. The code treats the marker as three characters long (the +3 and -3
	/// below). Text after the marker is returned through residual_string.
	/// </summary>
	private List<string> ReadCommands(TokenReader buf_content, ref string residual_string)
	{
		List<string> result = new List<string>();
		string text = residual_string;
		string cmd_prefix = null;
		int num = 0;
		string text2 = null;
		int last_cmd_index = -1;
		string next_string_for_parsing;
		while (true)
		{
			bool result_should_be_inserted = false;
			if (string.IsNullOrEmpty(text))
			{
				Token token = buf_content.ReadToken();
				text = token.ToString();
			}
			// A token equal to this string is joined with the token after it.
			if (text == StringTable5.Lookup(-844751177))
			{
				text += buf_content.ReadToken().ToString();
			}
			if (text.StartsWith(StringTable5.Lookup(-843789673)))
			{
				cmd_prefix = StringTable5.Lookup(-843789673);
			}
			else if (text.StartsWith(StringTable5.Lookup(-843789660)))
			{
				cmd_prefix = StringTable5.Lookup(-843789660);
			}
			// A token with one of the two prefixes loses the prefix (and one more character unless
			// the marker follows). Its remainder is appended to the previous entry rather than
			// added as a new one, and cmd_prefix keeps the last prefix seen.
			if (text.StartsWith(StringTable5.Lookup(-843789673)) || text.StartsWith(StringTable5.Lookup(-843789660)))
			{
				text = text.Substring(cmd_prefix.Length);
				if (!string.IsNullOrEmpty(text) && !text.StartsWith(StringTable5.Lookup(-843789648)))
				{
					text = text.Substring(1);
				}
				result_should_be_inserted = true;
			}
			int num2 = text.IndexOf(StringTable5.Lookup(-843789648));
			if (num2 >= 0)
			{
				residual_string = text.Substring(text.IndexOf(StringTable5.Lookup(-843789648)) + 3);
				text = text.Substring(0, num2 + 3);
			}
			if (text.StartsWith(StringTable5.Lookup(-844749606)))
			{
				last_cmd_index = num;
			}
			if (!string.IsNullOrEmpty(text))
			{
				// num tracks the index of the next entry. Example: with two entries num is 2;
				// appending sets num to 1, extends result[1], and the increment below restores 2.
				if (result_should_be_inserted && result.Count > 0)
				{
					num = num - 1;
					result[num] = result[num] + text;
				}
				else
				{
					result.Add(text);
				}
			}
			num++;
			if (num2 >= 0 || text.Contains(StringTable5.Lookup(-844749581)) || aborted)
			{
				break;
			}
			text = string.Empty;
		}
		// The remembered prefix is reinserted as its own entry: at the front when no entry started
		// with the marked string, at the end when that entry is last, and otherwise after that
		// entry, carrying the characters past its first 16.
		if (result.Count > 0 && !string.IsNullOrEmpty(cmd_prefix))
		{
			num = ((last_cmd_index == -1) ? 0 : last_cmd_index);
			if (last_cmd_index == -1)
			{
				result.Insert(0, cmd_prefix);
			}
			else if (num == result.Count - 1)
			{
				result.Add(cmd_prefix);
			}
			else
			{
				text2 = result[num].Substring(16);
				result[num] = StringTable5.Lookup(-844749606);
				if (num == result.Count - 1)
				{
					result.Add(cmd_prefix + (text2.StartsWith(StringTable5.Lookup(-844756260)) ? string.Empty : StringTable5.Lookup(-844756260)) + result[num]);
				}
				else
				{
					result.Insert(num + 1, cmd_prefix + (text2.StartsWith(StringTable5.Lookup(-844756260)) ? string.Empty : StringTable5.Lookup(-844756260)) + text2);
				}
			}
		}
		// Trims the first entry at the start and removes whitespace right after its one-character
		// leading marker.
		if (result.Count > 0 && !string.IsNullOrEmpty(result[0]))
		{
			next_string_for_parsing = result[0];
			next_string_for_parsing = next_string_for_parsing.TrimStart(new char[0]);
			if (next_string_for_parsing.StartsWith(StringTable5.Lookup(-844751017)))
			{
				next_string_for_parsing = StringTable5.Lookup(-844751017) + next_string_for_parsing.Substring(1).TrimStart(new char[0]);
			}
			result[0] = next_string_for_parsing;
		}
		// Removes whitespace before the trailing boundary marker, and before a one-character
		// marker just ahead of it.
		if (result.Count > 0 && !string.IsNullOrEmpty(result[result.Count - 1]) && result[result.Count - 1].EndsWith(StringTable5.Lookup(-843789648)))
		{
			text2 = result[result.Count - 1];
			text2 = text2.Substring(0, text2.Length - 3);
			text2 = text2.TrimEnd(new char[0]);
			if (text2.EndsWith(StringTable5.Lookup(-844751289)))
			{
				text2 = text2.Substring(0, text2.Length - 1).TrimEnd(new char[0]) + StringTable5.Lookup(-844751289);
			}
			result[result.Count - 1] = text2 + StringTable5.Lookup(-843789648);
		}
		return result;
	}

	/// <summary>
	/// Passes the list from TextUtils.TakeTrailingItems to view.CreateRoot and appends the root it
	/// returns as the final entry.
	/// </summary>
	private void FinishDocument()
	{
		IList<CommandResult> list = TextUtils.TakeTrailingItems(entries);
		entries.Add(view.CreateRoot(list));
	}

	public void ApplySettings(IGraphicsFactory b)
	{
		AppContext2.GetInstance().SetSettings(b);
	}

	public void SetSuppressOutput(bool b)
	{
		suppressOutput = b;
	}

	/// <summary>
	/// Allowed only before ParseDocument starts; afterwards it throws.
	/// </summary>
	public void AddText(string b)
	{
		if (parsingStarted)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843789498));
		}
		view.Header(b);
	}

	public void AddWord(string b)
	{
		if (parsingStarted)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843789445));
		}
		view.Text(b);
	}

	public void AddRaw(string b)
	{
		if (parsingStarted)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843789520));
		}
		view.Language(b);
	}

	public void SetBindingMode(bool b)
	{
		bindingMode = b;
	}

	public void SetReferenceMode(bool b)
	{
		referenceMode = b;
	}

	public void SetSkipSpaces(bool b)
	{
		skipSpaces = b;
	}

	public void SetErrorListener(IConverterFactory b)
	{
		errorListener = b;
	}

	public void SetObserver(IValueConverter3 seq)
	{
		observer = seq;
	}

	public IValueConverter3 GetObserver()
	{
		return observer;
	}

	public void LoadPackage(string operator_string, List<string> operands)
	{
		BuildStepBase step = packageLoader.Load(operator_string, operands);
		if (step != null)
		{
			step.Register(parsers, handlers);
		}
	}

	/// <summary>
	/// With no listener set, errors are ignored. Only an Abort answer changes state.
	/// </summary>
	public void NotifyErrorListener(ParseError bcs)
	{
		if (errorListener != null)
		{
			ErrorAction action = errorListener.Create(bcs);
			if (action == ErrorAction.Abort)
			{
				aborted = true;
			}
		}
	}

	public void ClearEntries()
	{
		entries.Clear();
	}

	public IList<CommandResult> GetEntries()
	{
		return entries;
	}

	/// <summary>
	/// Returns the part of the full path before the last separator, for example "/a/b/c.tex" →
	/// "/a/b", or the whole name when there is no separator.
	/// </summary>
	public string GetSourceDirectory()
	{
		if (fileName == null)
		{
			return null;
		}
		int num = fileName.LastIndexOf(Path.DirectorySeparatorChar);
		return fileName.Substring(0, (num == -1) ? fileName.Length : num);
	}

	/// <summary>
	/// Removes each comment that starts at a '%' not directly preceded by '\\' and runs up to, but
	/// not including, the next newline. A comment with no newline runs to the end. Example:
	/// "a%b\nc" → "a\nc".
	/// </summary>
	internal static string StripComments(string bufferString)
	{
		string text = bufferString;
		if (bufferString.IndexOf('%') != -1)
		{
			StringBuilder stringBuilder = new StringBuilder(bufferString);
			bool flag = false;
			int num = -1;
			for (int i = 0; i < stringBuilder.Length; i++)
			{
				char c = stringBuilder[i];
				switch (c)
				{
				case '%':
					if ((i - 1 < 0 || stringBuilder[i - 1] != '\\') && !flag)
					{
						flag = true;
						num = i;
					}
					break;
				case '\n':
					if (flag)
					{
						stringBuilder.Remove(num, i - num);
						// Moves i back to num, where the kept newline now sits, so scanning
						// resumes just after it.
						i -= i - num;
						flag = false;
						num = -1;
					}
					break;
				}
			}
			if (flag)
			{
				stringBuilder.Remove(num, stringBuilder.Length - num);
			}
			text = stringBuilder.ToString();
		}
		return text;
	}

	public bool IsBindingMode()
	{
		return bindingMode;
	}

	public bool IsSkippingSpaces()
	{
		return skipSpaces;
	}

	public bool IsReferenceMode()
	{
		return referenceMode;
	}

	/// <summary>
	/// Group depth is stored in the view, so every open must be matched by LeaveGroup for inGroup
	/// to clear.
	/// </summary>
	public void EnterGroup()
	{
		if (!skipNextIncrement)
		{
			view.SetGroupDepth(view.GetGroupDepth() + 1);
		}
		skipNextIncrement = false;
		inGroup = true;
	}

	private void LeaveGroup()
	{
		view.SetGroupDepth(view.GetGroupDepth() - 1);
		if (view.GetGroupDepth() == 0)
		{
			inGroup = false;
		}
	}

	public void SetSkipNextIncrement(bool value)
	{
		skipNextIncrement = value;
	}

	internal Stream GetInputStream()
	{
		return inputStream;
	}

	internal void SetInputStream(Stream stream)
	{
		inputStream = stream;
	}

	/// <summary>
	/// Runs each parameter through group and text processing with the parameters as the token
	/// stack, inserting any non-empty remainder after the current position in par. The saved copy
	/// of the previous stack is restored afterwards.
	/// </summary>
	public void ProcessParameters(List<string> par)
	{
		StringCursor savedStack = GetTokenStack().Copy();
		GetTokenStack().Initialize(par);
		int num = 0;
		string text;
		while ((text = GetTokenStack().ReadNext()) != null)
		{
			string text2 = ProcessGroups(text);
			text2 = ProcessText(text2);
			if (!string.IsNullOrEmpty(text2))
			{
				par.Insert(num + 1, text2);
			}
			num++;
		}
		SetTokenStack(savedStack);
	}

	/// <summary>
	/// Text enclosed in delimiters is split into words and alias values. Every piece except the
	/// last runs without trailing data; the last gets inline_image_data and its remainder is
	/// returned. With no pieces, the buffer itself runs.
	/// </summary>
	public string ProcessText(string buffer, string inline_image_data = "")
	{
		List<string> list;
		if (!TextUtils.IsEnclosedInDelimiters(buffer))
		{
			List<string> list2 = new List<string>();
			list2.Add(buffer);
			list = list2;
		}
		else
		{
			list = SplitWords(buffer, GetIsDisabled(), true);
		}
		List<string> list3 = list;
		for (int i = 0; i < list3.Count - 1; i++)
		{
			ExecuteCommand(list3[i], string.Empty);
		}
		return ExecuteCommand((list3.Count == 0) ? buffer : list3[list3.Count - 1], inline_image_data);
	}

	/// <summary>
	/// Picks a parser and returns what the parser left unconsumed, or inline_image_data when
	/// nothing runs.
	/// </summary>
	private string ExecuteCommand(string cmd, string inline_image_data)
	{
		if (cmd == null || cmd.Length == 0 || StringTable5.Lookup(-844753847).Equals(cmd))
		{
			return inline_image_data;
		}
		ParserBase2 parser;
		// For these two prefixes the trailing data is looked up together with the command. When
		// that finds no parser, the parser registered under the prefix itself is used; a missing
		// registration makes the indexer throw KeyNotFoundException.
		if (cmd.StartsWith(StringTable5.Lookup(-843789316)) || cmd.StartsWith(StringTable5.Lookup(-843789425)))
		{
			parser = FindParser(cmd + inline_image_data);
			if (parser is UnknownCommandParser)
			{
				parser = (cmd.StartsWith(StringTable5.Lookup(-843789316)) ? parsers[StringTable5.Lookup(-843789316)] : parsers[StringTable5.Lookup(-843789425)]);
			}
		}
		else
		{
			parser = FindParser(cmd);
			if (parser is UnknownCommandParser)
			{
				parser = FindParser(cmd + inline_image_data);
			}
		}
		// While output is suppressed, only commands starting with this string still run.
		if (parser == null || (suppressOutput && !(cmd + inline_image_data).StartsWith(StringTable5.Lookup(-843789420))))
		{
			return inline_image_data;
		}
		string remainder;
		// Binding mode records only the consumed prefix and notifies the binder without adding an
		// entry. Example: cmd "abcdef" with remainder "def" records "abc".
		if (!(parser is BindingCommandParser) && bindingMode)
		{
			CommandResult xo = parser.Parse(cmd);
			remainder = parser.GetCurrentName();
			string path = cmd.Substring(0, cmd.Length - (remainder?.Length ?? 0));
			ExpandedTokens.Add(path);
			valueBinder.NotifyChanged(xo, cmd);
		}
		else if (!(parser is ReferenceCommandParser) && referenceMode)
		{
			CommandResult xo2 = referenceParser.ParseReference(cmd);
			remainder = referenceParser.GetRemainder();
			CommandResult f = ElementFactory7.WrapInContainer(xo2);
			AddEntry(f);
			SetReferenceMode(false);
		}
		else
		{
			CommandResult f2 = parser.Parse(cmd + inline_image_data);
			remainder = parser.GetCurrentName();
			ExpandedTokens.Add(cmd + inline_image_data);
			AddEntry(f2);
		}
		return remainder;
	}

	/// <summary>
	/// Walks the alias trie over cmd. When a path cannot extend and its key is an alias, pending
	/// plain text and the alias value are emitted, and the same character is examined again from
	/// the root. Otherwise the partial key and character fall back into plain text. Null text
	/// concatenates as empty.
	/// </summary>
	internal static List<string> SplitWords(string cmd, bool suppressBraceChecking, bool toLower)
	{
		PrefixTrie node = null;
		List<string> result = new List<string>();
		if (suppressBraceChecking)
		{
			result.Add(cmd);
			return result;
		}
		PrefixTrie root = (toLower ? lowerCaseAliasIndex : aliasIndex);
		node = root;
		StringBuilder stringBuilder = new StringBuilder();
		string text = null;
		int num = 0;
		while (num < cmd.Length)
		{
			char c = cmd[num];
			if (node.GetChildren().ContainsKey(c))
			{
				if (stringBuilder.Length > 0)
				{
					text = stringBuilder.ToString();
					stringBuilder.Length = 0;
				}
				node = node.GetChildren()[c];
				num++;
			}
			else if (node != root)
			{
				Dictionary<string, string> aliases = (toLower ? lowerCaseAliases : commandAliases);
				if (aliases.ContainsKey(node.GetKey()))
				{
					if (text != null)
					{
						result.Add(text);
					}
					result.Add(aliases[node.GetKey()]);
				}
				else
				{
					stringBuilder.Append(text + node.GetKey() + c);
					num++;
				}
				text = null;
				node = root;
			}
			else
			{
				stringBuilder.Append(c);
				num++;
			}
		}
		if (node != root)
		{
			Dictionary<string, string> finalAliases = (toLower ? lowerCaseAliases : commandAliases);
			if (finalAliases.ContainsKey(node.GetKey()))
			{
				if (text != null)
				{
					result.Add(text);
				}
				result.Add(finalAliases[node.GetKey()]);
			}
			else
			{
				stringBuilder.Append(text + node.GetKey());
			}
		}
		if (stringBuilder.Length > 0)
		{
			result.Add(stringBuilder.ToString());
		}
		// In lower-case mode all pieces are joined back into one string, with the separator after
		// each piece that starts with the command marker and trailing spaces trimmed.
		if (toLower)
		{
			string text2 = string.Empty;
			foreach (string item in result)
			{
				text2 = text2 + item + (item.StartsWith(StringTable5.Lookup(-844751177)) ? StringTable5.Lookup(-844756260) : string.Empty);
			}
			result.Clear();
			List<string> list = result;
			char[] trimChars = new char[1] { ' ' };
			list.Add(text2.TrimEnd(trimChars));
		}
		return result;
	}

	/// <summary>
	/// Null results are dropped, so entries never holds null from this path.
	/// </summary>
	public void AddEntry(CommandResult i)
	{
		if (i != null)
		{
			entries.Add(i);
		}
	}

	/// <summary>
	/// Returns null when disabled. When a formula is already pending and a prefix is found, only
	/// the prefix is appended and the text after it is returned. In any other case where a formula
	/// is found or pending, the whole buffer is appended and null is returned.
	/// </summary>
	private string CollectFormula(string bufferString)
	{
		if (GetIsDisabled())
		{
			return null;
		}
		string text = null;
		string text2 = FormulaParser.FindPrefix(bufferString);
		if (text2 != null || pendingFormula.Length != 0)
		{
			if (text2 != null && pendingFormula.Length != 0)
			{
				pendingFormula.Append(text2);
				text = bufferString.Substring(text2.Length);
			}
			else
			{
				pendingFormula.Append(bufferString);
			}
		}
		return text;
	}

	/// <summary>
	/// Plain text, and anything while disabled, goes to textParser. A longest match that is only
	/// the bare marker, or that has no registered parser, goes to unknownCommandParser.
	/// </summary>
	private ParserBase2 FindParser(string cmd)
	{
		if (GetIsDisabled() || (!cmd.StartsWith(StringTable5.Lookup(-844751177)) && !TextUtils.IsEnclosedInDelimiters(cmd)))
		{
			return textParser;
		}
		string key = keyIndex.FindLongestMatch(cmd);
		if (key == StringTable5.Lookup(-844751177))
		{
			return unknownCommandParser;
		}
		if (!parsers.ContainsKey(key))
		{
			return unknownCommandParser;
		}
		return parsers[key];
	}

	/// <summary>
	/// Takes the accumulated formula only once it is enclosed in delimiters, trimming it and
	/// emptying the buffer; otherwise buff is returned unchanged.
	/// </summary>
	private string TakePendingFormula(string buff)
	{
		string a = pendingFormula.ToString();
		if (TextUtils.IsEnclosedInDelimiters(a))
		{
			buff = a.Trim();
			pendingFormula.Remove(0, pendingFormula.Length);
		}
		return buff;
	}

	/// <summary>
	/// A non-empty supplied stream is rewound and used, and stays owned by the caller; reading its
	/// Length requires a seekable stream. Otherwise the file is opened and kept in sourceStream
	/// until CloseSource, which ParseDocument does not call.
	/// </summary>
	private TokenReader OpenSource(string filename, Stream content_stream)
	{
		bool flag = content_stream != null && content_stream.Length > 0;
		if (flag)
		{
			content_stream.Seek(0L, SeekOrigin.Begin);
		}
		else
		{
			sourceStream = File.OpenRead(filename);
		}
		return new TokenReader(flag ? content_stream : sourceStream);
	}

	internal void CloseSource()
	{
		if (sourceStream != null)
		{
			sourceStream.Dispose();
			sourceStream = null;
		}
	}

	private static int FindClosingBrace(string sourceString)
	{
		return TextUtils.FindMatchingBracket(sourceString, TextUtils.BracketPair.Braces, false);
	}

	private static int FindOpeningBrace(string sourceString)
	{
		return TextUtils.FindMatchingBracket(sourceString, TextUtils.BracketPair.Braces, true);
	}

	/// <summary>
	/// Does nothing while a formula is pending or when the buffer is enclosed in delimiters. Text
	/// before an opening brace is processed, a group is entered, and the text after it is
	/// processed, returning empty because the buffer was consumed. Inside a group, text before a
	/// closing brace is processed, the group is left, and the rest is returned, recursing while it
	/// still holds an opening brace.
	/// </summary>
	private string ProcessGroups(string buffer)
	{
		int num = 0;
		if (buffer == null || buffer.Length == 0)
		{
			return buffer;
		}
		string text = buffer;
		if (pendingFormula.Length == 0)
		{
			if (!TextUtils.IsEnclosedInDelimiters(buffer))
			{
				if (!buffer.StartsWith(StringTable5.Lookup(-844751169)) || GetIsDisabled())
				{
					// While disabled, the opening-brace search is skipped, but a closing brace
					// still ends an open group.
					if (!buffer.StartsWith(StringTable5.Lookup(-844751177)) && !GetIsDisabled())
					{
						num = FindOpeningBrace(buffer);
						if (num != -1)
						{
							string inline_image_data = buffer.Substring(0, num);
							ProcessBuffer(inline_image_data);
							EnterGroup();
							if (num + 1 < buffer.Length)
							{
								text = buffer.Substring(num + 1);
								if (view.Ruler().TrimsLeadingSpaces())
								{
									text = text.TrimStart(new char[0]);
								}
								ProcessText(text);
							}
							text = string.Empty;
							return text;
						}
					}
					if (IsInGroup() && (num = FindClosingBrace(buffer)) != -1)
					{
						string imgDict = buffer.Substring(0, num);
						ProcessBuffer(imgDict);
						LeaveGroup();
						text = ((num + 1 < buffer.Length) ? buffer.Substring(num + 1) : string.Empty);
						if (FindOpeningBrace(text) != -1)
						{
							text = ProcessGroups(text);
						}
					}
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Strips comments unless disabled, handles groups, then collects formula text. Dispatch goes
	/// ahead only when no formula is pending or the pending one is complete. The returned text is
	/// what ParseDocument checks for the terminator, not the parser remainder.
	/// </summary>
	private string ProcessBuffer(string bufferString)
	{
		string text = (GetIsDisabled() ? bufferString : StripComments(bufferString));
		text = ProcessGroups(text);
		string text2 = string.Empty;
		text2 = CollectFormula(text);
		if (pendingFormula.Length == 0 || TextUtils.IsEnclosedInDelimiters(pendingFormula.ToString()))
		{
			string text3 = TakePendingFormula(text);
			text = text3;
			if (!text3.StartsWith(StringTable5.Lookup(-844751658)) || GetIsDisabled())
			{
				if (text3.Length != 0)
				{
					int num = 0;
					string text4 = string.Empty;
					if (!TextUtils.IsEnclosedInDelimiters(text3))
					{
						string input = null;
						if (!GetIsDisabled())
						{
							// Splits the buffer into a command and its trailing text, which
							// ProcessText receives as the inline data.
							num = TextScanner.SplitCommand(text3, out input, out text4);
						}
						text4 = ProcessText(input, text4);
					}
					else
					{
						text4 = ProcessText(text3.Substring(num));
					}
					// The text after the formula prefix from CollectFormula is placed before the
					// remainder, and the result goes through group and text processing again.
					text2 = ProcessGroups(text2 + text4);
					ProcessText(text2);
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Adds the current parser keys; call it again after LoadPackage to make newly registered keys
	/// findable.
	/// </summary>
	public void InitializeKeyIndex()
	{
		keyIndex.AddKeys(parsers.Keys);
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if a handler is already registered under
	/// operator_name.
	/// </summary>
	public void RegisterHandler(string operator_name, HandlerBase parser)
	{
		handlers.Add(operator_name, parser);
	}

	/// <summary>
	/// Without a handler for operatorName the string comes back unchanged.
	/// </summary>
	public string ApplyTransform(string operatorName, string s)
	{
		HandlerBase value = null;
		if (!handlers.TryGetValue(operatorName, out value))
		{
			return s;
		}
		return value.Transform(operatorName, s);
	}

	public string ApplyValueTransform(string operatorName, string s)
	{
		HandlerBase value = null;
		if (!handlers.TryGetValue(operatorName, out value))
		{
			return s;
		}
		return value.TransformValue(s);
	}

	public string GetPendingPrefix()
	{
		return pendingPrefix;
	}

	public void SetPendingPrefix(string value)
	{
		pendingPrefix = value;
	}

	public StringCursor GetTokenStack()
	{
		return tokenStack;
	}

	public void SetTokenStack(StringCursor value)
	{
		tokenStack = value;
	}

	public bool GetIsDisabled()
	{
		return isDisabled;
	}

	public void SetIsDisabled(bool value)
	{
		isDisabled = value;
	}

	public bool GetIsSuspended()
	{
		return isSuspended;
	}

	public void SetIsSuspended(bool value)
	{
		isSuspended = value;
	}

	public DateTime GetLastTimestamp()
	{
		return lastTimestamp;
	}

	public void SetLastTimestamp(DateTime value)
	{
		lastTimestamp = value;
	}

	public ResultWriter GetResultWriter()
	{
		return resultWriter;
	}
}
