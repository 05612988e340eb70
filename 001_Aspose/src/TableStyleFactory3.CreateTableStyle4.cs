/*
 * Builds one predefined table style and returns it as a TableStyleWrapper tied to the workbook's
 * table style collection. A single Style variable is rebuilt from scratch for each element. The
 * whole-table and header-row entries go through SetElementStyle. Eight item states (unselected,
 * selected and hovered, each with and without data) go through SetStyleFor, and each of them pairs
 * a text color, a two-stop gradient fill at angle 90 and four borders that share one border-style
 * string. Only local variables are used, and each call creates a new wrapper.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
    /// <summary>
    /// Takes the worksheet collection because it supplies the table style collection, the workbook
    /// and the owner of every Style built below; the returned wrapper ends up with ten element
    /// styles.
    /// </summary>
    internal static TableStyleWrapper CreateTableStyle4(WorksheetCollection worksheets)
    {
        Style val = null;
        // The style name comes from a StringTable lookup. The wrapper is created before any
        // element, so each element can be attached as soon as its Style is finished.
        TableStyleWrapper obj = new TableStyleWrapper(worksheets.TableStyles, StringTable.GetString(-300969050), worksheets.GetWorkbook());
        val = new Style(worksheets);
        // WholeTable gets theme color index 1 in slot 0 and a white background. The four SetBorder
        // calls differ only in their first argument and share one border-style string and one
        // color.
        val.SetColor(0, ColorType.Theme, 1, 0.0);
        val.BackgroundColor = System.Drawing.Color.White;
        // FromArgb(255, 79, 129, 189).ToArgb() packs the channels into 0xFF4F81BD, which is
        // -11566659 as a signed int; every border color in this method is passed in this packed
        // form with ColorType.RGB.
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
        obj.SetElementStyle(TableStyleElementType.WholeTable, 1, val);
        // HeaderRow starts from a new Style, so it does not take on the white background or the
        // other three borders set above. It adds bold text and only the index 0 border, in the
        // same blue.
        val = new Style(worksheets);
        val.Font.IsBold = true;
        val.SetColor(0, ColorType.Theme, 1, 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
        obj.SetElementStyle(TableStyleElementType.HeaderRow, 1, val);
        // These two hold the start and end stop colors and are reassigned for every gradient
        // below.
        CellColor2 val4 = null;
        CellColor2 val5 = null;
        val = new Style(worksheets);
        val.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        // The StopPositions and StopColors arrays are kept in step: index 0 pairs position 0.0
        // with the first color, and index 1 pairs 1.0 with the second. Both arrays are sized 2 to
        // match.
        GradientData val6 = new GradientData();
        val6.Angle = 90;
        val6.StopPositions = new double[2];
        val6.StopColors = new CellColor2[2];
        val6.StopPositions[0] = 0.0;
        bool flag = false;
        // This block builds its stop colors with the three-argument CellColor2 constructor. Later
        // blocks pass false to the one-argument constructor and then supply the same kind of
        // values through SetColor.
        val4 = new CellColor2(flag, ColorType.RGB, System.Drawing.Color.FromArgb(255, 232, 235, 238).ToArgb());
        val6.StopColors[0] = val4;
        val6.StopPositions[1] = 1.0;
        flag = false;
        val5 = new CellColor2(flag, ColorType.RGB, System.Drawing.Color.FromArgb(255, 248, 248, 250).ToArgb());
        val6.StopColors[1] = val5;
        // ApplyTo writes the gradient into the Style only after both stops are filled. The borders
        // are added afterwards.
        GradientData.ApplyTo(val6, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        // UnselectedItemWithData uses black text, a fill from (232,235,238) to (248,248,250) and
        // (204,204,204) borders.
        obj.SetStyleFor(TableStyleElement2.UnselectedItemWithData, val);
        val = new Style(worksheets);
        // The states without data use grey (130,130,130) in slot 0 instead of black.
        val.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
        val6 = new GradientData();
        val6.Angle = 90;
        val6.StopPositions = new double[2];
        val6.StopColors = new CellColor2[2];
        val6.StopPositions[0] = 0.0;
        val4 = new CellColor2(false);
        val4.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 242, 244, 246).ToArgb());
        val6.StopColors[0] = val4;
        val6.StopPositions[1] = 1.0;
        val5 = new CellColor2(false);
        val5.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 254, 254, 254).ToArgb());
        val6.StopColors[1] = val5;
        GradientData.ApplyTo(val6, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        // UnselectedItemWithNoData uses a near-white fill from (242,244,246) to (254,254,254) and
        // the lightest borders in this method, (224,224,224).
        obj.SetStyleFor(TableStyleElement2.UnselectedItemWithNoData, val);
        val = new Style(worksheets);
        val.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        val6 = new GradientData();
        val6.Angle = 90;
        val6.StopPositions = new double[2];
        val6.StopColors = new CellColor2[2];
        val6.StopPositions[0] = 0.0;
        val4 = new CellColor2(false);
        // The selected states use blue fills; this one runs from (163,187,223) to (202,222,246).
        val4.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 163, 187, 223).ToArgb());
        val6.StopColors[0] = val4;
        val6.StopPositions[1] = 1.0;
        val5 = new CellColor2(false);
        val5.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 202, 222, 246).ToArgb());
        val6.StopColors[1] = val5;
        GradientData.ApplyTo(val6, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        // SelectedItemWithData pairs black text with the darker (153,153,153) borders that the
        // hovered states also use.
        obj.SetStyleFor(TableStyleElement2.SelectedItemWithData, val);
        val = new Style(worksheets);
        val.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
        val6 = new GradientData();
        val6.Angle = 90;
        val6.StopPositions = new double[2];
        val6.StopColors = new CellColor2[2];
        val6.StopPositions[0] = 0.0;
        val4 = new CellColor2(false);
        val4.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 209, 224, 245).ToArgb());
        val6.StopColors[0] = val4;
        val6.StopPositions[1] = 1.0;
        val5 = new CellColor2(false);
        val5.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 233, 242, 251).ToArgb());
        val6.StopColors[1] = val5;
        GradientData.ApplyTo(val6, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        // SelectedItemWithNoData uses grey text, a paler blue fill from (209,224,245) to
        // (233,242,251) and the same (204,204,204) borders as UnselectedItemWithData.
        obj.SetStyleFor(TableStyleElement2.SelectedItemWithNoData, val);
        // One gradient object, from (248,225,98) to (252,247,244), is built here and passed to all
        // four hovered states. Editing these stops changes the fill of every hovered state at
        // once.
        GradientData val7 = new GradientData();
        val7.Angle = 90;
        val7.StopPositions = new double[2];
        val7.StopColors = new CellColor2[2];
        val7.StopPositions[0] = 0.0;
        val4 = new CellColor2(false);
        val4.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 248, 225, 98).ToArgb());
        val7.StopColors[0] = val4;
        val7.StopPositions[1] = 1.0;
        val5 = new CellColor2(false);
        val5.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 252, 247, 244).ToArgb());
        val7.StopColors[1] = val5;
        // Unlike the other item states, the hovered states put theme color index 1 in slot 0,
        // matching WholeTable, rather than an RGB color.
        val = new Style(worksheets);
        val.SetColor(0, ColorType.Theme, 1, 0.0);
        GradientData.ApplyTo(val7, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        obj.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithData, val);
        // HoveredSelectedItemWithData repeats the previous Style setting for setting; only the
        // element it is registered under differs.
        val = new Style(worksheets);
        val.SetColor(0, ColorType.Theme, 1, 0.0);
        GradientData.ApplyTo(val7, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        obj.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithData, val);
        // HoveredUnselectedItemWithNoData is again identical to the two hovered states above, so
        // hovering hides the difference between having data and not having data.
        val = new Style(worksheets);
        val.SetColor(0, ColorType.Theme, 1, 0.0);
        GradientData.ApplyTo(val7, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        obj.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithNoData, val);
        // The last hovered state repeats the same settings, so all four hovered states look the
        // same.
        val = new Style(worksheets);
        val.SetColor(0, ColorType.Theme, 1, 0.0);
        GradientData.ApplyTo(val7, val);
        val.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        val.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        obj.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithNoData, val);
        // At this point the wrapper holds every element set above: WholeTable and HeaderRow, plus
        // the eight item states.
        return obj;
    }
}
