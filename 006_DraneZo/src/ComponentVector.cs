/*
 * Holds an attribute's raw text and up to eight numeric components parsed from it. When the node
 * is loaded, CheckElementName reads the text from the XML node and then ParseComponents fills the
 * components. ParseComponents splits the text on whitespace and turns each integer token into a
 * value in thousandths.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal sealed partial class ComponentVector : DocumentNode
{
    /// <summary>
    /// Raw attribute text. SetText never stores null, but the constructor stores whatever it is
    /// given.
    /// </summary>
    private string text;

    /// <summary>
    /// Components are filled in text order by ParseComponents, so component1 holds the first token.
    /// </summary>
    private double component1;
    private double component2;
    private double component3;
    private double component4;
    private double component5;
    private double component6;
    private double component7;
    private double component8;

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentVector"/> class.
    /// </summary>
    /// <param name="owner">The attribute's owner.</param>
    /// <param name="value">The attribute's value.</param>
    public ComponentVector(ConfigNode2 owner, string value)
    {
        SetOwner(owner);
        text = value;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        // A null value is ignored, and the previous text stays.
        if (value == null) return;
        text = value;
    }

    public double GetComponent1()
    {
        return component1;
    }

    public void SetComponent1(double value)
    {
        component1 = value;
    }

    public double GetComponent2()
    {
        return component2;
    }

    public void SetComponent2(double value)
    {
        component2 = value;
    }

    public double GetComponent3()
    {
        return component3;
    }

    public void SetComponent3(double value)
    {
        component3 = value;
    }

    public double GetComponent4()
    {
        return component4;
    }

    public void SetComponent4(double value)
    {
        component4 = value;
    }

    public double GetComponent5()
    {
        return component5;
    }

    public void SetComponent5(double value)
    {
        component5 = value;
    }

    public double GetComponent6()
    {
        return component6;
    }

    public void SetComponent6(double value)
    {
        component6 = value;
    }

    public double GetComponent7()
    {
        return component7;
    }

    public void SetComponent7(double value)
    {
        component7 = value;
    }

    public double GetComponent8()
    {
        return component8;
    }

    public void SetComponent8(double value)
    {
        component8 = value;
    }

    /// <summary>
    /// Creates a copy of the object.
    /// </summary>
    /// <returns>Returns copy of the object.</returns>
    public override object Unwrap()
    {
        var copy = (ComponentVector)base.Unwrap();
        copy.SetText(GetText());
        return copy;
    }

    internal override void CheckElementName(LoadContext context, XmlNode node)
    {
        base.CheckElementName(context, node);
        // The text must be stored before parsing, because ParseComponents reads it back through
        // GetText.
        SetText(context.ReadText(node));

        ParseComponents();
    }

    internal override DocumentNode CloneNode()
    {
        return new ComponentVector();
    }

    internal override string GetName()
    {
        return StringTable5.Lookup(-844424177);
    }

    public string GetSourceText()
    {
        return text;
    }

    /// <summary>
    /// Returns false when the text is null, even if value is also null. Otherwise it uses ordinal
    /// String.Equals.
    /// </summary>
    public bool TextEquals(string value)
    {
        if (text == null) return false;
        return text.Equals(value);
    }

    private void ParseComponents()
    {
        // Null or empty text leaves the current component values unchanged.
        if (string.IsNullOrEmpty(GetText()))
        {
            return;
        }

        // There are exactly eight slots, and tokens after the eighth are dropped.
        var parsedDoubles = new double[8];
        int valueCount = 0;
        StringBuilder stringBuilder = new StringBuilder();

        for (int i = 0; i < GetText().Length; i++)
        {
            // Runs of whitespace leave the builder empty, so no empty token is parsed.
            if (char.IsWhiteSpace(GetText()[i]))
            {
                if (stringBuilder.Length > 0 && valueCount < parsedDoubles.Length)
                    parsedDoubles[valueCount++] = int.Parse(stringBuilder.ToString()) / 1000d;
                stringBuilder = new StringBuilder();

                continue;
            }

            stringBuilder.Append(GetText()[i]);
        }

        // Handles the last token when the text does not end in whitespace.
        if (stringBuilder.Length > 0 && valueCount < parsedDoubles.Length)
            parsedDoubles[valueCount] = int.Parse(stringBuilder.ToString()) / 1000d;

        // All eight components are written, so slots with no token are reset to 0 even if they
        // held earlier values.
        SetComponent1(parsedDoubles[0]);
        SetComponent2(parsedDoubles[1]);
        SetComponent3(parsedDoubles[2]);
        SetComponent4(parsedDoubles[3]);
        SetComponent5(parsedDoubles[4]);
        SetComponent6(parsedDoubles[5]);
        SetComponent7(parsedDoubles[6]);
        SetComponent8(parsedDoubles[7]);
    }
}
