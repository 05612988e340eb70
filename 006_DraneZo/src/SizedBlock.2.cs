/*
 * Draws and lays out a block whose size comes from the Width and Height entries of dkxe(). Drawing
 * moves the context to that size, passing the whole entry set as well when a TopMargin entry
 * exists. It then walks adjacent BlockLink children when the settings allow, draws all children in
 * order and ends with one Stroke. Layout is passed through to the children unchanged.
 */
using System;
using System.Drawing;

internal sealed class SizedBlock : LayoutNode
{
    /// <summary>
    /// Width and Height must both be present, or an ArgumentException naming this block is thrown
    /// before anything is drawn.
    /// </summary>
    internal override void WriteTo(IGraphicsContext context)
    {
        if (!dkxe().btfl(SizeKey.Width) || !dkxe().btfl(SizeKey.Height))
            throw new ArgumentException(StringTable.gqox(-1695800104) + this.ToString());
        if (dkxe().btfl(SizeKey.TopMargin))
        {
            context.MoveTo((float)dkxe()[SizeKey.Width], (float)dkxe()[SizeKey.Height], dkxe());
        }
        else
        {
            context.MoveTo((float)dkxe()[SizeKey.Width], (float)dkxe()[SizeKey.Height]);
        }

        this.FixContinuousText();
        foreach (LayoutNode e in this)
            e.WriteTo(context);
        context.Stroke();
    }

    /// <summary>
    /// context and state are passed by ref, so a change made by one child is seen by the next.
    /// </summary>
    internal override void ApplyLayout(ref RenderContext context, ref RenderState state)
    {
        foreach (LayoutNode e in this)
            e.ApplyLayout(ref context, ref state);
    }

    internal SizeF GetSize()
    {
        if (dkxe().btfl(SizeKey.Width) && dkxe().btfl(SizeKey.Height))
            return new SizeF(
                    (float)dkxe()[SizeKey.Width],
                    (float)dkxe()[SizeKey.Height]);

        throw new ArgumentException(StringTable.gqox(-1695800287));
    }

    /// <summary>
    /// Runs only when efnx() is at its default and efna() is Enabled. previousText tracks the last
    /// BlockLink, and a non-BlockLink element resets it to null. When bwna returns true,
    /// previousText is kept, so for links A, B and C with A.bwna(B) true, C is then tested against
    /// A.
    /// </summary>
    private void FixContinuousText()
    {
        RuntimeSettings settings = RuntimeHost.fmmg().fmmc();

        if (settings.efnx() != default || settings.efna() != ModeFlag.Enabled) return;
        BlockLink previousText = null;
        foreach (object element in this)
        {
            var text = element as BlockLink;
            if (text == null || previousText == null)
            {
                previousText = text;
            }
            else if (!previousText.bwna(text))
            {
                previousText = text;
            }
        }
    }
}
