/*
 * A validated font name paired with an optional integer, where int.MinValue marks the number as
 * unset. Both constructors and the name setter run the same IsValid check and throw
 * ArgumentException when it fails. GetNumber throws while the number is unset, and SetNumber
 * refuses int.MinValue, so once set the number cannot be cleared. ToString and Equals both treat
 * the name and the number as one value.
 */
using System;

internal sealed class Identifier3 : IEquatable<Identifier3>
{
    private string name;
    private int number;

    public Identifier3(string fontName)
    {
        if (!IsValid(fontName))
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069106614), fontName), StringResolver.bsm(-1069106588));
        }
        this.name = fontName;
        // The one-argument form starts unset, so ToString returns the bare name.
        this.number = int.MinValue;
    }

    public Identifier3(string fontName, int fontSize)
    {
        if (fontName is null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069106575));
        }
        if (!IsValid(fontName))
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069106614), fontName), StringResolver.bsm(-1069106674));
        }
        this.name = fontName;
        this.number = fontSize;
    }

    public string Name()
    {
        return this.name;
    }

    public void Name(string value)
    {
        if (!IsValid(value))
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069106614), value), StringResolver.bsm(-1069106661));
        }
        this.name = value;
    }

    public bool IsUnset()
    {
        return this.number == int.MinValue;
    }

    public int GetNumber()
    {
        if (this.IsUnset())
        {
            throw new InvalidOperationException(StringResolver.bsm(-1069106672));
        }
        return this.number;
    }

    public void SetNumber(int value)
    {
        if (value == Int32.MinValue)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069105789));
        }
        this.number = value;
    }

    public override string ToString()
    {
        if (this.IsUnset())
        {
            return this.name;
        }
        // With a number set, the name and the number are joined by a separator from the resolver.
        return this.name + StringResolver.bsm(-1069069169) + this.number.ToString();
    }

    public bool Equals(Identifier3 other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // Names compare ordinally, so letter case matters, and two unset instances with the same
        // name are equal.
        return this.name.Equals(other.name, StringComparison.Ordinal) &&
                this.number == other.number;
    }

    private static bool IsValid(string fontName)
    {
        if (StringHelpers.IsBlank(fontName))
        {
            return false;
        }
        // Four names are refused regardless of case. These are the same four resolver keys that
        // MaxHeight.SerializeValue returns for kinds 0, 2, 3 and 4.
        if (fontName.Equals(StringResolver.bsm(-1069031508), StringComparison.OrdinalIgnoreCase) ||
            fontName.Equals(StringResolver.bsm(-1069031580), StringComparison.OrdinalIgnoreCase) ||
            fontName.Equals(StringResolver.bsm(-1069031620), StringComparison.OrdinalIgnoreCase) ||
            fontName.Equals(StringResolver.bsm(-1069024623), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        if (fontName.IndexOf('\'') >= 0 || fontName.IndexOf('\"') >= 0)
        {
            return false;
        }
        // A single character is accepted only if it is a letter.
        if (fontName.Length == 1 && !char.IsLetter(fontName[0]))
        {
            return false;
        }
		for (int i = 0; i < fontName.Length; ++i)
        {
            char c = fontName[i];
            // Checks at index 1 only: a digit there fails, as does a second hyphen after a leading
            // one. So this loop refuses "a1" and "--x" but lets "1a" and "-x" through. Whitespace
            // anywhere fails.
            if (i == 1 && char.IsDigit(c))
            {
                return false;
            }
            // Only when both the first and second characters are hyphens.
            if (i == 1 && c == '-' && fontName[0] == '-')
            {
                return false;
            }
            if (char.IsWhiteSpace(c))
            {
                return false;
            }
        }
        return true;
    }
}
