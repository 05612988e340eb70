/*
 * Handles commands that begin with one of four prefixes. Each call bumps a hierarchical set of
 * numbering counters kept in the resolver's settings and writes a heading to the source: its
 * number, its indent and its brace-delimited content. The first and second prefixes use 1.5 times
 * the line height as the scale; the third and fourth use the plain line height. A resolver value
 * is raised at the start and lowered at the end, so an exception thrown partway leaves it raised.
 * Load registers the parser under every prefix.
 */
using System;
using System.Collections.Generic;

internal sealed class CommandParser : ParserBase2 {
    public static string FindPrefix(string a) {
        // Prefixes are tried in array order and the first match wins, so a prefix that begins
        // another prefix must come after it.
        foreach (string c in
                 prefixes) {
            if (a.StartsWith(c)) {
                return c;
            }
        }

        return null;
    }

    public override bool CanParse(string a) {
        return
            FindPrefix(a) != null;
    }

    public override CommandResult ParseCore(
        string a) {
        // FindPrefix returns null when nothing matches, so calling this without a prior successful
        // CanParse throws at b.Length.
        string b = FindPrefix(a);
        string l = a.Substring(b.Length);
        // Gets the brace groups from the remaining text; l is passed by ref, and the possibly
        // shortened text later becomes the current name.
        System.Collections.Generic.List<string> m =
            Source.__na2ac1703ff47798cdf3dcf89(ref l,
                TextUtils.BracketPair.Braces);
        // A command without any brace group is rejected, with the prefix as the start of the
        // message.
        if (m.Count == 0) throw new ParseException4(b + StringTable5.Lookup(-843776242));
        int n = 0;
        char[] s = {'\\'};
        // The counter for this command is bumped before the four reads below, so the values shown
        // already count this heading.
        IncrementCounter(
            b.TrimStart(s));
        int o = GetCounter(StringTable5.Lookup(-844998707));
        int p = GetCounter(StringTable5.Lookup(-844730233));
        int q = GetCounter(StringTable5.Lookup(-843789077));
        int r = GetCounter(StringTable5.Lookup(-843789062));
        Resolver.UpdateSelectionHighlight(true);
        Resolver.RefreshView();
        Resolver.__n3eecd9bb2197f7b74a6cffbf(Resolver.__nf1998012056cbab2a0d9be45() + 1);
        Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843777351), string.Empty);
        Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843776379), string.Empty);
        Resolver.GetZoom().Equals(float.MinValue);
        float d = 0;
        // Any other prefix leaves d at 0.
        if (b == StringTable5.Lookup(-843774867) || b == StringTable5.Lookup(-843774863)) {
            d = 1.5f * Resolver.LineHeight();
        } else if (b == StringTable5.Lookup(-843774974) || b == StringTable5.Lookup(-843774960)) {
            d = Resolver.LineHeight();
        }

        Resolver.SetScale(d);
        if (b == StringTable5.Lookup(-843774867)) {
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843779746), string.Empty);
            // The top-level number is written as a Roman numeral, so a counter value of 4 gives
            // IV.
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843774933) + TextUtils.ToRomanNumeral(o), string.Empty);
            Resolver.UpdateSelectionHighlight(true);
            Resolver.RefreshView();
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843777351), string.Empty);
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843776379), string.Empty);
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843779769), string.Empty);
        } else if (b == StringTable5.Lookup(-843774863)) {
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843779746), string.Empty);
            Source.__n9844297f893c117b71d26d13(p.ToString(), string.Empty);
        } else if (b == StringTable5.Lookup(-843774974)) {
            // n picks the indents entry: 0 for the second prefix, 1 for the third, 2 for the
            // fourth.
            n = 1;
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843779743), string.Empty);
            Source.__n9844297f893c117b71d26d13(p + StringTable5.Lookup(-844757322) + q, string.Empty);
        } else if (b == StringTable5.Lookup(-843774960)) {
            n = 2;
            Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843779724), string.Empty);
            // Joins the three counter levels with the same separator, so p=2, q=3, r=1 gives those
            // three numbers in that order.
            Source.__n9844297f893c117b71d26d13(p + StringTable5.Lookup(-844757322) + q + StringTable5.Lookup(-844757322) + r, string.Empty);
        }

        if (!b.Equals(StringTable5.Lookup(-843774867))) {
            Source.__n9844297f893c117b71d26d13(string.Format(StringTable5.Lookup(-843774913), indents[n] - Resolver.Ruler().__n370dcdd7f77bc723a1cce0a5()), string.Empty);
        }

        if (m.Count > 0) {
            Source.__n0dabf2e0f261946bc13f5eae(m);
        }

        // Reverses the increment made before the heading was written.
        Resolver.__n3eecd9bb2197f7b74a6cffbf(Resolver.__nf1998012056cbab2a0d9be45() - 1);
        Resolver.UpdateSelectionHighlight(true);
        Resolver.RefreshView();
        Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843777351), string.Empty);
        // After the heading the scale drops to three quarters of the heading scale.
        Resolver.SetScale(0.75f * d);
        // An empty trim set makes TrimStart remove leading whitespace.
        SetCurrentName(l.TrimStart(new char[] { }));
        return null;
    }

    internal override void
        Load(
            System.Collections.Generic.Dictionary<string, ParserBase2> a) {
        // Dictionary.Add throws if another parser already registered the same prefix.
        foreach (string c in prefixes) a.Add(c, this);
    }

    private int
        GetCounter(
            string a) {
        int b = 0;
        // A missing setting or text that is not a number yields 0.
        try {
            b = int.Parse(Resolver.Settings().fudx(a));
        } catch (System.Exception) {
            b = 0;
        }

        return b;
    }

    private int
        IncrementCounter(
            string a) {
        // Returns the value before the increment.
        int b = GetCounter(a);
        Resolver.Settings().fudv(a, b + 1);

        // Resets every lower counter level, so with stored values 2, 3 and 1 for the last three
        // levels, incrementing the middle key gives 2, 4, 0.
        if (a == StringTable5.Lookup(-843789077)) {
            Resolver.Settings().fudv(StringTable5.Lookup(-843789062), 0);
        } else if (a == StringTable5.Lookup(-844730233)) {
            Resolver.Settings().fudv(StringTable5.Lookup(-843789077), 0);
            Resolver.Settings().fudv(StringTable5.Lookup(-843789062), 0);
        } else if (a == StringTable5.Lookup(-844998707)) {
            Resolver.Settings().fudv(StringTable5.Lookup(-844730233), 0);
            Resolver.Settings().fudv(StringTable5.Lookup(-843789077), 0);
            Resolver.Settings().fudv(StringTable5.Lookup(-843789062), 0);
        }

        return b;
    }

    private static readonly string[] prefixes = {
        StringTable5.Lookup(-843774867),
        StringTable5.Lookup(-843774863),
        StringTable5.Lookup(-843774974),
        StringTable5.Lookup(-843774960)
    };

    private static float[] indents;
}
