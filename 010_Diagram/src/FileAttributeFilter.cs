/*
 * Selects files by attribute flags. ParseAttributes turns a letter string into a set of required
 * flags, IsSelected checks a path or a ContentSource against them, and AttributesToString and
 * ToString render the filter back as text. Only required flags are tested: a file passes when it
 * has every required flag, whatever else it has. The comparison field inverts the outcome for
 * anything other than EqualTo.
 */
using System;
using System.IO;
using System.Text;

internal sealed class FileAttributeFilter : SelectorBase
{
	public FileAttributeFilter()
	{
	}

	/// <summary>
	/// Appends one fixed text per set flag, always in the order Hidden, System, ReadOnly, Archive,
	/// ReparsePoint, NotContentIndexed, so the output order does not follow the parsed input.
	/// </summary>
	internal string AttributesToString()
	{
		string text = string.Empty;
		if ((this.attributes & FileAttributes.Hidden) != (FileAttributes)0)
		{
			text += StringTable.GetString2(-231385750);
		}
		if ((this.attributes & FileAttributes.System) != (FileAttributes)0)
		{
			text += StringTable.GetString2(-231342247);
		}
		if ((this.attributes & FileAttributes.ReadOnly) != (FileAttributes)0)
		{
			text += StringTable.GetString2(-231363616);
		}
		if ((this.attributes & FileAttributes.Archive) != (FileAttributes)0)
		{
			text += StringTable.GetString2(-231420797);
		}
		if ((this.attributes & FileAttributes.ReparsePoint) != (FileAttributes)0)
		{
			text += StringTable.GetString2(-231385758);
		}
		if ((this.attributes & FileAttributes.NotContentIndexed) != (FileAttributes)0)
		{
			text += StringTable.GetString2(-231354161);
		}
		return text;
	}

	/// <summary>
	/// Letters are case-insensitive, so "hr" and "HR" both require Hidden and ReadOnly. A repeated
	/// letter such as "HH" throws ArgumentException, and so does any other character, with the
	/// whole input as the message. An empty string leaves just Normal, which no check tests, so
	/// under EqualTo every file matches.
	/// </summary>
	internal void ParseAttributes(string attribs)
	{
		this.attributes = FileAttributes.Normal;
		string text = attribs.ToUpper();
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			switch (c)
			{
			case 'H':
				if ((this.attributes & FileAttributes.Hidden) != (FileAttributes)0)
				{
					throw new ArgumentException(string.Format(StringTable.GetString2(-231385734), c), StringTable.GetString2(-231385763));
				}
				this.attributes |= FileAttributes.Hidden;
				break;
			case 'R':
				if ((this.attributes & FileAttributes.ReadOnly) != (FileAttributes)0)
				{
					throw new ArgumentException(string.Format(StringTable.GetString2(-231385734), c), StringTable.GetString2(-231385776));
				}
				this.attributes |= FileAttributes.ReadOnly;
				break;
			case 'S':
				if ((this.attributes & FileAttributes.System) != (FileAttributes)0)
				{
					throw new ArgumentException(string.Format(StringTable.GetString2(-231385734), c), StringTable.GetString2(-231385813));
				}
				this.attributes |= FileAttributes.System;
				break;
			case 'A':
				if ((this.attributes & FileAttributes.Archive) != (FileAttributes)0)
				{
					throw new ArgumentException(string.Format(StringTable.GetString2(-231385734), c), StringTable.GetString2(-231385794));
				}
				this.attributes |= FileAttributes.Archive;
				break;
			case 'I':
				if ((this.attributes & FileAttributes.NotContentIndexed) != (FileAttributes)0)
				{
					throw new ArgumentException(string.Format(StringTable.GetString2(-231385734), c), StringTable.GetString2(-231385807));
				}
				this.attributes |= FileAttributes.NotContentIndexed;
				break;
			case 'L':
				if ((this.attributes & FileAttributes.ReparsePoint) != (FileAttributes)0)
				{
					throw new ArgumentException(string.Format(StringTable.GetString2(-231385734), c), StringTable.GetString2(-231385852));
				}
				this.attributes |= FileAttributes.ReparsePoint;
				break;
			default:
				throw new ArgumentException(attribs);
			}
		}
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.GetString2(-231385825));
		stringBuilder.Append(EnumFormatter.GetName(this.comparison)).Append(' ').Append(this.AttributesToString());
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A flag the filter does not require always passes, and a required one passes only if the file
	/// has it. For example, filter HR passes a file with Hidden|ReadOnly|Archive and fails one with
	/// Hidden alone.
	/// </summary>
	private bool MatchesAttribute(FileAttributes attribs, FileAttributes expected)
	{
		bool result = false;
		if ((this.attributes & expected) == expected)
		{
			result = ((attribs & expected) == expected);
		}
		else
		{
			result = true;
		}
		return result;
	}

	internal override bool IsSelected(string file)
	{
		// Directories skip the attribute test: they are selected only when the comparison is not
		// EqualTo.
		if (Directory.Exists(file))
		{
			return this.comparison != ComparisonOperator.EqualTo;
		}
		FileAttributes fileAttributes = global::System.IO.File.GetAttributes(file);
		return this.MatchesAttributes(fileAttributes);
	}

	private bool MatchesAttributes(FileAttributes attribs)
	{
		bool matches = this.MatchesAttribute(attribs, FileAttributes.Hidden);
		if (matches)
		{
			matches = this.MatchesAttribute(attribs, FileAttributes.System);
		}
		if (matches)
		{
			matches = this.MatchesAttribute(attribs, FileAttributes.ReadOnly);
		}
		if (matches)
		{
			matches = this.MatchesAttribute(attribs, FileAttributes.Archive);
		}
		if (matches)
		{
			matches = this.MatchesAttribute(attribs, FileAttributes.NotContentIndexed);
		}
		if (matches)
		{
			matches = this.MatchesAttribute(attribs, FileAttributes.ReparsePoint);
		}
		// The result is inverted after all six checks, so a non-EqualTo filter selects files
		// lacking at least one required flag.
		if (this.comparison != ComparisonOperator.EqualTo)
		{
			matches = !matches;
		}
		return matches;
	}

	internal override bool IsSelected(ContentSource detail)
	{
		FileAttributes fileAttributes = detail.GetAttributes();
		return this.MatchesAttributes(fileAttributes);
	}

	private FileAttributes attributes;

	internal ComparisonOperator comparison;
}
