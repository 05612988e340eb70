/*
 * Selects files by their attribute flags. ParseAttributes turns a string of letter codes into a
 * mask. The Matches overloads, for a path or for a FileEntry, require every flag in the mask to be
 * set on the file and ignore flags outside it. The result is negated when the comparison is
 * anything but EqualTo. FormatAttributes and ToString turn the mask back into text for display.
 */
using Aspose.Finance.Xbrl.Dom;

using Aspose.Finance.Xbrl;
internal sealed class FileAttributeFilter : SelectorBase
{
    /// <summary>
    /// Only six flags are ever tested, so the Normal bit that ParseAttributes starts from has no
    /// effect on matching.
    /// </summary>
    private System.IO.FileAttributes attributes;
    internal ComparisonOperator2 comparison;

    public FileAttributeFilter() : base()
    {

    }

    /// <summary>
    /// Codes are emitted in a fixed order, Hidden, System, ReadOnly, Archive, ReparsePoint,
    /// NotContentIndexed, whatever order they were parsed in; an empty mask gives an empty string.
    /// </summary>
    internal string FormatAttributes()
    {
        string result = string.Empty;
        if ((this.attributes & System.IO.FileAttributes.Hidden) != 0)
        {
            result = result + StringTable2.fmp(1901452446);
        }
        if ((this.attributes & System.IO.FileAttributes.System) != 0)
        {
            result = result + StringTable2.fmp(1901452422);
        }
        if ((this.attributes & System.IO.FileAttributes.ReadOnly) != 0)
        {
            result = result + StringTable2.fmp(1901452430);
        }
        if ((this.attributes & System.IO.FileAttributes.Archive) != 0)
        {
            result = result + StringTable2.fmp(1901520295);
        }
        if ((this.attributes & System.IO.FileAttributes.ReparsePoint) != 0)
        {
            result = result + StringTable2.fmp(1901452470);
        }
        if ((this.attributes & System.IO.FileAttributes.NotContentIndexed) != 0)
        {
            result = result + StringTable2.fmp(1901452478);
        }
        return result;
    }

    /// <summary>
    /// Input is upper-cased first, so "hr" and "HR" both give Hidden plus ReadOnly; an empty string
    /// leaves only Normal, which every file then matches.
    /// </summary>
    internal void ParseAttributes(string text)
    {
        this.attributes = System.IO.FileAttributes.Normal;
        char letter;
        string upper = text.ToUpper();
        for (int index = 0; index < upper.Length; index++)
        {
            letter = upper[index];
            char current = letter;
            switch (current)
            {
                case 'H':
                    // A repeated letter, as in "HAH", throws ArgumentException instead of being
                    // ignored.
                    if ((this.attributes & System.IO.FileAttributes.Hidden) != 0)
                    {
                        throw new System.ArgumentException(string.Format(StringTable2.fmp(1901452454), letter), StringTable2.fmp(1901452355));
                    }
                    this.attributes |= System.IO.FileAttributes.Hidden;
                    break;
                case 'R':
                    if ((this.attributes & System.IO.FileAttributes.ReadOnly) != 0)
                    {
                        throw new System.ArgumentException(string.Format(StringTable2.fmp(1901452454), letter), StringTable2.fmp(1901452364));
                    }
                    this.attributes |= System.IO.FileAttributes.ReadOnly;
                    break;
                case 'S':
                    if ((this.attributes & System.IO.FileAttributes.System) != 0)
                    {
                        throw new System.ArgumentException(string.Format(StringTable2.fmp(1901452454), letter), StringTable2.fmp(1901452409));
                    }
                    this.attributes |= System.IO.FileAttributes.System;
                    break;
                case 'A':
                    if ((this.attributes & System.IO.FileAttributes.Archive) != 0)
                    {
                        throw new System.ArgumentException(string.Format(StringTable2.fmp(1901452454), letter), StringTable2.fmp(1901452386));
                    }
                    this.attributes |= System.IO.FileAttributes.Archive;
                    break;
                case 'I':
                    if ((this.attributes & System.IO.FileAttributes.NotContentIndexed) != 0)
                    {
                        throw new System.ArgumentException(string.Format(StringTable2.fmp(1901452454), letter), StringTable2.fmp(1901452399));
                    }
                    this.attributes |= System.IO.FileAttributes.NotContentIndexed;
                    break;
                case 'L':
                    if ((this.attributes & System.IO.FileAttributes.ReparsePoint) != 0)
                    {
                        throw new System.ArgumentException(string.Format(StringTable2.fmp(1901452454), letter), StringTable2.fmp(1901452312));
                    }
                    this.attributes |= System.IO.FileAttributes.ReparsePoint;
                    break;
                default:
                    throw new System.ArgumentException(text);
            }
        }
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable2.fmp(1901452293));
        builder.Append(EnumDescriptions.GetDescription(this.comparison)).Append(' ').Append(this.FormatAttributes());
        return builder.ToString();
    }

    /// <summary>
    /// A flag absent from the filter always passes, and a flag present in it passes only when the
    /// file has it too.
    /// </summary>
    private bool MatchesFlag(System.IO.FileAttributes fileAttributes, System.IO.FileAttributes flag)
    {
        bool matches = false;
        if ((this.attributes & flag) == flag)
        {
            matches = ((fileAttributes & flag) == flag);
        }
        else
        {
            matches = true;
        }
        return matches;
    }

    internal override bool Matches(string path)
    {
        // A directory path is decided by the comparison alone: the result is true unless the
        // comparison is EqualTo, and its attributes are not read.
        if (System.IO.Directory.Exists(path))
        {
            return !(this.comparison == ComparisonOperator2.EqualTo);
        }
        System.IO.FileAttributes fileAttributes = System.IO.File.GetAttributes(path);
        return this.MatchesAttributes(fileAttributes);
    }

    private bool MatchesAttributes(System.IO.FileAttributes fileAttributes)
    {
        // Checks stop at the first failing flag, since each later test runs only while matches is
        // still true.
        bool matches = this.MatchesFlag(fileAttributes, System.IO.FileAttributes.Hidden);
        if (matches)
        {
            matches = this.MatchesFlag(fileAttributes, System.IO.FileAttributes.System);
        }
        if (matches)
        {
            matches = this.MatchesFlag(fileAttributes, System.IO.FileAttributes.ReadOnly);
        }
        if (matches)
        {
            matches = this.MatchesFlag(fileAttributes, System.IO.FileAttributes.Archive);
        }
        if (matches)
        {
            matches = this.MatchesFlag(fileAttributes, System.IO.FileAttributes.NotContentIndexed);
        }
        if (matches)
        {
            matches = this.MatchesFlag(fileAttributes, System.IO.FileAttributes.ReparsePoint);
        }
        // For a filter of H, a file with Hidden and Archive gives true with EqualTo and false with
        // any other comparison.
        if (this.comparison != ComparisonOperator2.EqualTo)
        {
            matches = !matches;
        }
        return matches;
    }

    internal override bool Matches(FileEntry entry)
    {
        // Entries supply their attributes through msv and then go through the same test as paths.
        System.IO.FileAttributes fileAttributes = entry.msv();
        return this.MatchesAttributes(fileAttributes);
    }
}
