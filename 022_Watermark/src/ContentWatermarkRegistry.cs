/*
 * Maps each Content to a list of WatermarkPair entries, with a lock object and a volatile version
 * for the shared static dictionary.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents;

internal static partial class ContentWatermarkRegistry
{
    private sealed partial class WatermarkPair
    {
        private GalnoRas.Watermark.Watermark original;

        private GalnoRas.Watermark.Watermark copy;

        public WatermarkPair(GalnoRas.Watermark.Watermark watermark)
        {
            SetOriginal(watermark);
            // The clone is taken when the pair is built, so the copy holds the watermark's state
            // at pairing time.
            SetCopy(watermark.Clone());
        }
    }

    private static readonly object syncRoot = new object();

    private static volatile int version;

    private static readonly IDictionary<Content, IList<WatermarkPair>> entries = new Dictionary<Content, IList<WatermarkPair>>();
}
