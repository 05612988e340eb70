/*
 * Disposable series cursor that appends series collections, lists its elements, exposes the
 * current layer document, moves through them and pairs series with zzz keys.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    internal interface IElementCursor : ISeries, System.IDisposable
    {
        /// <summary>
        /// Append overloads add flags for next placement and raw data, and each returns an
        /// IElementCursor, so calls can chain.
        /// </summary>
        IElementCursor Append(SeriesCollection series);

        IElementCursor Append(SeriesCollection series, bool isNext);

        IElementCursor Append(SeriesCollection series, bool isNext, bool isRawData);

        global::System.Collections.Generic.IEnumerable<ISeries> GetElements();

        ILayerDocument GetCurrent();

        void Move(bool forward, bool deep);

        void MoveBy(jbs offset);

        global::System.Collections.Generic.IEnumerable<global::System.Tuple<zzz, ISeries>> GetPairs(zzz key);
    }
}
