/*
 * Holds several small, separate helpers. One evaluator turns a type code and a TextSection into a
 * number through FloatComparer.enog. One blender combines two ARGB colours channel by channel. One
 * reader fills three string fields from an XML node's attributes. One holder keeps a name, a
 * signature and a byte array. One float-array attribute value parses itself from a property
 * string, writes itself to an output buffer and prints itself as text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal sealed class DefaultEvaluator2 : InvokerBase
    {
        public static DefaultEvaluator2 Instance;

        public override double Evaluate(double val, object wheel, double MfOfM, object info)
        {
            // The type code comes from MfOfM, truncated toward zero (2.9 gives 2), only when info
            // is the Converter3.gmjv sentinel; any other info is mapped by Converter3.gmkf.
            int type = (info == Converter3.gmjv ? (int) MfOfM : Converter3.gmkf(info));
            TextSection sr = (wheel == Converter3.gmjv ? (TextSection)(object)val : (TextSection)wheel);
            double res = FloatComparer.enog(type, sr.anlj.bzez);

            return res;
        }
    }

internal sealed class AlphaBlender : CoordinateTransform
    {
        /// <summary>
        /// Both colours are premultiplied by their own alpha before mixing. Each channel then
        /// becomes min(c1·a2, c2·a1) + c1·(1−a2) + c2·(1−a1), and alpha becomes a1 + a2 − a1·a2, so
        /// a1 = a2 = 0.5 gives 0.75. The output channels are left premultiplied.
        /// </summary>
        public override void Transform(float fArgb1R, float fArgb1G, float fArgb1B, float fArgb1A, float fArgb2R, float fArgb2G, float fArgb2B, float fArgb2A,
            out float fArgbdR, out float fArgbdG, out float fArgbdB, out float fArgbdA)
        {
            Func<float, float, float> comp = delegate(float c1, float c2) { return Math.Min(c1 * fArgb2A, c2 * fArgb1A) + c1 * (1 - fArgb2A) + c2 * (1 - fArgb1A); };

            fArgbdR = comp(fArgb1R * fArgb1A, fArgb2R * fArgb2A);
            fArgbdG = comp(fArgb1G * fArgb1A, fArgb2G * fArgb2A);
            fArgbdB = comp(fArgb1B * fArgb1A, fArgb2B * fArgb2A);
            fArgbdA = fArgb1A + fArgb2A - ((fArgb1A) * fArgb2A);
        }
        /// <summary>
        /// Uses the same alpha rule as the float overload on three-component vectors; each
        /// premultiplied vector is scaled by the other colour's alpha before Operand2.bxqz combines
        /// the two.
        /// </summary>
        public override yhq Transform(yhq c1, yhq c2)
        {
            float a1 = c1.ggdw;
            float a2 = c2.ggdw;

            // Premultiply
            Operand2 c1P = new Operand2(c1.ggdt, c1.ggdu, c1.ggdv) * a1;
            Operand2 c2P = new Operand2(c2.ggdt, c2.ggdu, c2.ggdv) * a2;

            Operand2 colorVector = Operand2.bxqz(c1P * a2, c2P * a1) + (c1P * (1f - a2)) + (c2P * (1f - a1));
            return new yhq(colorVector, a1 + a2 - (a1*a2));
        }
    }

internal sealed class XmlAttributeReader
{
    private string key;
    private string label;
    private string tag;

    internal string GetKey()
    {
        return key;
    }
    internal void SetKey(string key)
    {
        this.key = key;
    }
    internal string GetLabel()
    {
        return label;
    }
    internal void SetLabel(string label)
    {
        this.label = label;
    }
    internal string GetTag()
    {
        return tag;
    }
    internal void SetTag(string tag)
    {
        this.tag = tag;
    }

    /// <summary>
    /// Attributes whose local name matches none of the three keys are ignored, and a field whose
    /// attribute is absent stays null.
    /// </summary>
    internal static XmlAttributeReader Parse(XmlNode node)
    {
        XmlAttributeReader result = new XmlAttributeReader();
        ReadAttributes(node, result);
        return result;
    }

    private static void ReadAttributes(XmlNode node, XmlAttributeReader result)
    {
        // Names compare case-insensitively, and if two attributes match the same key the later one
        // wins. node.Attributes is null for non-element nodes, so node must be an element.
        foreach (XmlAttribute attr in node.Attributes)
        {
            if (attr.LocalName.Equals(StringTable2.GetString2(2121489412), StringComparison.OrdinalIgnoreCase))
            {
                result.SetKey(attr.Value);
            }
            else if (attr.LocalName.Equals(StringTable2.GetString2(2121489521), StringComparison.OrdinalIgnoreCase))
            {
                result.SetLabel(attr.Value);
            }
            else if (attr.LocalName.Equals(StringTable2.GetString2(2121489534), StringComparison.OrdinalIgnoreCase))
            {
                result.SetTag(attr.Value);
            }
        }
    }
}

internal sealed class ProgramBundle
{
    private readonly string name;
    private readonly xvx signature;
    private readonly byte[] data;

    internal ProgramBundle(string name, xvx signature, byte[] data)
    {
        this.name = name;
        this.signature = signature;
        this.data = data;
    }

    internal string GetName()
    {
        return name;
    }
    internal xvx GetSignature()
    {
        return signature;
    }
    /// <summary>
    /// Returns the stored array itself, so a caller's changes are seen by every later caller.
    /// </summary>
    internal byte[] GetBytes()
    {
        return data;
    }
}

internal sealed class FloatArrayValue2 : AttributeBase
{
    private float[] values;

    [SpecialName]
    public override string GetTypeName() => StringTable2.GetString2(2121773374);

    public float[] GetValues()
    {
        return values;
    }
    public void SetValues(float[] value)
    {
        values = value;
    }

    public override int __nc8c13654abbd54905304b386(string property)
    {
        // A string of two characters or fewer leaves values untouched and the method still returns
        // 0. A longer one drops its first two characters, and each remaining token is parsed as a
        // float using AttributeBase.ajaj.
        if (property.Length > 2)
        {
            StringTokenizer st = new StringTokenizer(property.Substring(2), StringTable2.GetString2(2121777037));
            this.values = new float[st.edag()];

            int j = 0;
            while (st.edae())
            {
                values[j++] = float.Parse(st.edaf(), AttributeBase.ajaj);
            }
        }
        return 0;
    }

    public override void WriteTo(IOutputBuffer sc)
    {
        // The header flag is set even when values is null; the array itself is written only when
        // present.
        sc.GetHeader().__n1353f75a4f7e7fdb5258db11(true);

        if (this.values != null)
        {
            sc.GetHeader().__nc15f7ac2face15a30a1088d3(this.values);
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(StringTable2.GetString2(2121773374));
        foreach (float o in GetValues() ?? new float[0])
        {
            float f = (float)o;
            sb.Append(__n35d4dbb6768efd63bde1c18a( f, null));
            sb.Append(',');
        }
        // A comma follows every value, so the last comma is removed before ';' closes the text.
        // Two values give the prefix, first, comma, second, ';'; a null array prints as the prefix
        // and ';'.
        if (sb[sb.Length - 1] == ',')
            sb.Remove(sb.Length - 1, 1);
        sb.Append(';');
        return sb.ToString();
    }
}
