/*
 * Holds an XML node category, three name parts, a flag and a cached full name. GetFullName builds
 * the full name from the first and second parts on first use and caches it. Changing those parts
 * later does not refresh the cached name until Reset or SetFullName is called. Reset clears
 * everything except the category.
 */
using System.Xml;

internal sealed class NamePair2
{
    private XmlNodeType category;

    private string first;

    private string second;

    private string third;

    private string fullName;

    private bool flagged;

    public void Reset()
    {
        first = null;
        second = null;
        third = null;
        fullName = null;
        flagged = false;
    }

    public string GetFullName()
    {
        // Uses whichever part is non-null, or joins both with "!", so first "Sheet1" and second
        // "A1" give "Sheet1!A1". When both parts are null the result is null and nothing is
        // cached, so the next call tries again.
        if (fullName == null)
        {
            if (GetFirst() == null)
            {
                fullName = GetSecond();
            }
            else if (GetSecond() == null)
            {
                fullName = GetFirst();
            }
            else
            {
                fullName = GetFirst() + "!" + GetSecond();
            }
        }

        return fullName;
    }

    public void SetFullName(string value)
    {
        fullName = value;
    }

    public XmlNodeType GetCategory()
    {
        return category;
    }

    public void SetCategory(XmlNodeType value)
    {
        category = value;
    }

    public string GetFirst()
    {
        return first;
    }

    public void SetFirst(string value)
    {
        first = value;
    }

    public string GetSecond()
    {
        return second;
    }

    public void SetSecond(string value)
    {
        second = value;
    }

    public string GetThird()
    {
        return third;
    }

    public void SetThird(string value)
    {
        third = value;
    }

    public bool IsFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool value)
    {
        flagged = value;
    }
}
