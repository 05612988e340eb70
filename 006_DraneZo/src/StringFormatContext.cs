/*
 * Holds the buffer state nested inside StringFormatContext.WriterState. The constructor captures
 * the string builder and entities table, starts the counters at zero with fresh growable lists,
 * and stores the queue slice as an array. ToCollection and SetCollection convert between that
 * array and ArraySlice, and HasDepth tests one counter.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

#pragma warning disable CS1591

internal sealed partial class StringFormatContext
{
    internal partial struct WriterState
    {
        internal partial struct WriterBuffer
        {
            public WriterBuffer(StringBuilder strBuf, ArraySlice<StringFormatContext.vug> sbQue, Dictionary<string, string> entitiesTable)
            {
                this.fwbo = strBuf;
                this.fwbp = null;
                this.fwbq = null;
                this.fwbr = entitiesTable;
                this.fwbs = 0;
                this.fwbt = new GrowableList<StringFormatContext.vui>();
                this.fwbn = 0;
                this.fwbu = 0;
                this.fwbv = 0;
                this.fwbw = string.Empty;
                this.fwbx = new GrowableList<eac>();
                // fwbp and fwbq take the shared WriterState values only when a builder is
                // supplied; otherwise they stay null.
                if (strBuf != null)
                {
                    this.fwbp = WriterState.fvzo;
                    this.fwbq = WriterState.fvzp;
                }
                this.fwbm = sbQue.ToArray();
            }

            public ArraySlice<StringFormatContext.vug> ToCollection()
            {
                return new ArraySlice<StringFormatContext.vug>(this.fwbm);
            }
            private void SetCollection(ArraySlice<StringFormatContext.vug> value)
            {
                this.fwbm = value.ToArray();
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public bool HasDepth()
            {
                // True for the initial value 0 and for any positive count; only a negative fwbu
                // gives false.
                return this.fwbu >= 0;
            }
        }
    }
}
