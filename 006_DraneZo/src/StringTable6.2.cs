/*
 * Holds short operator names, most of them PDF content-stream operators, as public static strings
 * that the static constructor assigns once. Callers read the entries by field, so the field an
 * operator sits in matters, not only its text.
 */
using System;

internal sealed class StringTable6 : MemberAccessor
{
    /// <summary>
    /// The fields are public and not readonly, so any code can reassign an entry after the static
    /// constructor has run.
    /// </summary>
    public static String Text01;

    public static String Text02;

    public static String Text03;

    public static String Text04;

    public static String Text05;

    public static String Text06;

    public static String Text07;

    public static String Text08;

    public static String Text09;

    public static String Text10;

    public static String Text11;

    public static String Text12;

    public static String Text13;

    public static String Text14;

    public static String Text15;

    public static String Text16;

    public static String Text17;

    public static String Text18;

    public static String Text19;

    public static String Text20;

    public static String Text21;

    public static String Text22;

    public static String Text23;

    public static String Text24;

    public static String Text25;

    public static String Text26;

    public static String Text27;

    public static String Text28;

    public static String Text29;

    public static String Text30;

    public static String Text31;

    public static String Text32;

    public static String Text33;

    public static String Text34;

    public static String Text35;

    public static String Text36;

    public static String Text37;

    public static String Text38;

    public static String Text39;

    public static String Text40;

    public static String Text41;

    public static String Text42;

    public static String Text43;

    static StringTable6()
    {
        // Case tells operators apart here, so pairs such as b and B, g and G, k and K, or rg and
        // RG must not be normalized or merged.
        Text01 = "BDC";
        Text02 = "BI";
        Text03 = "BMC";
        Text04 = "BT";
        Text05 = "ET";
        Text06 = "MP";
        Text07 = "TJ";
        // BDC is assigned a second time here, and ET again at Text16, so two fields can hold the
        // same operator.
        Text08 = "BDC";
        Text09 = "b*";
        Text10 = "b";
        Text11 = "B";
        Text12 = "B*";
        Text13 = "BX";
        Text14 = "c";
        Text15 = "EI";
        Text16 = "ET";
        Text17 = "EX";
        Text18 = "F";
        Text19 = "f*";
        Text20 = "G";
        Text21 = "g";
        Text22 = "h";
        Text23 = "i";
        Text24 = "J";
        Text25 = "j";
        Text26 = "K";
        Text27 = "k";
        Text28 = "l";
        Text29 = "m";
        Text30 = "n";
        Text31 = "q";
        Text32 = "RWH";
        Text33 = "s";
        Text34 = "Q";
        Text35 = "re";
        Text36 = "RG";
        Text37 = "rg";
        Text38 = "CS";
        Text39 = "cs";
        Text40 = "ri";
        Text41 = "S";
        Text42 = "SC";
        Text43 = "sc";
    }

    public StringTable6()
    {
        // Initialize has an empty body, so creating an instance leaves the table unchanged.
        Initialize(this);
    }

    protected static void Initialize(StringTable6 table)
    {
    }
}
