/*
 * Keeps an ordered list of CSS class names and writes it out as one space-separated string. Names
 * from the constructor's whitespace-split text, and names passed to AddClass, RemoveClass and
 * ContainsClass, lose surrounding whitespace and leading dots and are checked by
 * CssIdentifierValidator before they reach the list. Lookups run through FindIndex or RemoveAll
 * with predicates from the small nested helper classes, whose one field is set just before the
 * call. Equality compares counts and membership, not order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The CSS class list.
/// </summary>
internal sealed partial class CssClassList : IEnumerable<string>, IEquatable<CssClassList>, INamedValue, IStringSerializable, IEquatable<INamedValue>
{
    /// <summary>
    /// Names in insertion order, which FirstClass, LastClass and FirstClassNotIn rely on. The
    /// constructor and AddClass append a name only when the AddContext predicate finds no existing
    /// match.
    /// </summary>
    private readonly List<string> familyNames;

    internal CssClassList()
    {
        familyNames = new List<string>();
    }

    /// <summary>
    /// A blank argument throws ArgumentException. When skipReservedNames is set, names the
    /// validator flags are dropped without error; otherwise the first such name throws.
    /// </summary>
    internal CssClassList(string commaSeparatedList, bool skipReservedNames)
        : this()
    {
        if (StringHelpers.IsBlank(commaSeparatedList))
        {
            throw new ArgumentException(
                "Value cannot be null or empty.",
                nameof(commaSeparatedList));
        }

        // Splits on space, no-break space, line feed and form feed and drops empty pieces, so "
        // .a  b\n.c " yields ".a", "b" and ".c", which are stored as "a", "b" and "c". A tab is
        // not a separator here.
        var families = commaSeparatedList.Trim().Split(
            new[] { ' ', '\u00A0', '\n', '\u000C' },
            StringSplitOptions.RemoveEmptyEntries);

        for (int familyIndex = 0; familyIndex < families.Length; familyIndex++)
        {
            var familyName = families[familyIndex].TrimStart('.').Trim();

            var genericFamily = CssIdentifierValidator.ValidateIdentifier(familyName, false);
            // A non-null result from the validator means the name may not enter the list.
            if (genericFamily != null)
            {
                if (!skipReservedNames)
                {
                    throw new ArgumentException(
                        string.Format(
                            "Name \"{0}\" at index #{1} in list \"{2}\" cannot be generic family name.",
                            familyName,
                            familyIndex,
                            commaSeparatedList,
                            genericFamily.GetName()),
                        nameof(commaSeparatedList));
                }

                continue;
            }

            var context = new AddContext();
            context.normalizedName = familyName;
            if (familyNames.FindIndex(context.Matches) == -1)
            {
                familyNames.Add(familyName);
            }
        }
    }

    public string GetKey()
    {
        return KeyName;
    }

    /// <summary>
    /// An empty list gives an empty string, and a single name is returned as is. Otherwise the
    /// names are joined with single spaces in a pooled StringBuilder that Release turns into the
    /// result, so ["a", "b"] gives "a b".
    /// </summary>
    public string SerializeDefault()
    {
        if (familyNames.Count == 0)
        {
            return string.Empty;
        }

        if (familyNames.Count == 1)
        {
            return familyNames[0];
        }

        StringBuilder builder = StringBuilderPool.Acquire();
        builder.Append(familyNames[0]);
        for (int index = 1; index < familyNames.Count; index++)
        {
            builder.Append(' ');
            builder.Append(familyNames[index]);
        }

        return StringBuilderPool.Release(builder);
    }

    /// <summary>
    /// Returns true when the normalized name was appended and false when the predicate matched an
    /// existing entry. Invalid names throw from CheckFamilyName before any change is made.
    /// </summary>
    public bool AddClass(string className)
    {
        var context = new AddContext();
        context.normalizedName = CheckFamilyName(className);
        if (familyNames.FindIndex(context.Matches) == -1)
        {
            familyNames.Add(context.normalizedName);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes only the first entry the predicate matches and reports whether one was found.
    /// </summary>
    public bool RemoveClass(string className)
    {
        var context = new RemoveContext();
        context.normalizedName = CheckFamilyName(className);
        int index = familyNames.FindIndex(context.Matches);
        if (index == -1)
        {
            return false;
        }

        familyNames.RemoveAt(index);
        return true;
    }

    public bool ContainsClass(string className)
    {
        var filter = new NameContainsFilter();
        filter.targetName = CheckFamilyName(className);
        return familyNames.FindIndex(filter.Matches) > -1;
    }

    /// <summary>
    /// Normalization shared by AddClass, RemoveClass and ContainsClass. Blank input throws
    /// ArgumentException, and surrounding whitespace and leading dots are removed, so " ..x "
    /// becomes "x". A name the validator flags also throws ArgumentException.
    /// </summary>
    private static string CheckFamilyName(string familyName)
    {
        if (StringHelpers.IsBlank(familyName))
        {
            throw new ArgumentException(
                "Value cannot be null or empty.",
                nameof(familyName));
        }

        var trimmedFamilyNameValue = familyName.Trim().TrimStart('.').Trim();

        NamedOwner genericFamily = CssIdentifierValidator.ValidateIdentifier(trimmedFamilyNameValue, false);
        if (genericFamily != null)
        {
            throw new ArgumentException(
                string.Format(
                    "Name \"{0}\" cannot be generic family name.",
                    trimmedFamilyNameValue,
                    genericFamily.GetName()),
                nameof(familyName));
        }

        return trimmedFamilyNameValue;
    }

    public int GetClassCount()
    {
        return familyNames.Count;
    }

    /// <summary>
    /// Returns the number of names removed. An empty list returns 0 at once. When IsEmpty reports
    /// the argument empty, the whole list is cleared and its former count returned; otherwise
    /// RemoveAll applies the filter and returns its own count.
    /// </summary>
    internal int RemoveClasses(string[] classNames)
    {
        var filter = new ClassNamesFilter();
        filter.removedNames = classNames;
        int count = GetClassCount();
        if (count == 0)
        {
            return 0;
        }

        if (CollectionHelpers.IsEmpty(filter.removedNames))
        {
            familyNames.Clear();
            return count;
        }

        count = familyNames.RemoveAll(filter.Matches);
        return count;
    }

    public string FirstClass()
    {
        if (familyNames.Count == 0)
            return null;
        return familyNames[0];
    }

    public string LastClass()
    {
        if (familyNames.Count == 0)
        {
            return null;
        }

        return familyNames[familyNames.Count - 1];
    }

    /// <summary>
    /// Returns the first name, in list order, that is absent from familyNameTemplates by
    /// case-insensitive ordinal comparison; empty templates return the first name. When the list is
    /// empty, or every name appears in the templates, the method throws InvalidOperationException
    /// if throwGenericFontFamilyEx is set and returns null otherwise.
    /// </summary>
    public string FirstClassNotIn(bool throwGenericFontFamilyEx, string[] familyNameTemplates)
    {
        if (GetClassCount() == 0)
        {
            if (throwGenericFontFamilyEx)
                throw new InvalidOperationException();

            return null;
        }

        if (CollectionHelpers.IsEmpty(familyNameTemplates))
        {
            return FirstClass();
        }

        foreach (string familyName in familyNames)
        {
            if (!CollectionHelpers.ContainsString(familyNameTemplates, familyName, StringComparison.OrdinalIgnoreCase))
            {
                return familyName;
            }
        }

        if (throwGenericFontFamilyEx)
        {
            throw new InvalidOperationException(
                string.Format(
                    "Found {0} different font families, all specified: {1}.",
                    GetClassCount(),
                    SerializeDefault()));
        }

        return null;
    }

    public string Serialize(ISerializationOptions options)
    {
        return string.Format(
            FormatWithQuote,
            GetKey(),
            (char)options.WhitespaceCharacter,
            SerializeDefault());
    }

    /// <summary>
    /// Writes the key, DiscriminatorsSymbol, the whitespace character, the names and a trailing
    /// whitespace character straight to the writer.
    /// </summary>
    public void SerializeTo(ISerializationOptions whitespaceCharAndDiscriminator, TextWriter writer)
    {
        writer.Write(GetKey());
        writer.Write(DiscriminatorsSymbol);
        writer.Write((char)whitespaceCharAndDiscriminator.WhitespaceCharacter);
        writer.Write(SerializeDefault());
        writer.Write((char)whitespaceCharAndDiscriminator.WhitespaceCharacter);
    }

    public System.Collections.Generic.IEnumerator<string> GetEnumerator()
    {
        return familyNames.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Order-insensitive: the counts must be equal and every own name must pass
    /// other.ContainsClass, so ["a", "b"] equals ["b", "a"].
    /// </summary>
    public bool Equals(CssClassList other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other == null)
        {
            return false;
        }

        if (GetClassCount() != other.GetClassCount())
        {
            return false;
        }

        for (int familyNameIndex = 0; familyNameIndex < familyNames.Count; familyNameIndex++)
        {
            string familyName = familyNames[familyNameIndex];
            if (!other.ContainsClass(familyName))
            {
                return false;
            }
        }

        return true;
    }

    public bool Equals(INamedValue other)
    {
        return other is CssClassList && Equals((CssClassList)other);
    }

    private sealed partial class NameContainsFilter
    {
        /// <summary>
        /// Normalized name that ContainsClass hands to the FindIndex predicate.
        /// </summary>
        public string targetName;
    }

    private sealed partial class ClassNamesFilter
    {
        /// <summary>
        /// Names passed to RemoveClasses; the RemoveAll predicate reads them only when the array is
        /// not empty.
        /// </summary>
        public string[] removedNames;
    }

    private sealed partial class AddContext
    {
        public string normalizedName;
    }

    private sealed partial class RemoveContext
    {
        public string normalizedName;
    }
}
