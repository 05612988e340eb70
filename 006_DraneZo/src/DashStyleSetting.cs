/*
 * Turns the setting's text value ancq into a GDI+ DashStyle and then defers to the base class.
 * ResolveStyle first wraps the value in the same delimiter on both sides and tests it against a
 * list of supported styles through StreamCopier.bequ. A value that fails that test becomes Custom.
 * A value that passes is looked up in a seven-entry table, which is built once and kept in the
 * shared EncodingTables2.SymbolCodes field.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class DashStyleSetting : StrokeStyleBase
{
    private string supportedStyles = StringTable5.Lookup(-844659842);
    public DashStyle Style;
    public DashStyleSetting(string name, ActionBase3 owner) : base(name, owner)
    {
        // The default text is the same key that maps to index 3, Solid, in the table below, which
        // matches the Solid default style.
        this.ancp = StringTable5.Lookup(-844740309);
        this.Style = DashStyle.Solid;
        this.ancv = false;
    }
    public override void ResolveStyle()
    {
        if (StreamCopier.bequ(supportedStyles, StringTable5.Lookup(-844745277) + ancq + StringTable5.Lookup(-844745277), true))
        {
            string key = this.ancq;
            // Solid is the result when ancq is null or is not found in the table.
            this.Style = DashStyle.Solid;
            if (key != null)
            {
                // The table is filled on first use and then reused by every later call through the
                // static field.
                if (EncodingTables2.SymbolCodes == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(7);
                    dictionary.Add(StringTable5.Lookup(-844747028), 0);
                    dictionary.Add(StringTable5.Lookup(-844740331), 1);
                    dictionary.Add(StringTable5.Lookup(-844740328), 2);
                    dictionary.Add(StringTable5.Lookup(-844740309), 3);
                    dictionary.Add(StringTable5.Lookup(-844740289), 4);
                    dictionary.Add(StringTable5.Lookup(-844740158), 5);
                    dictionary.Add(StringTable5.Lookup(-844740116), 6);
                    EncodingTables2.SymbolCodes = dictionary;
                }

                int index;
                if (EncodingTables2.SymbolCodes.TryGetValue(key, out index)) {
                    // Only indices 1 to 3 give Dot, Dash and Solid; indices 0, 4, 5 and 6 all give
                    // Custom.
                    switch (index) {
                        case 0:
                            this.Style = DashStyle.Custom;
                            break;
                        case 1:
                            this.Style = DashStyle.Dot;
                            break;
                        case 2:
                            this.Style = DashStyle.Dash;
                            break;
                        case 3:
                            this.Style = DashStyle.Solid;
                            break;
                        case 4:
                            this.Style = DashStyle.Custom;
                            break;
                        case 5:
                            this.Style = DashStyle.Custom;
                            break;
                        case 6:
                            this.Style = DashStyle.Custom;
                            break;
                    }
                }
            }
        }
        else
        {
            this.Style = DashStyle.Custom;
        }
        // Base resolution runs on every path, after Style has been set.
        base.ResolveStyle();
    }
    protected override string GetFallbackName()
    {
        return StringTable5.Lookup(-844727082);
    }
}
