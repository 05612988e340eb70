/*
 * Filters files, directories and archive entries by six attribute flags that a caller gives as
 * letters. ParseAttributes turns the letters into the expected flag set. MatchesName reads
 * attributes from disk and MatchesItem reads them from an archive entry header, and both lead into
 * MatchesAttributes, which requires every expected flag to be present and then inverts the outcome
 * for any operator other than EqualTo. The comparison field is set from outside and also feeds
 * ToString. Before ParseAttributes runs, the expected set is empty, so every file passes under
 * EqualTo.
 */
using System;
using System.IO;

/// <summary>
/// File attributes metadata.
/// </summary>
internal sealed class FileAttributeFilter : SelectorBase
{
    /// <summary>
    /// File attribute expected value.
    /// </summary>
    private FileAttributes attributes;

    /// <summary>
    /// Comparison operator.
    /// </summary>
	internal DescribedValue.ComparisonOperator comparison;

    /// <summary>
    /// Gets file attributes.
    /// </summary>
    internal string DescribeAttributes()
    {
        // Appends one fragment per set flag in a fixed order (hidden, system, read-only, archive,
        // reparse point, not-indexed), whatever order the letters were parsed in; the Normal bit
        // that ParseAttributes starts from has no fragment, so an empty expected set yields an
        // empty string.
        string result = string.Empty;
        if ((attributes & FileAttributes.Hidden) != 0)
        {
            result = result + StringTable.GetTagName(-510154484);
        }

        if ((attributes & FileAttributes.System) != 0)
        {
            result = result + StringTable.GetTagName(-510347545);
        }

        if ((attributes & FileAttributes.ReadOnly) != 0)
        {
            result = result + StringTable.GetTagName(-510359643);
        }

        if ((attributes & FileAttributes.Archive) != 0)
        {
            result = result + StringTable.GetTagName(-510347725);
        }

        if ((attributes & FileAttributes.ReparsePoint) != 0)
        {
            result = result + StringTable.GetTagName(-510147704);
        }

        if ((attributes & FileAttributes.NotContentIndexed) != 0)
        {
            result = result + StringTable.GetTagName(-510154476);
        }

        return result;
    }

    /// <summary>
    /// Sets file attributes.
    /// </summary>
    internal void ParseAttributes(string value)
    {
        // Each call starts again from Normal and ORs in one flag per letter, discarding the
        // previous set. An empty string leaves only Normal, which MatchesAttributes never tests,
        // so every file then matches under EqualTo; a null value throws NullReferenceException at
        // the upper-casing.
        attributes = FileAttributes.Normal;
        // Upper-casing makes the letters case-insensitive, so "hr" and "HR" give the same set.
        string valueStr = value.ToUpperInvariant();

        for (int i = 0; i < valueStr.Length; i++)
        {
            char chr = valueStr[i];

            switch (chr)
            {
                case 'H':
                    // A letter given twice, as in "HH", throws ArgumentException on its second
                    // occurrence; each letter passes its own parameter name.
                    if ((attributes & FileAttributes.Hidden) != 0)
                    {
                        throw new ArgumentException(string.Format(StringTable.GetTagName(-510154468), chr), StringTable.GetTagName(-510154503));
                    }

                    attributes = attributes | FileAttributes.Hidden;
                    break;
                case 'S':
                    if ((attributes & FileAttributes.System) != 0)
                    {
                        throw new ArgumentException(string.Format(StringTable.GetTagName(-510154468), chr), StringTable.GetTagName(-510154541));
                    }

                    attributes = attributes | FileAttributes.System;
                    break;
                case 'R':
                    if ((attributes & FileAttributes.ReadOnly) != 0)
                    {
                        throw new ArgumentException(string.Format(StringTable.GetTagName(-510154468), chr), StringTable.GetTagName(-510154554));
                    }

                    attributes = attributes | FileAttributes.ReadOnly;
                    break;
                case 'A':
                    if ((attributes & FileAttributes.Archive) != 0)
                    {
                        throw new ArgumentException(string.Format(StringTable.GetTagName(-510154468), chr), StringTable.GetTagName(-510154536));
                    }

                    attributes = attributes | FileAttributes.Archive;
                    break;
                case 'I':
                    if ((attributes & FileAttributes.NotContentIndexed) != 0)
                    {
                        throw new ArgumentException(string.Format(StringTable.GetTagName(-510154468), chr), StringTable.GetTagName(-510154587));
                    }

                    attributes = attributes | FileAttributes.NotContentIndexed;
                    break;
                case 'L':
                    if ((attributes & FileAttributes.ReparsePoint) != 0)
                    {
                        throw new ArgumentException(string.Format(StringTable.GetTagName(-510154468), chr), StringTable.GetTagName(-510154574));
                    }

                    attributes = attributes | FileAttributes.ReparsePoint;
                    break;

                // Any other character, including spaces or separators, rejects the whole input,
                // which becomes the exception message.
                default:
                    throw new ArgumentException(value);
            }
        }
    }

