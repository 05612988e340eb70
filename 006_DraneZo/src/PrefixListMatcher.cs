/*
 * Holds a list of string parts. GetJoinedText builds, on first call, the parts joined by a
 * StringTable2 separator and caches the result. MatchesPrefix tests a value against each part.
 * ProcessNode passes the node and its name to Emit, which does nothing here.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal class PrefixListMatcher : qcx
{
	protected List<string> parts;

	protected string joinedText;

	protected virtual string GetJoinedText()
	{
		// Once cached, the text does not follow later changes to parts.
		if (this.joinedText == null)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < this.parts.Count; i++)
			{
				stringBuilder.Append(this.parts[i]);
				if (i != this.parts.Count - 1)
				{
					stringBuilder.Append(StringTable2.ezih(936670917));
				}
			}
			this.joinedText = stringBuilder.ToString();
		}
		return this.joinedText;
	}

	public override void ProcessNode(FontBuilder node)
	{
		this.Emit(node, node.__n4c8fdbccf77d499cc8d0dced());
	}

	protected void Emit(FontBuilder node, string name)
	{
	}

	/// <summary>
	/// Null or empty values never match. Otherwise the first part that value starts with returns
	/// true, using the culture-sensitive string.StartsWith.
	/// </summary>
	protected virtual bool MatchesPrefix(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return false;
		}
		using (List<string>.Enumerator enumerator = this.parts.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				string text = enumerator.Current;
				if (value.StartsWith(text))
				{
					return true;
				}
			}
		}
		return false;
	}
}
