/*
 * Stores an integer code, 133 by default, and a maximum width, 1000 by default. SetCode(string)
 * maps seven recognised names to codes, and GetName reads the code as a PropertyId and maps it
 * back to one of seven names.
 */
using System;

internal sealed class PrintSettings : CounterNode
{
    private int code = 133;
    private int maxWidth = 1000;

    public PrintSettings()
    {
    }

    /// <summary>
    /// Any integer is accepted here, so a value outside GetName's seven cases makes a later GetName
    /// call throw.
    /// </summary>
    public void SetCode(int value)
    {
        code = value;
    }

    public void SetCode(string value)
    {
        // The name is lowercased with the current culture before the comparisons, and a null value
        // throws here. A name that matches none of the seven leaves the code unchanged.
        string name = value.ToLower();
        if (name == StringDecoder2.GetString(1580722214))
        {
            SetCode(36);
            return;
        }
        if (name == StringDecoder2.GetString(1580722229))
        {
            SetCode(31);
            return;
        }
        if (name == StringDecoder2.GetString(1580722376))
        {
            SetCode(133);
            return;
        }
        if (name == StringDecoder2.GetString(1580722396))
        {
            SetCode(37);
            return;
        }
        if (name == StringDecoder2.GetString(1580722387))
        {
            SetCode(55);
            return;
        }
        if (name == StringDecoder2.GetString(1580722313))
        {
            SetCode(119);
            return;
        }
        if (name == StringDecoder2.GetString(1580699529))
        {
            SetCode(95);
        }
    }

    public void SetMaxWidth(int value)
    {
        maxWidth = value;
    }

    public int GetCode()
    {
        return code;
    }

    public string GetName()
    {
        switch ((PropertyId)GetCode())
        {
            case PropertyId.FO_INLINE_CONTAINER:
                return StringDecoder2.GetString(1580722214);
            case PropertyId.FO_INDEX_PAGE_CITATION_RANGE_SEPARATOR:
                return StringDecoder2.GetString(1580722229);
            case PropertyId.FO_INSTREAM_FOREIGN_OBJECT:
                return StringDecoder2.GetString(1580722396);
            case PropertyId.PR_KEEP_WITH_PREVIOUS:
                return StringDecoder2.GetString(1580722376);
            case PropertyId.FO_PAGE_SEQUENCE_WRAPPER:
                return StringDecoder2.GetString(1580722387);
            case PropertyId.PR_HYPHENATION_LADDER_COUNT:
                return StringDecoder2.GetString(1580722313);
            case PropertyId.PR_FLOAT:
                return StringDecoder2.GetString(1580699529);
            default:
                // A code outside the seven cases throws InvalidOperationException, with the code
                // appended to the message.
                throw new InvalidOperationException(StringDecoder2.GetString(1579570553) + GetCode().ToString());
        }
    }

    public int GetMaxWidth()
    {
        return maxWidth;
    }
}
