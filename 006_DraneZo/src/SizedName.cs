/*
 * Holds a name together with an integer size, built either from a single "name size" string or
 * from the two parts given separately.
 */
using System;

internal sealed class SizedName
{
    private string name;

    private int size;

    public SizedName(string value)
    {
        // The string must split into exactly two parts on single spaces, so two spaces in a row
        // give three parts and throw. A size that is not a number makes int.Parse throw
        // FormatException.
        string[] parts = value.Split(new char[] { ' ' });
        if (parts.Length != 2)
        {
            throw new ArgumentException(string.Format("Invalid name and size value: {0}", value));
        }
        SetName(parts[0]);
        SetSize(int.Parse(parts[1]));
    }

    public SizedName(string name, int size)
    {
        SetName(name);
        // Only this constructor rejects names for which CharUtil.GetFirstChar returns 0; the
        // string constructor does not check.
        if (GetLeadingChar() == 0)
        {
            throw new ArgumentException("The name has no leading character.");
        }
        SetSize(size);
    }

    public string GetName()
    {
        return this.name;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    public int GetSize()
    {
        return this.size;
    }

    private void SetSize(int value)
    {
        this.size = value;
    }

    public int GetLeadingChar()
    {
        return CharUtil.GetFirstChar(GetName());
    }
}