    public override string ToString()
    {
        // Yields the prefix, then the operator's description, a space and the DescribeAttributes
        // text.
        System.Text.StringBuilder str = new System.Text.StringBuilder(StringTable.GetTagName(-510154561))
			.Append(EnumFormatter.GetDescription(comparison)).Append(' ')
            .Append(DescribeAttributes());
        return str.ToString();
    }

    /// <summary>
    /// Determines whether specified file attributes equals to expected attributes value.
    /// </summary>
    /// <param name="fileAttributes">File attributes.</param>
    /// <param name="expectedAttributes">Expected file attributes.</param>
    private bool HasExpectedAttribute(FileAttributes fileAttributes, FileAttributes expectedAttributes)
    {
        bool result = false;

        // The test is against this filter's own expected set; a flag it did not ask for counts as
        // satisfied whatever the file has.
        if ((attributes & expectedAttributes) == expectedAttributes)
        {
            result = (fileAttributes & expectedAttributes) == expectedAttributes;
        }
        else
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Determines whether the specified file path is valid.
    /// </summary>
    /// <param name="path">The path to the file.</param>
    internal override bool MatchesName(string path)
    {
        // Directories are never tested against flags: they match exactly when the operator is not
        // EqualTo.
        if (Directory.Exists(path))
        {
            return comparison != DescribedValue.ComparisonOperator.EqualTo;
        }
        else
        {
            // File.GetAttributes throws FileNotFoundException when the path does not exist;
            // nothing here catches it.
            FileAttributes fileAttributes = File.GetAttributes(path);
            return MatchesAttributes(fileAttributes);
        }
    }

    /// <summary>
    /// Determines whether the specified file attributes is valid.
    /// </summary>
    /// <param name="fileAttributes">File attributes.</param>
    private bool MatchesAttributes(FileAttributes fileAttributes)
    {
        // Once one flag fails, the later checks are skipped. Example: with Hidden|ReadOnly
        // expected under EqualTo, a file with Hidden|ReadOnly|Archive matches because Archive is
        // not asked for, while a file with only Hidden fails at ReadOnly.
        bool result = HasExpectedAttribute(fileAttributes, FileAttributes.Hidden);

        if (result)
        {
            result = HasExpectedAttribute(fileAttributes, FileAttributes.System);
        }

        if (result)
        {
            result = HasExpectedAttribute(fileAttributes, FileAttributes.ReadOnly);
        }

        if (result)
        {
            result = HasExpectedAttribute(fileAttributes, FileAttributes.Archive);
        }

        if (result)
        {
            result = HasExpectedAttribute(fileAttributes, FileAttributes.NotContentIndexed);
        }

        if (result)
        {
            result = HasExpectedAttribute(fileAttributes, FileAttributes.ReparsePoint);
        }

        // Every operator other than EqualTo negates the combined result, so in the example above
        // the Hidden-only file would match and the other would not.
        if (this.comparison != DescribedValue.ComparisonOperator.EqualTo)
        {
            result = !result;
        }

        return result;
    }

    /// <summary>
    /// Determines whether the specified archive entry is valid.
    /// </summary>
    /// <param name="entry">The archive entry header.</param>
    internal override bool MatchesItem(ArchiveEntryHeader entry)
    {
        // Archive entries skip the directory rule in MatchesName and go straight to the flag test.
        FileAttributes fileAttributes = entry.GetAttributes();
        return MatchesAttributes(fileAttributes);
    }
}
