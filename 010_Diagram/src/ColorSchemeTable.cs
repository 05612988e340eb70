/*
 * Caches one wrapper per theme id or theme name in a static table shared by every caller, so
 * repeated lookups return the same object. Both lookups lock the table while they check and
 * insert. When the model finds no matching theme, both fall back to model[0]. The wrapper exposes
 * the theme's color scheme and its index. It also exposes a style sheet that is filled once, from
 * seven of the scheme's colors, when the scheme has no items.
 */
using System;
using System.Collections;

internal sealed class ColorSchemeTable {
    private ColorScheme colorScheme;

    /// <summary>
    /// Given no theme, colorScheme stays null.
    /// </summary>
    private ColorSchemeTable(ThemeModel theme) {
        if (theme == null) {
            return;
        }
        colorScheme = theme.ColorScheme();
    }

    /// <summary>
    /// Ids are int keys and names are string keys, so they share this table without clashing. Once
    /// an entry is added, it is never replaced.
    /// </summary>
    private static Hashtable cache = new Hashtable();

    public static ColorSchemeTable GetCachedById(int id, DiagramModel model) {
        ThemeModel theme;
        lock (cache) {
            if (!cache.ContainsKey(id)) {
                theme = model.FindByColorScheme(id);
                if (theme == null) {
                    theme = model[0];
                }
                cache.Add(id, new ColorSchemeTable(theme));
            }
            return (ColorSchemeTable)cache[id];
        }
    }

    public static ColorSchemeTable GetCachedByName(string name, DiagramModel model) {
        lock (cache) {
            if (!cache.ContainsKey(name)) {
                ThemeModel theme = model.FindByName(name);
                if (theme == null) {
                    theme = model[0];
                }
                cache.Add(name, new ColorSchemeTable(theme));
            }
            return (ColorSchemeTable)cache[name];
        }
    }

    public SheetItemCollection GetStyleSheet() {
        // Appends only when the list is empty, so repeated calls add the settings once. The
        // scheme's fifth to tenth colors and its thirteenth color map to settings one to seven.
        if (colorScheme.Items().Count == 0) {
            ColorSettings settings = new ColorSettings(null);
            settings.FirstColor(colorScheme.FifthColor());
            settings.SecondColor(colorScheme.SixthColor());
            settings.ThirdColor(colorScheme.SeventhColor());
            settings.FourthColor(colorScheme.EighthColor());
            settings.FifthColor(colorScheme.NinthColor());
            settings.SixthColor(colorScheme.TenthColor());
            settings.SeventhColor(colorScheme.ThirteenthColor());
            colorScheme.Items().AppendItem(settings);
        }
        return colorScheme.Items();
    }

    public ColorScheme GetData() {
        return colorScheme;
    }

    public int GetIndex() {
        return colorScheme.Index();
    }
}
