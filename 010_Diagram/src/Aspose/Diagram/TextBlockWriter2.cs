/*
 * Writes a text block as one XML element that holds a single TextBkgndTrans cell, after the base
 * writer's own output.
 */
using Aspose.Diagram;

namespace Aspose.Diagram {
internal sealed class TextBlockWriter2 : BlockWriter {
    TextBlock textBlock;

    public TextBlockWriter2(Aspose.Diagram.TextBlock textBlock, DisposableBase2 owner) : base(textBlock, owner) {
        this.textBlock = textBlock;
    }

    /// <summary>
    /// Suppressed settings skip everything, including base.Write. WriteStart and WriteEnd must stay
    /// paired around the cell.
    /// </summary>
    public override void Write() {
        if (this.GetSettings().IsSuppressed()) {
            return;
        }
        base.Write();
        this.GetXmlWriter().WriteStart(this.GetSettings().GetTagName(), WriteMode.Normal);
        this.AppendText(StringTable.GetString2(-231456497));
        this.GetXmlWriter().WriteEnd();
    }

    public void AppendText(string name) {
        this.WriteCell(name, this.textBlock.TextBkgndTrans, WriteMode.Normal);
    }
}
}
