/*
 * Builds one table style for a worksheet collection and returns it. A TableStyleWrapper is created
 * first, and ten element styles are then attached to it in turn: two through SetElementStyle with
 * TableStyleElementType values and eight through SetStyleFor with TableStyleElement2 values. Each
 * element gets its own newly built Style, set up with chyq calls and fill settings. The last four
 * elements share one two-stop gradient.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using System.Drawing;

internal sealed partial class TableStyleFactory3
{
    #region Internal Methods
    /// <summary>
    /// wsc is used three ways: its TableStyles and cjfx() result go to the wrapper, and it is
    /// passed to every Style constructor. A null wsc therefore fails at the first member access.
    /// </summary>
    internal static TableStyleWrapper BuildDefaultTableStyle(Aspose.Cells.WorksheetCollection wsc)
    {
        var table_style = new TableStyleWrapper(wsc.TableStyles, StringTable.xjd(-300969466), wsc.cjfx());
        Aspose.Cells.Style st = null;
        // Each element below starts from its own new Style, so nothing set for one element carries
        // into the next through st.
        st = new Aspose.Cells.Style(wsc);
        
        // Entire Table
        st.chyq(0, ColorType.Theme, 1, 0);
        // Only the whole-table style sets BackgroundColor directly; the stripe and column styles
        // below set Pattern to Solid and pass colours through chyq instead.
        st.BackgroundColor = System.Drawing.Color.White;
        // The same four calls, for indices 3, 4, 5 and 0 with the same StringTable.xjd key, appear
        // in almost every element below; only the colour arguments change between elements.
        st.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0);
        // This index-0 call takes the overload with the string argument, so it is a distinct call
        // from the four-argument chyq(0, ...) at the start, not a repeat of it.
        st.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0);
        // WholeTable and HeaderRow go through SetElementStyle with a second argument of 1; the
        // other elements use SetStyleFor, which takes no such argument.
        table_style.SetElementStyle(TableStyleElementType.WholeTable, 1, st);
        
        // Header Row
        st = new Aspose.Cells.Style(wsc);
        // The header style sets bold and makes only the two index-0 calls, leaving the other
        // indices at the new Style's values.
        st.Font.IsBold = true;
        st.chyq(0, ColorType.Theme, 1, 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0);
        table_style.SetElementStyle(TableStyleElementType.HeaderRow, 1, st);

        st = new Aspose.Cells.Style(wsc);
        // RGB colours are passed as packed ARGB integers: FromArgb(255, 0, 0, 0).ToArgb() is
        // 0xFF000000, which is -16777216 as an int, and opaque white gives -1.
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        // Pattern is set to Solid between the index-0 call and the index-1 and index-2 calls, in
        // the same place in all four stripe and column styles.
        st.Pattern = Aspose.Cells.BackgroundType.Solid;
        st.chyq(1, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
        st.chyq(2, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
        // Opaque grey 204,204,204 packs to 0xFFCCCCCC, or -3355444 as an int; the second stripe
        // uses 224,224,224 in the same four calls.
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.FirstStripe, st);

        st = new Aspose.Cells.Style(wsc);
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
        st.Pattern = Aspose.Cells.BackgroundType.Solid;
        st.chyq(1, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
        st.chyq(2, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.SecondStripe, st);

        st = new Aspose.Cells.Style(wsc);
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        st.Pattern = Aspose.Cells.BackgroundType.Solid;
        // The column styles pass ColorType.Theme with index 7 and a fractional last argument to
        // indices 1 and 2, where the stripes pass opaque white RGB values.
        st.chyq(1, ColorType.Theme, 7, 0.5999938962981048);
        st.chyq(2, ColorType.Theme, 7, 0.5999938962981048);
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.FirstColumn, st);
        
        st = new Aspose.Cells.Style(wsc);
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
        st.Pattern = Aspose.Cells.BackgroundType.Solid;
        st.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
        st.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.LastColumn, st);
        
        // One GradientData is built here and applied unchanged to the four remaining elements, so
        // all four get the angle of 90 and the same two stops.
        var grad = new GradientData() { Angle = 90, StopPositions = new double[2], StopColors = new CellColor2[2] };
        // StopPositions starts as a zeroed double[2], so this assignment keeps the default;
        // setting position 1 below is what changes the array.
        grad.StopPositions[0] = 0;
        // Each stop gets its own CellColor2, so the two slots hold separate objects: 248,225,98 at
        // position 0 and 252,247,224 at position 1.
        CellColor2 gs = new CellColor2(false);
        gs.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 248, 225, 98).ToArgb());
        grad.StopColors[0] = gs;
        grad.StopPositions[1] = 1;
        CellColor2 gs1 = new CellColor2(false);
        gs1.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 252, 247, 224).ToArgb());
        grad.StopColors[1] = gs1;

        st = new Aspose.Cells.Style(wsc);
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        // These four styles call GradientData.ApplyTo where the stripe and column styles set
        // Pattern and call chyq with indices 1 and 2. It runs after the index-0 call and before
        // the four calls with the string key.
        GradientData.ApplyTo(grad, st);
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.FirstRowCell, st);
        
        // This and the next two styles repeat the FirstRowCell settings exactly, grey 153,153,153
        // included, and differ only in the TableStyleElement2 target. Changing the look of these
        // cells means editing all four blocks.
        st = new Aspose.Cells.Style(wsc);
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        GradientData.ApplyTo(grad, st);
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.LastRowCell, st);
        
        st = new Aspose.Cells.Style(wsc);
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        GradientData.ApplyTo(grad, st);
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.FirstHeaderCell, st);
        
        st = new Aspose.Cells.Style(wsc);
        st.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        GradientData.ApplyTo(grad, st);
        st.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        st.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0);
        table_style.SetStyleFor(TableStyleElement2.LastHeaderCell, st);
        // The wrapper is returned after ten element assignments: WholeTable, HeaderRow, two
        // stripes, two columns and four gradient cells.
        return table_style;
    }
    #endregion
}
