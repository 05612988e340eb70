/*
 * A sealed serializable uit subclass whose only override, DescribeKind, returns a fixed
 * StringTable2 string; everything else comes from uit.
 */
using System;
using DraneZo;
using DraneZo.Text;
using System.Windows.Media;
using Color = System.Drawing.Color;

#pragma warning disable CS0612, CS0618

[System.SerializableAttribute()]
internal sealed class TrueTypeFontFormat : uit
{
    /// <summary>
    /// Describes the kind.
    /// </summary>
    
    public override string DescribeKind()
    {
        return StringTable2.ezih(936617457);
    }

    
}

#pragma warning restore CS0612, CS0618
