/*
 * Checks the glyph advance values of the current font against rates measured from a ScriptSession
 * document and, when fixing is allowed, gathers changes for them. Glyph ids that have an advance
 * entry are compared and either updated in place, for single entries, or copied into range entries
 * grouped by group id; ids without one go to ApplyCorrection. The gathered changes reach
 * BuildTracks only outside validation-only mode and only when at least one exists.
 */
using System.Collections.Generic;

internal sealed class ObjectProcessor : AnimationTrackBase
{
    public override void Run()
    {
        PdfFontWrapper font = owner.State.GetMetrics() as PdfFontWrapper;
        IContentNode target = font.GetWrappedTarget();
        IDocumentNode3 document = owner.State.GetDocument();
        // Only ScriptSession documents are checked; any other document, or none, ends the run
        // without a report.
        if (document == null || !(document is ScriptSession))
        {
            return;
        }
        IMutableNodeList advances = font.GetWrappedTarget().GlyphAdvances();
        // A font without advance data is reported and, if fixing is allowed, handed to GlyphHelper
        // before returning.
        if (advances == null)
        {
            owner.Warnings.Report(StringDecoder2.GetString(1580487510), resourceName, font.GetName(), owner.Location, string.Format(StringDecoder2.GetString(1581145091), font.GetWrappedTarget().GetLayer()), true);
            if (owner.Options.CanFix())
            {
                GlyphHelper.ProcessSelectedItems(owner, font, document, resourceName);
            }
            return;
        }
        // Maps each glyph id to its advance entry, so each character key needs a single lookup.
        Dictionary<uint, KeyEntry> keyEntries = BuildSegmentMap(advances);
        Dictionary<uint, double> corrections = new Dictionary<uint, double>();
        List<KeyEntry> changedEntries = new List<KeyEntry>();
        Dictionary<uint, List<RangeEntry>> changedRanges = new Dictionary<uint, List<RangeEntry>>();
        foreach (FontCharacterKey key in owner.State.GetCharacterKeys())
        {
            if (keyEntries.ContainsKey(key.GetGlyphId()))
            {
                double rate = UnitMath.MeasureRate(document as ScriptSession, key.GetGlyphId());
                // Rates within 0.1 of -1 are skipped, as are rates equal to the stored value under
                // UnitMath.AreEqual; for example, a rate of -0.95 is never reported.
                if (!CommonHelpers.IsWithinTolerance(rate, -1d, 0.1) && !UnitMath.AreEqual(keyEntries[key.GetGlyphId()].GetValue(), rate))
                {
                    owner.Warnings.Report(StringDecoder2.GetString(1580487510), resourceName, font.GetName(), owner.Location, string.Format(StringDecoder2.GetString(1581145485), target.GetLayer()), true);
                    if (owner.Options.CanFix())
                    {
                        // Single entries are changed in place and listed; for range entries a new
                        // RangeEntry over the same range carries the new rate and is grouped under
                        // Range.GroupId, so each group collects its changed keys.
                        if (keyEntries[key.GetGlyphId()].GetKind() == EntryKind.Single)
                        {
                            keyEntries[key.GetGlyphId()].SetInterpolatedValue(rate);
                            keyEntries[key.GetGlyphId()].SetKeyTime(key.GetGlyphId());
                            changedEntries.Add(keyEntries[key.GetGlyphId()]);
                        }
                        else
                        {
                            RangeEntry range = new RangeEntry((keyEntries[key.GetGlyphId()] as RangeEntry).Range);
                            range.SetKeyTime(key.GetGlyphId());
                            range.SetInterpolatedValue(rate);
                            if (!changedRanges.ContainsKey(range.Range.GroupId))
                            {
                                changedRanges.Add(range.Range.GroupId, new List<RangeEntry>());
                            }
                            changedRanges[range.Range.GroupId].Add(range);
                        }
                    }
                }
            }
            else
            {
                // Keys with no advance entry go to ApplyCorrection even when fixing is not
                // allowed, and the corrections it fills count toward the build below.
                ApplyCorrection(key.GetGlyphId(), corrections, target, document, font);
            }
        }
        // Validation-only mode stops after reporting, although single entries may already have
        // been updated above when fixing is allowed.
        if (owner.Options.IsValidationOnly())
        {
            return;
        }
        if (changedEntries.Count != 0 || changedRanges.Count != 0 || corrections.Count != 0)
        {
            BuildTracks(changedEntries, changedRanges, corrections, advances, target as FontFile);
        }
    }
}
