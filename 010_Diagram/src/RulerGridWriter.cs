/*
 * Writes a RulerGrid's ten settings to an XmlStreamWriter, each under its own string-table element
 * name. Densities are written as formula elements that carry the setting's Ufe together with its
 * Value cast to int. Origins and spacings are written as double-value elements. WriteAll emits
 * them in a fixed order, and the individual methods can also be called on their own.
 */
using Aspose.Diagram;
internal sealed class RulerGridWriter {

    private Aspose.Diagram.RulerGrid rulerGrid;

    private XmlStreamWriter writer;

    internal RulerGridWriter(Aspose.Diagram.RulerGrid rulerGrid, XmlStreamWriter writer) {
        this.rulerGrid = rulerGrid;
        this.writer = writer;
    }

    /// <summary>
    /// The call order fixes the element order in the output: ruler densities, ruler origins, grid
    /// densities, grid spacings, grid origins. X always comes before Y, so reordering these calls
    /// changes the written document.
    /// </summary>
    internal void WriteAll() {
        WriteXRulerDensity();
        WriteYRulerDensity();
        WriteXRulerOrigin();
        WriteYRulerOrigin();
        WriteXGridDensity();
        WriteYGridDensity();
        WriteXGridSpacing();
        WriteYGridSpacing();
        WriteXGridOrigin();
        WriteYGridOrigin();
    }

    internal void WriteXRulerDensity() {
        // The formula text and the integer value are written together, so a density keeps both its
        // formula and its value.
        writer.WriteFormulaElement(StringTable.GetString2(-231440715), rulerGrid.XRulerDensity.Ufe, (int)rulerGrid.XRulerDensity.Value);
    }

    internal void WriteYRulerDensity() {
        writer.WriteFormulaElement(StringTable.GetString2(-231440767), rulerGrid.YRulerDensity.Ufe, (int)rulerGrid.YRulerDensity.Value);
    }

    internal void WriteXRulerOrigin() {
        // Origins and spacings pass the property itself to WriteDoubleValueElement rather than
        // splitting it into formula and value.
        writer.WriteDoubleValueElement(StringTable.GetString2(-231441043), rulerGrid.XRulerOrigin);
    }

    internal void WriteYRulerOrigin() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231441032), rulerGrid.YRulerOrigin);
    }

    internal void WriteXGridDensity() {
        writer.WriteFormulaElement(StringTable.GetString2(-231441077), rulerGrid.XGridDensity.Ufe, (int)rulerGrid.XGridDensity.Value);
    }

    internal void WriteYGridDensity() {
        writer.WriteFormulaElement(StringTable.GetString2(-231441066), rulerGrid.YGridDensity.Ufe, (int)rulerGrid.YGridDensity.Value);
    }

    internal void WriteXGridSpacing() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231441119), rulerGrid.XGridSpacing);
    }

    internal void WriteYGridSpacing() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231441140), rulerGrid.YGridSpacing);
    }

    internal void WriteXGridOrigin() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231441121), rulerGrid.XGridOrigin);
    }

    internal void WriteYGridOrigin() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231440919), rulerGrid.YGridOrigin);
    }
}
