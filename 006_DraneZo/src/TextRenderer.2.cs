/*
 * A content node that turns its chain of child nodes into text. RenderText walks the chain from
 * gjye through gjyh and builds one string per segment, where a segment ends at an EndNode or at
 * the end of the chain. The leading TextRun nodes of a segment add text only when ajmh plus
 * markerOffset exceeds 4. From the first node that is not such a leading TextRun onward, every
 * node writes itself into the segment's StringWriter. Empty or fmux-matching segments are trimmed
 * from both ends, and the rest are joined with no separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.IO;

using Microsoft.Win32;

[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class TextRenderer : ContentNode
{
    private readonly int markerOffset;

    /// <summary>
    /// Instances come only from the Create methods, and Create(context) passes an offset of 0.
    /// </summary>
    private TextRenderer(HostContext context, int offset)
        : base(context)
    {
        this.markerOffset = offset;
    }

    internal override string ElementName()
    {
        return "internal final class com.dranezo.internal.e.com.dranezo.internal.imaging.system.io.azo extends com.dranezo.internal.e.com.dranezo.internal.imaging.system.io.com.dranezo.internal.e.bid.textextraction.ati";
    }

    internal static TextRenderer Create(HostContext context)
    {
        return TextRenderer.Create(context, 0);
    }

    internal static TextRenderer Create(HostContext context, int offset)
    {
        return new TextRenderer(context, offset);
    }

    public override void Accept(NodeVisitor3 visitor)
    {
        visitor.__n0139118f704b7fe65e9b7519(this);
    }

    public String RenderText()
    {
        List<String> tempLines = new List<String>();

        IWritable2 op = this.gjye();
        while (op != null)
        {
            StringWriter sw;
            using (sw = new StringWriter())
            {
                bool isLeftIndentDisregarded = true;
                // The loop advances with gjyh. A break at an EndNode leaves op on that node, and
                // the step after the using block then moves past it.
                for (; op != null; op = op.gjyh())
                {
                    TextRun textOp;
                    if (isLeftIndentDisregarded && (textOp = op as TextRun) != null)
                    {
                        int adjCharIndex = NodeMeasure.ajmh(textOp);
                        // For example, with markerOffset 0 a TextRun whose ajmh value is 4 adds
                        // nothing, while one whose value is 5 writes the ajmi text.
                        if (adjCharIndex + markerOffset > 4)
                        {
                            String ext = NodeMeasure.ajmi(textOp, markerOffset);
                            sw.Write(ext);
                        }
                    }
                    else
                    {
                        // Once cleared, the flag stays false for the rest of the segment, so later
                        // TextRun nodes also take this branch.
                        isLeftIndentDisregarded = false;
                        op.__n1caf11fc62a3b92e6fe65a7b(sw);
                        if (op is EndNode)
                        {
                            break;
                        }
                    }
                }

                tempLines.Add(sw.ToString());
            }

            // op is null here when the chain ended without an EndNode, and that ends the outer
            // loop. Otherwise this moves to the node after the EndNode, which starts the next
            // segment.
            if (op != null)
            {
                op = op.gjyh();
            }
        }

        // Removes segments from the front while the first one is empty or fmux accepts it; the
        // next line does the same from the back. Middle segments stay, so ["", "a", "", "b", ""]
        // becomes ["a", "", "b"] and then "ab".
        for (; tempLines.Count > 0 && (tempLines[0].Length == 0 || TextPredicates.fmux(tempLines[0])); tempLines.RemoveAt(0)) { }
        for (; tempLines.Count > 0 && (tempLines.Last().Length == 0 || TextPredicates.fmux(tempLines.Last())); tempLines.RemoveAt(tempLines.Count - 1)) { }

        return String.Join(String.Empty, tempLines.ToArray());
    }
}
