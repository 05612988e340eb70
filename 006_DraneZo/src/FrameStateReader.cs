/*
 * Fills the per-slot arrays of one FrameRecord, picked by bxaw from bxav.bzvj, with values read
 * from an IIndexedTarget. For each slot it reads one item and then two glyph values from the
 * target. It stores the item, converted by bxay unless it is an ArrayMarker, along with the
 * converted first and second glyphs, the second glyph's code and the difference between the two.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class FrameStateReader : StateReaderBase {
    public FrameStateReader() : base() { }
    public FrameStateReader(SerializationInfo info, StreamingContext context) : base(info, context) { }
    public override string GetDisplayName() { return StringTable.bcuv(516313449); }
    public override bool ReadFrameData(IIndexedTarget target) {
        FrameRecord frame;
        frame = bxav.bzvj[bxaw];
        int count;
        count = frame.dhvh.Length;
        // The loop count comes from dhvh's length, so the other arrays must be at least as long.
        // Slots are filled from the last down to zero: with count 3, the first pass writes index
        // 2.
        for (int index = 0; index < count; ++index) {
            var item = target.__n8867a4a59869fd35b33d0bf7();
            frame.dhvl[count - 1 - index] = item;
            // ArrayMarker items are kept as read; any other item must be a GlyphSurrogate, or the
            // cast throws InvalidCastException.
            if ((object) item is ArrayMarker) {
                ArrayMarker marker;
                marker = (ArrayMarker) ((object) item);
                frame.dhvl[count - 1 - index] = item;
            } else {
                frame.dhvl[count - 1 - index] 
                    = bxay((GlyphSurrogate) ((object) item));
            }
            
            var end = bxay(target.__n3e61039c9e490ef418171883());
            frame.dhvi[count - 1 - index] = end;
            
            var glyph = target.__n3e61039c9e490ef418171883();
            var code = glyph.__n46f861335abe25c04857e261();
            var start = bxay(glyph);
            frame.dhvh[count - 1 - index] = start;
            frame.dhvk[count - 1 - index] = code;
            frame.dhvj[count - 1 - index] 
                = end - start;
        }
        return true;
    }
    
}
