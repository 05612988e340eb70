/*
 * Small static checks for null references, equality across an array, the shape of an email address
 * or URL, and a message describing an invalid name.
 */
using System;
using System.Net.Mail;

internal static class ValueValidator2
{
    /// <summary>
    /// ReferenceEquals bypasses any overloaded == operator, so a boxed value type is never reported
    /// as null.
    /// </summary>
    internal static bool IsNull(object obj)
    {
        return ReferenceEquals(obj, null);
    }

    /// <summary>
    /// Needs at least two items and throws for fewer. Longer arrays compare only neighbors, so [a,
    /// a, b] fails at the second pair, and the result relies on Equals being transitive.
    /// </summary>
    internal static bool AllEqual<T>(T[] items) where T : IEquatable<T>
    {
        if (CollectionHelpers.IsEmpty(items))
        {
            throw new ArgumentException(StringResolver.bsm(-1069202336), StringResolver.bsm(-1069202415));
        }

        if (items.Length == 1)
        {
            throw new ArgumentException(StringResolver.bsm(-1069202386), StringResolver.bsm(-1069201449));
        }

        else if (items.Length == 2)
        {
            return items[0].Equals(items[1]);
        }

        for (int i = 0; i < items.Length - 1; i++)
        {
            T currentValue = items[i];
            T nextValue = items[i + 1];
            if (!currentValue.Equals(nextValue))
            {
                return false;
            }
        }
        return true;
    }

    internal static bool IsValidEmail(string emailString)
    {
        if (StringHelpers.IsBlank(emailString))
        {
            return false;
        }

        string trimmed = emailString.Trim();
        try
        {
            var actual = new MailAddress(trimmed);
            // MailAddress also accepts forms with a display name. The parsed Address must
            // therefore equal the whole trimmed input, ignoring case, for the string to count as a
            // bare address.
            return actual.Address.Equals(trimmed, StringComparison.OrdinalIgnoreCase);
        }
        catch (FormatException)
        {
            return false;
        }
    }

    internal static bool IsAbsoluteUrl(string url)
    {
        if (StringHelpers.IsBlank(url))
        {
            return false;
        }
        string address = url.Trim();
        // Text that contains neither fixed substring is rejected before parsing, so Uri.TryCreate
        // decides only among inputs that contain one of them.
        if (address.IndexOf(StringResolver.bsm(-1069201428), 0, StringComparison.OrdinalIgnoreCase) == -1
            && address.IndexOf(StringResolver.bsm(-1069201410), 0, StringComparison.OrdinalIgnoreCase) == -1)
        {
            return false;
        }
        return Uri.TryCreate(address, UriKind.Absolute, out Uri _);
    }

    /// <summary>
    /// Returns a different message for null, empty and other blank input, and null when the text
    /// has visible content. Null and empty are tested first, so each keeps its own message.
    /// </summary>
    internal static string DescribeInvalid(string nameOrId)
    {
        if (nameOrId == null)
        {
            return StringResolver.bsm(-1069201521);
        }
        else if (nameOrId == string.Empty)
        {
            return StringResolver.bsm(-1069061319);
        }
        else if (StringHelpers.IsBlank(nameOrId))
        {
            return StringResolver.bsm(-1069201532);
        }
        return null;
    }
}
