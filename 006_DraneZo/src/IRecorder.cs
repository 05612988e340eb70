/*
 * Records glyph and primitive lists against a render context and session, with Start, End, Flush
 * and Snapshot controls.
 */
using System.Collections.Generic;

internal interface IRecorder
{
	void Record(IRenderContext3 context, IRenderingSession session, List<GlyphInfo4> glyphs, bool isFinal, List<PrimitiveValue> values);
	RecordSnapshot Snapshot();
	void Start();
	void End();
	void Flush();
}
