/*
 * Turns a message into a list of layout nodes placed along one running point, taken from the view
 * at construction. BuildNodes splits the message into words. It lays out words starting with '~'
 * as math text blocks and all other words through BuildLineNodes. Unless verbatim, it then groups
 * neighbouring nodes into CellRow2 rows. BuildLineNodes splits prepared text with SplitLines, cuts
 * each line into '_d'-prefixed pieces and '¡1' break markers, and creates one glyph box per piece.
 * Each placed node advances the shared point, so later calls continue where earlier ones stopped.
 */
using System;
using System.Linq;
using System.Collections.Generic;

internal sealed class TextBlockBuilder
{
	private readonly IGraphicsFactory graphicsFactory;

	private static readonly string[] removedTokens = new[]
	{
		"$!($test$count)",
		"$!($test$count != $test$count)"
	};

	private readonly IDocumentView view;

	private readonly FontMetrics5 font;

	private readonly PointCoord position;

	public TextBlockBuilder(IDocumentView view)
	{
		graphicsFactory = AppContext2.GetInstance().GetSettings();
		Guard3.cyem(view, "text");
		this.view = view;
		font = view.CurrentFont();
		position = new PointCoord(view.__n90c29d010c9c73acee267454().ggjk, view.__n90c29d010c9c73acee267454().ggjl);
	}
	/// <summary>
	/// Every produced node must implement IFlagged, because the grouping pass casts each neighbour
	/// to it.
	/// </summary>
	public System.Collections.Generic.List<CommandResult> BuildNodes(string text, bool verbatim)
	{
		Guard3.cyem(text, "message");
		System.Collections.Generic.List<CommandResult> list = new System.Collections.Generic.List<CommandResult>();
		System.Collections.Generic.List<string> list2 = TexParser.SplitWords(text, verbatim, false);
		if (list2.Count == 0)
		{
			return list;
		}
		CellRow2 row = null;
		int num = 0;
		for (num = 0; num < list2.Count; num++)
		{
			if (verbatim)
			{
				list.AddRange(BuildLineNodes(list2[num], verbatim));
			}
			else if (list2[num].StartsWith("~"))
			{
				// A math word is placed at the running point and moves it to the word's right
				// extent.
				var textRun = (TextRun7)view.CreateTextBlock(MathCommandParser.FindEntry(list2[num], true).cjqx());
				textRun.ffxj(new PointCoord(position.ggjk, position.ggjl));
				position.ggjk = TextUtils.MeasureExtent(textRun, TextUtils.Direction2.Right);
				list.Add(textRun);
			}
			else
			{
				list.AddRange(BuildLineNodes(list2[num], verbatim));
			}
		}
		if (list.Count == 0)
		{
			return list;
		}
		if (verbatim)
		{
			return list;
		}
		System.Collections.Generic.List<CommandResult> list3 = new System.Collections.Generic.List<CommandResult>();
		num = 0;
		// Stops one short of the end because each step inspects the following node; the last node
		// is placed after the loop.
		while (num < list.Count - 1)
		{
			if (list[num] is LineBreak2)
			{
				list3.Add(list[num++]);
			}
			else
			{
				if (row == null)
				{
					// A row opens before a text run whose successor is not visible, or before an
					// unlocked node that is followed by a text run.
					if (list[num] is TextRun7 && !((IFlagged)list[num + 1]).IsVisible() || !((IFlagged)list[num]).IsLocked() && list[num + 1] is TextRun7)
					{
						row = new CellRow2();
						list3.Add(row);
					}
				}
				if (row != null)
				{
					row.gewb(list[num]);
				}
				else
				{
					list3.Add(list[num]);
				}
				if (row != null)
				{
					// The row closes once the next node is locked or visible. For example, run A,
					// then hidden and unlocked B, then visible C gives [row(A, B), C].
					if (((IFlagged)list[num + 1]).IsLocked() || ((IFlagged)list[num + 1]).IsVisible())
					{
						row = null;
					}
				}
				num++;
			}
		}
		// An EmptyLine is never put inside a row.
		if (row != null && !(list[list.Count - 1] is EmptyLine))
		{
			row.gewb(list[list.Count - 1]);
		}
		else
		{
			list3.Add(list[list.Count - 1]);
		}
		return list3;
	}
	public System.Collections.Generic.List<CommandResult> BuildLineNodes(string text, bool verbatim)
	{
		int lineIndex = 0;
		System.Collections.Generic.List<CommandResult> list = new System.Collections.Generic.List<CommandResult>();
		string prepared = verbatim ? text : Prepare(text);
		if (view.IsMeasuring())
		{
			prepared = prepared.Replace("§/§", string.Empty);
		}
		float num = position.ggjk;
		float num2 = position.ggjl;
		System.Collections.Generic.List<string> lines = SplitLines(prepared);
		int count = lines.Count;
		for (lineIndex = 0; lineIndex < count; lineIndex++)
		{
			string line = lines[lineIndex];
			// A blank line yields an EmptyLine only when it is the last line; earlier blank lines
			// produce nothing.
			if (IsBlank(line))
			{
				if (lineIndex == count - 1)
				{
					list.Add(EmptyLine.afvv());
				}
			}
			else
			{
				num = position.ggjk;
				num2 = position.ggjl;
				// If the line contains a whitespace-only line between two newlines, an EmptyLine
				// is emitted first and only leading whitespace is removed.
				if (FindIndentLine(line) != -1)
				{
					list.Add(EmptyLine.afvv());
					line = line.TrimStart(new char[0]);
				}
				if (line.Length == 0)
				{
					continue;
				}
				System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>((System.Collections.Generic.IEnumerable<string>)line.Split(TextUtils.CharBuffer));
				// An empty first piece means the line began with a separator. Mid-line or while
				// scrolling, that piece is merged with the next one under a '_d' prefix; otherwise
				// it is dropped.
				if (parts.Count > 1 && string.IsNullOrEmpty(parts[0]))
				{
					if (!view.IsAtLineStart(position) || view.IsScrolling())
					{
						parts[0] = "_d";
						parts[0] += parts[1];
						parts.RemoveAt(1);
					}
					else
					{
						parts.RemoveAt(0);
					}
				}
				int count2 = parts.Count;
				bool endsEmpty = count2 > 1 && string.IsNullOrEmpty(parts[count2 - 1]);
				int i = 0;
				while (i < parts.Count)
				{
					string part = parts[i];
					if (string.IsNullOrEmpty(part))
					{
						parts.RemoveAt(i);
					}
					else
					{
						string current = parts[i];
						// The first piece stays as it is unless it holds a marker; every other
						// piece is cut at each '¡1'. For example, 'a¡1¡1b' at index 1 becomes
						// '_da', '¡1', '_db', because a marker with no text before it is kept only
						// at index 0.
						if (i != 0 || current.Contains("¡1"))
						{
							parts.RemoveAt(i);
							do
							{
								int breakIndex = current.IndexOf("¡1");
								if (breakIndex == -1)
								{
									parts.Insert(i++, "_d" + current);
									break;
								}
								string before = current.Substring(0, breakIndex);
								if (!string.IsNullOrEmpty(before))
								{
									parts.Insert(i++, "_d" + before);
								}
								if (i == 0 || !string.IsNullOrEmpty(before))
								{
									parts.Insert(i++, "¡1");
								}
								current = current.Substring(breakIndex + 2);
							}
							while (!string.IsNullOrEmpty(current));
						}
						else
						{
							i++;
						}
					}
				}
				// When the line ended with a separator, its last piece is trimmed at the end and
				// gets '_d' appended.
				if (parts.Count > 0 && endsEmpty)
				{
					string trimmed = parts[parts.Count - 1].TrimEnd(new char[0]);
					parts[parts.Count - 1] = trimmed + "_d";
				}
				if ("_d".Equals(line))
				{
					parts.Add("_d");
				}
				// While measuring, all pieces are merged so that the line becomes one box.
				while (view.IsMeasuring() && parts.Count > 1)
				{
					parts[0] += parts[1];
					parts.RemoveAt(1);
				}
				foreach (string word in parts)
				{
					if (word == "¡1")
					{
						list.Add(new LineBreak2());
					}
					else
					{
						SpaceFlags flags = SpaceFlags.None;
						// Spaces are recorded as flags before trimming; a trailing space needs at
						// least two characters, so a lone ' ' counts only as leading.
						if (word.Length > 0 && word[0] == ' ')
						{
							flags |= SpaceFlags.LeadingSpace;
						}
						if (word.Length > 1 && word[word.Length - 1] == ' ')
						{
							flags |= SpaceFlags.TrailingSpace;
						}
						GlyphBox box = CreateLayout(word.Trim(), num, num2);
						float size = TextUtils.GetSpaceWidth(view.CurrentFont());
						box.ffxf(flags, size);
						list.Add(box);
						num = TextUtils.MeasureExtent(box, TextUtils.Direction2.Right);
					}
				}
				position.ggjk = num;
				position.ggjl = num2;
			}
		}
		return list;
	}
	private string Prepare(string text)
	{
		string result = RemoveTokens(text);
		if (view.IsDirty())
		{
			result = SymbolCodec.Transliterate(result);
		}
		return result;
	}
	private static string JoinWords(string text)
	{
		string[] array = System.Text.RegularExpressions.Regex.Split(text, "(?<=^[^ ]*) ");
		array = TextUtils.RemoveEmptyStrings(array);
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		string[] array2 = array;
		foreach (string word in array2)
		{
			stringBuilder.Append(word).Append(' ');
		}
		return stringBuilder.ToString().Trim();
	}
	private GlyphBox CreateLayout(string text, float x, float y)
	{
		string familyName = font.GetFamilyName();
		System.Drawing.FontStyle style = font.GetStyle();
		// With the selection hidden, the family and style fall back to Default and Regular, but
		// the em size still comes from the captured font.
		if (view.IsSelectionHidden())
		{
			familyName = "Default";
			style = System.Drawing.FontStyle.Regular;
		}
		GlyphBox layout = graphicsFactory.CreateTextLayout(text, view.__nf4cdb1c5e8567f43c40eadb4(), x, y, familyName, style, font.GetEmSize(), Alignment4.Left);
		return layout;
	}
	internal bool IsBlank(string text)
	{
		// Text with fewer than two newlines is never blank; '\n \n' is blank, because only a space
		// remains after trimming.
		if (CountChar(text, '\n') <= 1)
		{
			return false;
		}
		return TextUtils.TrimTrailingChars(TextUtils.TrimLeadingWhitespace(text, '\n'), '\n').Trim().Length == 0;
	}
	private static int CountChar(string text, char value)
	{
		int num = 0;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == value)
			{
				num++;
			}
		}
		return num;
	}
	/// <summary>
	/// Returns the index of the newline that opens the first whitespace-only line closed by another
	/// newline, or -1. For 'a\nb\n \nc', the line 'b' is not blank, so the search recurses from
	/// index 3 and returns 3 + 0 = 3.
	/// </summary>
	internal int FindIndentLine(string text)
	{
		int num = text.IndexOf('\n');
		if (num == -1)
		{
			return -1;
		}
		int num2 = text.IndexOf('\n', num + 1);
		if (num2 == -1)
		{
			return -1;
		}
		for (int i = num + 1; i < num2; i++)
		{
			if (text[i] > ' ')
			{
				var rest = text.Substring(num2);
				int num3 = FindIndentLine(rest);
				if (num3 != -1)
				{
					return num2 + num3;
				}
				return -1;
			}
		}
		return num;
	}
	internal System.Collections.Generic.List<string> SplitLines(string text)
	{
		System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
		var trimmed = TextUtils.TrimLeadingWhitespace(text, '\n');
		// Unless the trimmed text opens with two newlines, the part before the first blank line
		// becomes a line of its own. That line gets '_d' in front when the original text began
		// with a space.
		if (trimmed.Length <= 1 || (trimmed[0] != '\n' || trimmed[1] != '\n'))
		{
			int num = FindIndentLine(trimmed);
			if (num == -1)
			{
				result.Add(AddIndentMarker(trimmed, text));
				return result;
			}
			string head = trimmed.Substring(0, num);
			head = TextUtils.TrimAndMarkBreak(head);
			if (head.Length != 0)
			{
				result.Add(AddIndentMarker(head, text));
			}
			trimmed = trimmed.Substring(num);
		}
		// Two or more newlines, with whitespace between them, collapse into one '¡1' marker.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("\\n+(\\n\\s*)+");
		trimmed = regex.Replace(trimmed, "¡1");
		// Each piece runs lazily from '_d' or '_dd' up to the next '__d'; if trailing newlines are
		// trimmed from a piece, a '_d' suffix replaces them.
		System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex("_d{1,2}(.+?)(__d|__d\\s*$)", System.Text.RegularExpressions.RegexOptions.Singleline);
		var match = regex2.Match(trimmed);
		while (match.Success)
		{
			var group = match.Groups[1];
			string piece = TextUtils.TrimLeadingWhitespace(group.Value, '\n');
			int length = piece.Length;
			piece = TextUtils.TrimTrailingChars(piece, '\n');
			if (piece.Length != length)
			{
				piece += "_d";
			}
			result.Add(piece);
			// The search resumes at the closing '__d', whose own '_d' can open the next piece.
			int startIndex = group.Index + group.Value.Length;
			match = regex2.Match(trimmed, startIndex);
		}
		// When neither a head line nor any piece was collected, the original, untransformed text
		// is the only line.
		if (result.Count == 0)
		{
			result.Add(text);
		}
		return result;
	}
	private static string AddIndentMarker(string text, string original)
	{
		if (original.Length == 0 || original[0] != ' ')
		{
			return text;
		}
		return "_d" + text;
	}
	internal string RemoveTokens(string text)
	{
		string[] array = removedTokens;
		foreach (string oldValue in array)
		{
			text = text.Replace(oldValue, string.Empty);
		}
		return text;
	}
}
