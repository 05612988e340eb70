/*
 * Holds the mutable drawing state while a VsdReader's records are played back: the current
 * PlaybackState, a bounds rectangle, a current point, a layer buffer and a table of drawing
 * objects. Save and Restore bracket nested scopes by pushing bounds and then state onto one stack
 * and popping them in reverse order. How the object table starts depends on the reader. With a
 * shape sheet it is filled with a fixed list of default entries and a named-entry table is
 * created. Otherwise it holds one null placeholder per master, and the named-entry table stays
 * null.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GraphicsStateTracker {
    private readonly VsdReader reader;
    private PlaybackState state;
    private readonly System.Collections.Stack savedStates;
    private readonly IdTable2 commands;
    private readonly System.Collections.Hashtable namedEntries;
    private ByteBuffer2 layer;
    private System.Drawing.RectangleF bounds;
    private System.Drawing.PointF point;

    internal GraphicsStateTracker(VsdReader source) {
        reader = source;
        state = new PlaybackState(this);
        bounds = DrawingDefaults.DefaultBounds();
        savedStates = new System.Collections.Stack();
        // Both branches assign every readonly field. The early return keeps the placeholder branch
        // from running after the defaults have been added.
        if (reader.UsesShapeSheet()) {
            commands = new IdTable2(true);
            AddDefaultEntries();
            namedEntries = new System.Collections.Hashtable();
            return;
        }
        namedEntries = null;
        commands = new IdTable2(false);
        AddPlaceholders();
    }

    internal void Save() {
        // Bounds is pushed before state, so Restore has to pop state first. Every Restore must
        // follow a matching Save, because popping an empty Stack throws InvalidOperationException.
        savedStates.Push(bounds);
        bounds = new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        savedStates.Push(state);
        // Work continues on the value returned by ote, while the pushed reference is what Restore
        // brings back.
        state = state.ote();
    }

    internal void Restore() {
        state = (PlaybackState)savedStates.Pop();
        bounds = (System.Drawing.RectangleF)savedStates.Pop();
    }

    internal void SetLocation(System.Drawing.PointF location) {
        // Bounds is a struct field, so assigning Location changes the stored rectangle directly.
        bounds.Location = location;
    }

    internal void SetSize(System.Drawing.SizeF size) {
        bounds.Size = size;
    }

    internal VsdReader GetSource() {
        return reader;
    }

    internal PlaybackState GetState() {
        return state;
    }

    internal void SetState(PlaybackState value) {
        state = value;
    }

    internal System.Drawing.RectangleF GetBounds() {
        return bounds;
    }

    internal void SetBounds(System.Drawing.RectangleF value) {
        bounds = value;
    }

    internal System.Drawing.PointF GetPoint() {
        return point;
    }

    internal void SetPoint(System.Drawing.PointF value) {
        point = value;
    }

    internal IdTable2 GetCommands() {
        return commands;
    }

    internal System.Collections.Hashtable GetNamedEntries() {
        return namedEntries;
    }

    internal ByteBuffer2 GetLayer() {
        return layer;
    }

    internal void SetLayer(ByteBuffer2 value) {
        layer = value;
    }

    private void AddFill(System.Drawing.Color color) {
        FillStyle fill = new FillStyle();
        // Color.Empty stands for no fill, so the fill type is set to None instead of a colour.
        if (color.IsEmpty) {
            fill.SetFillType(FillKind2.None);
        } else {
            fill.SetForeColor(color);
        }
        commands.AddEntry((IUnsignedValue)fill);
    }

    private void AddLineStyle(System.Drawing.Color color) {
        BlankObject line = new BlankObject();
        if (color.IsEmpty) {
            line.nxj(ab.None);
        } else {
            line.nxk(color);
        }
        commands.AddEntry((IUnsignedValue)line);
    }

    private void AddFont(string name) {
        FontRecord3 font = new FontRecord3();
        font.xcl(name);
        commands.AddEntry((IUnsignedValue)font);
    }

    private void AddFlags() {
        FlagsHolder flags = new FlagsHolder();
        commands.AddEntry((IUnsignedValue)flags);
    }

    /// <summary>
    /// Adds twenty entries in this fixed order: six fills (the last one empty), four line styles
    /// (the last two empty), five fonts, a palette record, two more fonts and two flag holders.
    /// </summary>
    private void AddDefaultEntries() {
        AddFill(System.Drawing.Color.White);
        AddFill(System.Drawing.Color.Black);
        AddFill(System.Drawing.Color.FromArgb(128, 128, 128));
        AddFill(System.Drawing.Color.FromArgb(64, 64, 64));
        AddFill(System.Drawing.Color.Black);
        AddFill(System.Drawing.Color.Empty);
        AddLineStyle(System.Drawing.Color.White);
        AddLineStyle(System.Drawing.Color.Black);
        AddLineStyle(System.Drawing.Color.Empty);
        AddLineStyle(System.Drawing.Color.Empty);
        AddFont(StringTable.GetString2(-231419550));
        AddFont(StringTable.GetString2(-231461086));
        AddFont(StringTable.GetString2(-231419550));
        AddFont(StringTable.GetString2(-231464819));
        AddFont(StringTable.GetString2(-231419550));
        commands.AddEntry((IUnsignedValue)new PaletteRecord2());
        AddFont(StringTable.GetString2(-231419550));
        AddFont(StringTable.GetString2(-231419550));
        AddFlags();
        AddFlags();
    }

    private void AddPlaceholders() {
        // With zero masters the table stays empty.
        for (uint i = 0u; i < reader.GetMasterCount(); i++) {
            commands.AddEntry((IUnsignedValue)null);
        }
    }
}
