/*
 * An inherited font-family property whose initial value is a list of five entries and which has no
 * registry. ComputeValue joins each run of kind-35 identifiers with single spaces into one entry
 * and makes each kind-36 token an entry of its own. A kind-0 token separates entries. It returns
 * when the tokens run out after an entry, and it throws on a trailing separator or any unexpected
 * kind.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class TextListReader : CssValueReader
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580726268);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FontFamily;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(true, new CssValue3[5]
        {
            ColorParser.FromString(StringDecoder2.GetString(1580727311)), ColorParser.FromIdentifier(StringDecoder2.GetString(1580462580)), ColorParser.FromString(StringDecoder2.GetString(1580719029)), ColorParser.FromString(StringDecoder2.GetString(1580665056)), ColorParser.FromString(StringDecoder2.GetString(1580379404))
        });
    }

    public override Registry2<CssValue3> GetRegistry()
    {
        return null;
    }

    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        List<CssValue3> c = new List<CssValue3>();
        do
        {
            short d = a.GetInt16();
            if (d == 35)
            {
                StringBuilder e = new StringBuilder();
                // Tokens 35 "Times", 35 "New", 35 "Roman", 0, 36 "serif" give two entries: "Times
                // New Roman" from this loop, then "serif" from the kind-36 branch.
                while (true)
                {
                    if (e.Length != 0)
                    {
                        e.Append(' ');
                    }

                    e.Append(a.GetLabel());
                    a = a.Floor();
                    if (a == null)
                    {
                        break;
                    }

                    if (a.GetInt16() != 0)
                    {
                        if (35 == a.GetInt16())
                        {
                            continue;
                        }

                        throw CreateShort(a.GetInt16());
                    }

                    break;
                }

                c.Add(ColorParser.FromIdentifier(e.ToString()));
            }
            else if (d == 36)
            {
                c.Add(ColorParser.FromString(a.GetLabel()));
                a = a.Floor();
                if (a != null && a.GetInt16() != 0)
                {
                    throw CreateShort(a.GetInt16());
                }
            }
            else
            {
                throw CreateShort(a.GetInt16());
            }

            if (a == null)
            {
                return new CssValueList(true, c);
            }

            // Steps past the kind-0 separator. If nothing follows it, the loop ends and the
            // trailing separator is rejected below.
            a = a.Floor();
        } while (a != null);

        throw CreateShort(0);
    }
}
