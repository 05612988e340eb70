using System.Collections.Generic;

/// <summary>
/// Compares per-character values stored in a font's runs with values computed from its descriptor,
/// and collects corrections for the runs. Arrange stops early when the descriptor is missing or not
/// a DataBlock. When there are no runs, it reports a message and may hand the font to
/// ConformanceHelper.ebig. Otherwise a mismatch between a run entry and the computed value is
/// reported, and, when gsmr allows it, queued as a change. Characters with no run entry go to
/// StoreAdjustment. EmitLayout receives all three collections, unless
/// gsmr.__n40a05eb6d9950b9b72afda98() is true or nothing changed.
/// </summary>
internal sealed class LineSpacingAdjuster : RunWriter
{
    public override void Arrange()
    {
        FontObject font = (object)bmnh.gsmo.__nfdba9b1932336ea9e0d8addd() as FontObject;
        IAnnotationNode fontNode = font.ejve();
        IFontDescriptor descriptor = bmnh.gsmo.habk();
        if (descriptor == null || !(descriptor is DataBlock))
        {
            return;
        }

        IItemList3 runs = font.ejve().__nf74dd1a75cb4993f5595dce8();
        if (runs == null)
        {
            bmnh.gsmq.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), bmni, font.GetDepth(), bmnh.gsmp, string.Format(StringTable5.Lookup(-844114282), font.ejve().GetFontFile()), true);
            if (bmnh.gsmr.__n8fe143f3fe5076b03f6f47df())
            {
                ConformanceHelper.ebig(bmnh, font, descriptor, bmni);
            }

            return;
        }

        // Keyed by the same uint that geua() returns, so each character-map entry looks up its run
        // directly.
        Dictionary<uint, RunWriter.RunEntry> dictionary = ReadRuns(runs);
        Dictionary<uint, double> adjustments = new Dictionary<uint, double>();
        List<RunWriter.RunEntry> changedEntries = new List<RunWriter.RunEntry>();
        Dictionary<uint, List<RunWriter.RangeRunEntry>> changedRanges = new Dictionary<uint, List<RunWriter.RangeRunEntry>>();
        foreach (CharMapEntry item in bmnh.gsmo.haaq())
        {
            if (dictionary.ContainsKey(item.geua()))
            {
                double num = FontMath.fjtb(descriptor as DataBlock, item.geua());
                // Computed values within 0.1 of −1.0 are skipped, as are values that fjsy accepts
                // against the stored entry.
                if (!PdfUtilities.AreDoublesClose(num, -1.0, 0.1) && !FontMath.fjsy(dictionary[item.geua()].__n82ebfe51149e986c07e88cc6(), num))
                {
                    bmnh.gsmq.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), bmni, font.GetDepth(), bmnh.gsmp, string.Format(StringTable5.Lookup(-844114428), fontNode.GetFontFile()), true);
                    if (bmnh.gsmr.__n8fe143f3fe5076b03f6f47df())
                    {
                        // Entries of kind cqpw are updated in place and queued once. Other entries
                        // are copied into a new RangeRunEntry, so the shared range run is left
                        // unchanged.
                        if (dictionary[item.geua()].GetKind() == cqps.cqpw)
                        {
                            dictionary[item.geua()].SetAdjustment(num);
                            dictionary[item.geua()].SetPosition(item.geua());
                            changedEntries.Add(dictionary[item.geua()]);
                        }
                        else
                        {
                            RunWriter.RangeRunEntry rangeEntry = new RunWriter.RangeRunEntry((dictionary[item.geua()] as RunWriter.RangeRunEntry).Run);
                            rangeEntry.SetPosition(item.geua());
                            rangeEntry.SetAdjustment(num);
                            // Groups range copies by their run's cqqe value, so corrections to the
                            // same run end up in one list.
                            if (!changedRanges.ContainsKey(rangeEntry.Run.cqqe))
                            {
                                changedRanges.Add(rangeEntry.Run.cqqe, new List<RunWriter.RangeRunEntry>());
                            }

                            changedRanges[rangeEntry.Run.cqqe].Add(rangeEntry);
                        }
                    }
                }

                continue;
            }

            StoreAdjustment(item.geua(), adjustments, fontNode, descriptor, font);
        }

        if (bmnh.gsmr.__n40a05eb6d9950b9b72afda98())
        {
            return;
        }

        if (changedEntries.Count != 0 || changedRanges.Count != 0 || adjustments.Count != 0)
        {
            // fontNode is cast with as, so EmitLayout receives null when the node is not a
            // CidFont.
            EmitLayout(changedEntries, changedRanges, adjustments, runs, fontNode as CidFont);
        }
    }
}
