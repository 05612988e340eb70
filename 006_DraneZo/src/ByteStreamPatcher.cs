/*
 * Puts a width operand into a charstring-like byte sequence. Encode runs the bytes through a
 * TokenProcessor built from the current cell's subroutines, with a PathRecorder as its pending
 * task. If no operator index was recorded, the width bytes and three fixed bytes are prepended;
 * otherwise the number before the first recorded operator is replaced by the width. The index and
 * glyph overloads fetch the segment from the cell's char strings, and Write stores the result back
 * at the same index.
 */
using System.Collections.Generic;


internal static class ByteStreamPatcher
{
  public static byte[] Encode(ScriptSession session, byte[] data, int width)
  {
    TokenProcessor processor = new TokenProcessor(session.GetCurrentCell().GetPrivateData().GetSubroutines());
    PathRecorder recorder = new PathRecorder(processor);
    processor.SetPendingTask(recorder);
    processor.ProcessPath(new BufferChain(data, 0, data.Length));
    if (recorder.GetIndices().Length == 0)
    {
      List<byte> byteList1 = new List<byte>((IEnumerable<byte>) data);
      List<byte> byteList2 = new List<byte>();
      byteList2.AddRange((IEnumerable<byte>) PdfUtils.ToBinaryInt(width));
      byteList2.Add((byte) 139);
      byteList2.Add((byte) 139);
      byteList2.Add((byte) 21);
      byteList1.InsertRange(0, (IEnumerable<byte>) byteList2);
      return byteList1.ToArray();
    }
    return ByteStreamPatcher.PatchOperand(data, recorder, 0, width);
  }

  public static byte[] Encode(ScriptSession session, int index, int width)
  {
    return ByteStreamPatcher.Encode(session, session.GetCurrentCell().GetCharStrings().ReadSegment(index), width);
  }

  public static byte[] Encode(ScriptSession session, GlyphInfo glyph, int width)
  {
    // A SymbolKey carries the index directly; any other glyph is cast to LabelValue2 and looked up
    // by its text.
    if (glyph is SymbolKey)
      return ByteStreamPatcher.Encode(session, (int) ((SymbolKey) glyph).GetRawValue(), width);
    return ByteStreamPatcher.Encode(session, session.FindIndex(((LabelValue2) glyph).GetText()), width);
  }

  public static void Write(ScriptSession session, int index, int width)
  {
    byte[] encoded = ByteStreamPatcher.Encode(session, index, width);
    session.GetCurrentCell().GetCharStrings().ReplaceSegment(encoded, index);
  }

  public static void Write(ScriptSession session, GlyphInfo glyph, int width)
  {
    if (glyph is SymbolKey)
      ByteStreamPatcher.Write(session, (int) ((SymbolKey) glyph).GetRawValue(), width);
    else
      ByteStreamPatcher.Write(session, session.FindIndex(((LabelValue2) glyph).GetText()), width);
  }

  private static byte[] PatchOperand(byte[] data, PathRecorder recorder, int position, int width)
  {
    int operatorIndex = recorder.GetIndices()[position];
    int start;
    // start is the offset of the recorded entry before the first operator, or -1 when that
    // operator is the first entry, so the operand always begins at start + 1.
    if (ByteStreamPatcher.FindEntry(recorder, operatorIndex) == 0)
      start = -1;
    else
      start = recorder.ToEntryArray()[ByteStreamPatcher.FindEntry(recorder, operatorIndex) - 1].Offset;
    int operandLength = 0;
    // Operand length follows the lead byte: 28 takes 3 bytes, 32 to 246 take one, 247 to 254 take
    // two and 255 takes five. Any other lead gives 0, so the width is inserted and nothing is
    // removed.
    byte lead = data[start + 1];
    if (lead == (byte) 28)
      operandLength = 3;
    else if ((int) lead > 31 && (int) lead < 247)
      operandLength = 1;
    else if ((int) lead > 246 && (int) lead < (int) byte.MaxValue)
      operandLength = 2;
    else if (lead == byte.MaxValue)
      operandLength = 5;
    List<byte> byteList = new List<byte>((IEnumerable<byte>) data);
    byteList.RemoveRange(start + 1, operandLength);
    byteList.InsertRange(start + 1, (IEnumerable<byte>) PdfUtils.ToBinaryInt(width));
    return byteList.ToArray();
  }

  private static int FindEntry(PathRecorder recorder, int offset)
  {
    for (int index = 0; index < recorder.ToEntryArray().Length; ++index)
    {
      if (recorder.ToEntryArray()[index].Offset == offset)
        return index;
    }
    return -1;
  }
}
