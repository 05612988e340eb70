/*
 * A serializable nuc subclass whose DescribeKind returns a fixed StringTable2 string and whose
 * CanRender answers true for every context without reading it.
 */
using System;
using DraneZo;
using DraneZo.Text;
using System.Windows.Media;
using Color = System.Drawing.Color;

#pragma warning disable CS0612, CS0618

[System.SerializableAttribute()]
internal sealed class OpenTypeFontFormat : nuc
{
    public override string DescribeKind()
    {
        return StringTable2.ezih(936614829);
    }

    public override bool CanRender(RenderContext2 context)
    {
        return true;
    }
}

#pragma warning restore CS0612, CS0618
