/*
 * Decides whether neighbouring word fragments on each line of a chart node can be tied together
 * under two geometric tests, and records each outcome on the fragment's payload. ProcessLayers
 * passes every layer to ProcessGroup. ProcessGroup prepares each stop of each route group, takes a
 * boundary match from overlapping layout items, runs ResolveLinks when the stop has fragments, and
 * then asks the component state for a widget index. A successful link also sets a stored value on
 * the first fragment to the smaller of twice its own and the other's.
 */
using System;

internal sealed class SegmentLinker : DynamicMemberBase {
    public SegmentLinker() { Initialize(this); }
    protected static void Initialize(SegmentLinker r) { }
    /// <summary>
    /// Example with b height 10: a must be under 8 tall, its dmot must exceed b's dmot plus 3.2,
    /// and the combined height must be below 10.
    /// </summary>
    public static bool CanLinkPrimary(WordBox a, WordBox b) {
        if (!(a.Height() < b.Height() * 0.8)) return false;
        if (!(a.dmot > b.dmot + b.Height() * 0.32)) return false;
        if (a.CombinedHeight(b) < b.Height()) return true;
        return false;
    }
    /// <summary>
    /// Uses the same height limit but needs a's dmos to be more than 0.2 of b's height below b's.
    /// It rules out aligned boxes and boxes whose text equals one particular string, and accepts a
    /// only with no spaces, or with one space and a last character equal to that string.
    /// </summary>
    public static bool CanLinkSecondary(WordBox a, WordBox b) {
        if (!(a.Height() < b.Height() * 0.8)) return false;
        if (!(a.dmos < b.dmos - b.Height() * 0.2)) return false;
        if (a.CombinedHeight(b) < b.Height() && !IsAlignedWith(a) && !IsAlignedWith(b) && a.GetText() != StringDecoder2.GetString(1580706615) && b.GetText() != StringDecoder2.GetString(1580706615)) {
            if (a.SpaceCount == 0 || (a.SpaceCount == 1 && a.GetLastCharacter() == StringDecoder2.GetString(1580706615))) return true;
        }
        return false;
    }
    public static bool LinkPrimary(WordBox a, WordBox b) {
        if (CanLinkPrimary(a, b)) {
            // The stored value becomes min(2 × a's, b's), rounded half away from zero and written
            // back only to a. For example, a 4 and b 10 give 8, and a 6 and b 10 give 10.
            double leftMarginSize = Math.Min((double)StringOps.ahgh(a.BuildPayload(), StringDecoder2.GetString(1580717151), 1280549057, true) * 2d, (double)StringOps.ahgh(b.BuildPayload(), StringDecoder2.GetString(1580717151), 1280549057, true));
            StringOps.ahgj(a.BuildPayload(), StringDecoder2.GetString(1580717151), 1280549057, (double)MathUtil2.RoundHalfAway(leftMarginSize));
            return true;
        }
        return false;
    }
    public static bool LinkSecondary(WordBox a, WordBox b) {
        if (CanLinkSecondary(a, b)) {
            double leftMarginSize = Math.Min((double)StringOps.ahgh(a.BuildPayload(), StringDecoder2.GetString(1580717151), 1280549057, true) * 2d, (double)StringOps.ahgh(b.BuildPayload(), StringDecoder2.GetString(1580717151), 1280549057, true));
            StringOps.ahgj(a.BuildPayload(), StringDecoder2.GetString(1580717151), 1280549057, (double)MathUtil2.RoundHalfAway(leftMarginSize));
            return true;
        }
        return false;
    }
    /// <summary>
    /// True when axch lies within 20 percent of OriginX, as PixelMath.IsWithinPercent judges it.
    /// </summary>
    public static bool IsAlignedWith(WordBox a) { return PixelMath.IsWithinPercent(a.axch, a.OriginX, 20d); }
    public static void ResolveLinks(ChartNode l) {
        var clusters = l.Entries;
        for (int i = 0; i < clusters.Count; i++) {
            Cluster st = (Cluster)clusters[i];
            var lines = st.alro;
            for (int j = 0; j < lines.Count; j++) {
                LabelGroup line = (LabelGroup)lines[j];
                // The first fragment on a line only seeds prevFragment; each later fragment is
                // tested against the one before it.
                WordBox prevFragment = null;
                var fragments = line.esux;
                for (int k = 0; k < fragments.Count; k++) {
                    WordBox f = (WordBox)fragments[k];
                    if (prevFragment == null) {
                        prevFragment = f;
                    }
                    else {
                        StringOps.ahhg(StringOps.ahgi(f.BuildPayload(), StringDecoder2.GetString(1579444147), 706732572, LinkPrimary(f, prevFragment)));
                        // The reverse test, prevFragment against f, runs only when neither
                        // fragment has the primary flag set. A fragment marked in an earlier step
                        // is therefore not overwritten.
                        if (!StringOps.ahhg(StringOps.ahgg(f.BuildPayload(), StringDecoder2.GetString(1579444147), 706732572, true)) && !StringOps.ahhg(StringOps.ahgg(prevFragment.BuildPayload(), StringDecoder2.GetString(1579444147), 706732572, true))) {
                            StringOps.ahhg(StringOps.ahgi(prevFragment.BuildPayload(), StringDecoder2.GetString(1579444147), 706732572, LinkPrimary(prevFragment, f)));
                        }
                        // Secondary linking is tried only for fragments that did not link on the
                        // primary test, in the same forward-then-reverse order.
                        if (!StringOps.ahhg(StringOps.ahgg(f.BuildPayload(), StringDecoder2.GetString(1579444147), 706732572, true))) {
                            StringOps.ahhg(StringOps.ahgi(f.BuildPayload(), StringDecoder2.GetString(1579443807), 741163617, LinkSecondary(f, prevFragment)));
                            if (!StringOps.ahhg(StringOps.ahgg(f.BuildPayload(), StringDecoder2.GetString(1579443807), 741163617, true)) && !StringOps.ahhg(StringOps.ahgg(prevFragment.BuildPayload(), StringDecoder2.GetString(1579443807), 741163617, true))) {
                                StringOps.ahhg(StringOps.ahgi(prevFragment.BuildPayload(), StringDecoder2.GetString(1579443807), 741163617, LinkSecondary(prevFragment, f)));
                            }
                            else {
                                StringOps.ahhg(StringOps.ahgg(prevFragment.BuildPayload(), StringDecoder2.GetString(1579443807), 741163617, true));
                            }
                        }
                        prevFragment = f;
                    }
                }
            }
        }
    }
    public static void ProcessLayers(ComponentState x) {
        var layers = x.cbee;
        for (int i = 0; i < layers.Count; i++) { ProcessGroup((PageLayout5)layers[i], x); }
    }
    public static void PropagateBoundary(ChartNode p0, PageLayout5 pos) {
        if (!p0.IsFixed) {
            var items = pos.LoadedItems;
            for (int i = 0; i < items.Count; i++) {
                LayoutBox2 y = (LayoutBox2)items[i];
                // Later overlapping items overwrite earlier ones, so the last non-auto match wins,
                // and every item that supplied a match is made visible.
                if (p0.OverlapsInterval(y)) { if (!y.dmou._isAuto) { p0.dmou = y.dmou; y.IsVisible = true; } }
            }
        }
    }
    public static void ProcessGroup(PageLayout5 a, ComponentState x) {
        Profiler2.StartProfile(StringDecoder2.GetString(1579381958));
        int fd = 0;
        var commands = a.Host.fzzu;
        for (int i = 0; i < commands.Count; i++) {
            Command ja = (Command)commands[i];
            var groups = ja.aorl;
            for (int j = 0; j < groups.Count; j++) {
                RouteGroup oq = (RouteGroup)groups[j];
                // fd counts stops within the current route group, so the offset call below applies
                // only to each group's first stop.
                fd = 0;
                var stops = oq.GetStops();
                for (int k = 0; k < stops.Count; k++) {
                    ChartNode rj = (ChartNode)stops[k];
                    rj.UpdateDisplayText(oq.IsAnchored);
                    rj.SetStateForGroup(oq.GetRank(), true);
                    // Applies the difference between this stop's dmor and the host's dmor, and
                    // only when the stop has no open node.
                    if (fd == 0 && !rj.HasOpenNode()) rj.__n184203df376f70fcef96049c(rj.dmor - a.Host.dmor);
                    if (!ja.__n7edf991f2aaa090556067640()) { ScoreTracker.Resolve(rj); MatchResolver.EvaluateCandidate(rj); }
                    else rj.LineStyle = ProviderRegistry3.frhe;
                    // Runs before st is read, so a match copied from an overlapping item reaches
                    // GetWidgetIndex.
                    PropagateBoundary(rj, a);
                    ColorMatchOption st = null;
                    if (rj.dmou != null) st = rj.dmou;
                    if (rj.esux.Count == 0) {
                        object hr = ChartNode.clro();
                        // Caps the default payload's value at the stop height rounded up. A height
                        // of 9.2 with a stored 12 gives 10.
                        if (rj.Height() < StringOps.ahgh(hr, StringDecoder2.GetString(1580717151), 1280549057, true)) StringOps.ahgj(hr, StringDecoder2.GetString(1580717151), 1280549057, (double)(int)Math.Ceiling(rj.Height()));
                        rj.SlotA = x.GetWidgetIndex(hr, rj, false, ProviderRegistry3.SecondProvider, ProviderRegistry3.FirstProvider, st);
                    }
                    else {
                        ResolveLinks(rj);
                        // The third argument is true for any revision other than 1.
                        rj.SlotA = x.GetWidgetIndex(((WordBox)rj.esux[0]).BuildPayload(), rj, rj.GetRevision() != 1, rj.LineStyle, rj.FillStyle, st);
                    }
                    LabelLayout2.ApplyOffsets(rj);
                    fd++;
                }
            }
        }
        Profiler2.StopProfile();
    }
}
