/*
 * Stores formatting settings for one field (a numeric precision, a pattern and a culture string)
 * on top of the base descriptor. None of them are applied here.
 */
using Galnoras.Assembly;

internal sealed class FieldOptions : FieldDescriptorBase
{
    private int precision;
    private string pattern;
    private string culture;

    public FieldOptions(FieldBase field)
        : base(field)
    {
    }

    public int Precision
    {
        get { return precision; }
        set { precision = value; }
    }

    public string Pattern
    {
        get { return pattern; }
        set { pattern = value; }
    }

    public string Culture
    {
        get { return culture; }
        set { culture = value; }
    }
}
