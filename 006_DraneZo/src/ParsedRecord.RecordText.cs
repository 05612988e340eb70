/*
 * ParsedRecord keeps one raw record line and, when loaded from an XML node, splits it into typed
 * fields. Parsing reads a leading length token forwards, then reads the rest backwards from the
 * end: comment, duration, hidden flag, visible flag, quoted name, y, x, width, end time, start
 * time and index. The characters between the length token and the index form the label. Tokens in
 * thousandths become seconds by dividing by 1000. Cloning copies the record text onto the copy
 * made by the base class.
 */
using System;

internal sealed partial class ParsedRecord : uuf
{
	private string recordText;

	private string label;

	private int index;

	private double startTime;

	private double endTime;

	private ggo dimensions;

	private string name;

	private bool isVisible;

	private bool isHidden;

	private double duration;

	private string comment;

	public ParsedRecord(dir reader, string text)
	{
		ahlg(reader);
		recordText = text;
	}

	public string GetRecordText()
	{
		return recordText;
	}

	/// <summary>
	/// A null value is ignored, so a null text from the reader during loading keeps whatever text
	/// was already there.
	/// </summary>
	public void SetRecordText(string value)
	{
		if (value != null)
		{
			recordText = value;
		}
	}

	public string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}

	public int GetIndex()
	{
		return index;
	}

	private void SetIndex(int value)
	{
		index = value;
	}

	public double GetStartTime()
	{
		return startTime;
	}

	private void SetStartTime(double value)
	{
		startTime = value;
	}

	public double GetEndTime()
	{
		return endTime;
	}

	private void SetEndTime(double value)
	{
		endTime = value;
	}

	public ggo GetDimensions()
	{
		return dimensions;
	}

	private void SetDimensions(ggo value)
	{
		dimensions = value;
	}

	public string GetName()
	{
		return name;
	}

	private void SetName(string value)
	{
		name = value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	private void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	public bool GetIsHidden()
	{
		return isHidden;
	}

	private void SetIsHidden(bool value)
	{
		isHidden = value;
	}

	public double GetDuration()
	{
		return duration;
	}

	private void SetDuration(double value)
	{
		duration = value;
	}

	public string GetComment()
	{
		return comment;
	}

	private void SetComment(string value)
	{
		comment = value;
	}

	public override object __nd5649dcea597cd3d2ac55f54()
	{
		ParsedRecord copy = (ParsedRecord)base.__nd5649dcea597cd3d2ac55f54();
		copy.SetRecordText(GetRecordText());
		return copy;
	}

	/// <summary>
	/// Order matters: the base fields load first, then the text is stored, and only then is it
	/// parsed, because ParseRecordText reads the stored text.
	/// </summary>
	internal override void __ne1bead18b124dfa42df5aeca(hzj reader, System.Xml.XmlNode node)
	{
		base.__ne1bead18b124dfa42df5aeca(reader, node);
		SetRecordText(reader.cicb(node));
		ParseRecordText();
	}

	internal override uuf CreateInstance()
	{
		return new ParsedRecord();
	}

	internal override string GetElementName()
	{
		return StringTable.bcuv(516724471);
	}

	public string GetRawText()
	{
		return recordText;
	}

	/// <summary>
	/// Returns false when no text is stored; otherwise the comparison is an exact, case-sensitive
	/// string Equals, and a null argument also gives false.
	/// </summary>
	public bool MatchesText(string text)
	{
		if (recordText == null)
		{
			return false;
		}
		return recordText.Equals(text);
	}

	/// <summary>
	/// Null or empty text leaves all parsed fields as they were; a non-numeric token in a numeric
	/// position makes int.Parse throw FormatException.
	/// </summary>
	private void ParseRecordText()
	{
		if (string.IsNullOrEmpty(GetRecordText()))
		{
			return;
		}
		int startIndex = 0;
		int labelStart;
		// The first token gives the label length, and labelStart ends just past the whitespace
		// after it; for "5 Hello 1 0 2500 10 20 30 \"Nm\" 1 0 1500 note" this gives 5 and 2, and
		// the backward reads give note, 1.5, false, true, Nm, y 30, x 20, width 10, 2.5, 0 and
		// index 1.
		int labelLength = int.Parse(ReadTokenForward(GetRecordText(), startIndex, out labelStart));
		startIndex = GetRecordText().Length - 1;
		SetComment(ReadTokenBackward(GetRecordText(), ref startIndex));
		SetDuration((double)int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex)) / 1000.0);
		SetIsHidden(Convert.ToBoolean(int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex))));
		SetIsVisible(Convert.ToBoolean(int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex))));
		char[] quotes = new char[1] { '"' };
		SetName(ReadTokenBackward(GetRecordText(), ref startIndex).TrimStart(quotes).TrimEnd(quotes));
		int y = int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex));
		int x = int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex));
		int width = int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex));
		SetDimensions(new ggo(width, x, y));
		SetEndTime((double)int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex)) / 1000.0);
		SetStartTime((double)int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex)) / 1000.0);
		SetIndex(int.Parse(ReadTokenBackward(GetRecordText(), ref startIndex)));
		// Clamps the label to the characters that lie before the index token: in the example,
		// after reading "1" the position is 6, so min(5, 6-2+1) is 5 and the label is "Hello"; a
		// length token of 9 would also give 5.
		labelLength = System.Math.Min(labelLength, startIndex - labelStart + 1);
		SetLabel(GetRecordText().Substring(labelStart, labelLength));
	}

	/// <summary>
	/// Collects characters until whitespace outside double quotes; the quote characters stay in the
	/// token, and next ends one past the stopping character.
	/// </summary>
	private string ReadTokenForward(string text, int start, out int next)
	{
		next = start;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		bool inQuotes = false;
		for (int i = start; i < text.Length; i++)
		{
			next = i;
			char c = GetRecordText()[i];
			if (c == '"')
			{
				inQuotes = !inQuotes;
			}
			if (char.IsWhiteSpace(c) && !inQuotes)
			{
				break;
			}
			stringBuilder.Append(c);
		}
		next++;
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Scans left from position to the first whitespace outside quotes and returns the characters
	/// after it up to position. Position then moves to the character before that whitespace, so
	/// tokens are expected to be separated by a single whitespace; with two, the next read returns
	/// an empty token.
	/// </summary>
	private string ReadTokenBackward(string text, ref int position)
	{
		int boundary = position;
		bool inQuotes = false;
		for (int i = position; i >= 0; i--)
		{
			boundary = i;
			char c = GetRecordText()[i];
			if (c == '"')
			{
				inQuotes = !inQuotes;
			}
			if (char.IsWhiteSpace(c) && !inQuotes)
			{
				break;
			}
		}
		int length = position - boundary;
		string result = text.Substring(boundary + 1, length);
		boundary--;
		position = boundary;
		return result;
	}
}
