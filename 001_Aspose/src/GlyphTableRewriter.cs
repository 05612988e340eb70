/*
 * Rebuilds the loca and glyf font tables for a glyph subset, and can also read glyph outlines or
 * copy out one glyph's bytes. AddGlyph, ExtractGlyphs and ExtractGlyphBytes each start by loading
 * the old offsets from loca into locations. AddGlyph then copies each selected glyph into a new
 * glyf stream aligned to 4 bytes, renumbering component references in composite glyphs. It records
 * the new offsets and writes them out as a new loca stream, while a component stream receives a
 * record for each emitted entry. All reads go through one shared reader that the methods
 * reposition.
 */
using System.Collections;
using System.IO;

internal sealed class GlyphTableRewriter
{
  private LittleEndianReader reader;
  private bool fillGaps;
  private bool shortLocations;
  private GlyphMap glyphMap;
  /// <summary>
  /// Maps each new glyph index to the first old index that maps to it. Composite components found
  /// while rewriting are added here too.
  /// </summary>
  private SortedIntMap oldIndexByNewIndex;
  /// <summary>
  /// Old glyph start offsets into glyf. Glyph i spans locations[i] up to locations[i+1], so there
  /// is one more entry than there are glyphs.
  /// </summary>
  private int[] locations;
  private ArrayList newLocations;
  private MemoryStream locaStream;
  private MemoryStream glyfStream;
  private MemoryStream componentStream;
  /// <summary>
  /// Incremented once for each EncodedPair or glyphMap record written by the glyph and gap paths.
  /// It is not reset between calls.
  /// </summary>
  private ushort entryCount;
  /// <summary>
  /// Holds the glyph indices whose composite walk is in progress, so a component that refers back
  /// to one of them is skipped instead of recursing without end.
  /// </summary>
  private Hashtable activeGlyphs = new Hashtable();

  internal GlyphTableRewriter(LittleEndianReader reader, bool shortLocations, bool fillGaps, GlyphMap glyphMap)
  {
    this.reader = reader;
    this.shortLocations = shortLocations;
    this.fillGaps = fillGaps;
    this.glyphMap = glyphMap;
  }

  internal MemoryStream GetLocaStream() => this.locaStream;

  internal MemoryStream GetGlyfStream() => this.glyfStream;

  internal MemoryStream GetComponentStream() => this.componentStream;

  internal ushort GetEntryCount() => this.entryCount;

  /// <summary>
  /// The three steps must run in this order: RewriteGlyphs needs the offsets that ReadLocations
  /// loads, and WriteLocations needs the newLocations that RewriteGlyphs builds. The result is the
  /// number of emitted glyph entries, because newLocations ends with one extra closing offset.
  /// glyphIndexMap may gain entries for components pulled in.
  /// </summary>
  internal int AddGlyph(TableRecord loca, TableRecord glyf, SortedIntMap glyphIndexMap)
  {
    this.ReadLocations(loca);
    this.RewriteGlyphs(glyf, glyphIndexMap);
    this.WriteLocations();
    return this.newLocations.Count - 1;
  }

  internal Hashtable ExtractGlyphs(TableRecord loca, TableRecord glyf, SortedIntMap glyphIndexMap, int size)
  {
    this.ReadLocations(loca);
    Hashtable hashtable = new Hashtable();
    // The inverted map is walked by position. Each outline is read from the old index found at
    // that position and stored under the position itself.
    SortedIntMap inverted = GlyphTableRewriter.InvertMap(glyphIndexMap);
    for (int key = 0; key < inverted.GetCount(); ++key)
    {
      glz outline = new glz(size);
      this.ReadGlyph((int) inverted.GetValueAt(key), glyf, outline);
      hashtable[(object) key] = (object) outline;
    }
    return hashtable;
  }

  private void ReadGlyph(int glyphIndex, TableRecord glyf, glz outline)
  {
    // Returns without touching the outline for indices outside the table, for empty glyphs whose
    // next offset is not larger, and for glyphs already on the composite walk.
    if (glyphIndex < 0 || glyphIndex >= this.locations.Length - 1 || this.locations[glyphIndex + 1] <= this.locations[glyphIndex] || this.activeGlyphs.Contains((object) glyphIndex))
      return;
    this.reader.GetStream().Position = (long) (glyf.blmr() + this.locations[glyphIndex]);
    // Peeks at the contour count, then steps back two bytes so both glyph readers start at the
    // glyph header. A negative count marks a composite.
    int contourCount = (int) this.reader.ReadInt16Le();
    this.reader.GetStream().Position -= 2L;
    if (contourCount < 0)
    {
      // The finally block removes the mark even if a component read throws, so a later call can
      // read this glyph again.
      this.activeGlyphs.Add((object) glyphIndex, (object) null);
      try
      {
        this.ReadCompositeGlyph(outline, glyf);
      }
      finally
      {
        this.activeGlyphs.Remove((object) glyphIndex);
      }
    }
    else
      this.ReadSimpleGlyph(outline);
  }

  private void ReadCompositeGlyph(glz outline, TableRecord glyf)
  {
    // Skips the contour count and the four bounding-box values of the glyph header.
    this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    jck flags;
    do
    {
      flags = (jck) this.reader.ReadUInt16Le();
      int componentIndex = (int) this.reader.ReadUInt16Le();
      // jck.a selects two 16-bit arguments instead of two bytes. After that, jck.i, jck.j or jck.k
      // add one, two or four 2.14 values, which are read only to move past them.
      if ((flags & jck.a) != 0)
      {
        this.reader.ReadUInt16Le();
        this.reader.ReadUInt16Le();
      }
      else
      {
        this.reader.ReadUInt8();
        this.reader.ReadUInt8();
      }
      if ((flags & jck.i) != 0)
      {
        this.ReadF2Dot14();
      }
      else
      {
        if ((flags & jck.j) != 0)
        {
          this.ReadF2Dot14();
          this.ReadF2Dot14();
        }
        else if ((flags & jck.k) != 0)
        {
          this.ReadF2Dot14();
          this.ReadF2Dot14();
          this.ReadF2Dot14();
          this.ReadF2Dot14();
        }
      }
      // Reading the component moves the shared reader into another glyph, so the position of the
      // next component record is saved and restored.
      long position = this.reader.GetStream().Position;
      this.ReadGlyph(componentIndex, glyf, outline);
      this.reader.GetStream().Position = position;
    }
    while ((flags & jck.f) != 0);
    if ((flags & jck.h) == 0)
      return;
    int instructionLength = (int) this.reader.ReadUInt16Le();
    this.reader.ReadBytes(instructionLength);
  }

  private float ReadF2Dot14()
  {
    short value = (short) this.reader.ReadInt16Le();
    // The integer part comes from the top two bits through an arithmetic shift, so a raw value of
    // -16384 gives -1.
    return (float) ((int) value >> 14) + (float) (((int) value & 16383 /*0x3FFF*/) / 16383);
  }

  private void ReadSimpleGlyph(glz outline)
  {
    int contourCount = (int) this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    this.reader.ReadInt16Le();
    int[] endPoints = new int[contourCount];
    for (int index = 0; index < contourCount; ++index)
      endPoints[index] = (int) this.reader.ReadUInt16Le();
    int pointCount = 0;
    // For ascending end points this gives the last end point plus one: end points {3, 7} give 8
    // points.
    for (int index = 0; index < endPoints.Length; ++index)
      pointCount = 1 + (pointCount < endPoints[index] ? endPoints[index] : pointCount);
    int instructionLength = (int) this.reader.ReadUInt16Le();
    this.reader.ReadBytes(instructionLength);
    byte[] flags = new byte[pointCount];
    for (int index = 0; index < pointCount; ++index)
    {
      byte flag = this.reader.ReadUInt8();
      flags[index] = flag;
      // When bit 3 is set, the next byte is a repeat count, and the flag is copied into that many
      // following slots, never past pointCount.
      if (BinaryHelpers.ToBits(flags[index])[3])
      {
        int repeatCount = (int) this.reader.ReadUInt8();
        for (int repeat = 0; repeat < repeatCount && index + 1 < pointCount; ++repeat)
        {
          ++index;
          flags[index] = flag;
        }
      }
    }
    int[] xCoordinates = new int[pointCount];
    for (int index = 0; index < pointCount; ++index)
    {
      bool[] bits = BinaryHelpers.ToBits(flags[index]);
      // With bit 1 set, one unsigned byte is read and made negative unless bit 4 is set. With bit
      // 1 clear, a set bit 4 leaves the value at 0 and a clear bit 4 reads a signed 16-bit value.
      // Values are kept per point as read and are not summed here.
      if (bits[1])
        xCoordinates[index] = (int) this.reader.ReadUInt8() * (!bits[4] ? -1 : 1);
      else
        xCoordinates[index] = bits[4] ? xCoordinates[index] : (int) this.reader.ReadInt16Le();
    }
    int[] yCoordinates = new int[pointCount];
    for (int index = 0; index < pointCount; ++index)
    {
      bool[] bits = BinaryHelpers.ToBits(flags[index]);
      // Same rule for y, using bits 2 and 5.
      if (bits[2])
        yCoordinates[index] = (int) this.reader.ReadUInt8() * (!bits[5] ? -1 : 1);
      else
        yCoordinates[index] = bits[5] ? yCoordinates[index] : (int) this.reader.ReadInt16Le();
    }
    int contour = 0;
    for (int index = 0; index < pointCount; ++index)
    {
      bool[] bits = BinaryHelpers.ToBits(flags[index]);
      // True at the last point of each contour, which also advances to the next end point. Bit 0
      // of the flag is passed along with each point.
      bool moreElementsFollow = contour < endPoints.Length && endPoints[contour] == index;
      if (moreElementsFollow)
        ++contour;
      outline.bcsc().aafy(xCoordinates[index], yCoordinates[index], bits[0], moreElementsFollow);
    }
  }

  private static SortedIntMap InvertMap(SortedIntMap map)
  {
    SortedIntMap inverted = new SortedIntMap();
    for (int index = 0; index < map.GetCount(); ++index)
    {
      int key = map.GetKeyAt(index);
      int value = (int) map.GetValueAt(index);
      inverted.Add(value, (object) key);
    }
    return inverted;
  }

  /// <summary>
  /// Short offsets are stored halved and doubled on read, so stored values 0 and 10 give offsets 0
  /// and 20. The entry count is the table length divided by 2 or by 4.
  /// </summary>
  private void ReadLocations(TableRecord loca)
  {
    this.reader.GetStream().Position = (long) loca.blmr();
    if (this.shortLocations)
    {
      int count = loca.blms() / 2;
      this.locations = new int[count];
      for (int index = 0; index < count; ++index)
        this.locations[index] = (int) this.reader.ReadUInt16Le() * 2;
    }
    else
    {
      int count = loca.blms() / 4;
      this.locations = new int[count];
      for (int index = 0; index < count; ++index)
        this.locations[index] = this.reader.ReadInt32Le();
    }
  }

  private void WriteLocations()
  {
    this.locaStream = new MemoryStream();
    BigEndianWriter writer = new BigEndianWriter((Stream) this.locaStream);
    if (this.shortLocations)
    {
      for (int index = 0; index < this.newLocations.Count; ++index)
        writer.borw((ushort) ((int) this.newLocations[index] / 2));
    }
    else
    {
      for (int index = 0; index < this.newLocations.Count; ++index)
        writer.borw((int) this.newLocations[index]);
    }
    writer.borw();
  }

  private void RewriteGlyphs(TableRecord glyf, SortedIntMap glyphIndexMap)
  {
    this.oldIndexByNewIndex = new SortedIntMap();
    for (int index = 0; index < glyphIndexMap.GetCount(); ++index)
    {
      int oldIndex = glyphIndexMap.GetKeyAt(index);
      int newIndex = (int) glyphIndexMap.GetValueAt(index);
      // Several old indices can map to one new index; only the first one in map order is kept.
      if (!this.oldIndexByNewIndex.HasKey(newIndex))
        this.oldIndexByNewIndex.Add(newIndex, (object) oldIndex);
    }
    this.newLocations = new ArrayList();
    this.glyfStream = new MemoryStream();
    BigEndianWriter glyfWriter = new BigEndianWriter((Stream) this.glyfStream);
    this.componentStream = new MemoryStream();
    BigEndianWriter componentWriter = new BigEndianWriter((Stream) this.componentStream);
    int position = 0;
    int lastNewIndex = -1;
    // The count is read again on each pass, so components added to oldIndexByNewIndex inside the
    // loop are also copied later in the same loop.
    for (; position < this.oldIndexByNewIndex.GetCount(); ++position)
    {
      int oldIndex = (int) this.oldIndexByNewIndex.GetValueAt(position);
      // Old indices with no glyph in the table add nothing, not even a location.
      if (oldIndex < this.locations.Length - 1)
      {
        int newIndex = (int) glyphIndexMap[oldIndex];
        // Rounds the write position up to a multiple of 4: 13 becomes 16, while 16 stays 16. The
        // padding write below fills the gap with zeros.
        int offset = (int) glyfWriter.borv().Position + 3 & -4;
        // With fillGaps, each skipped new index between the previous glyph and this one becomes an
        // empty entry. It gets a location equal to this offset, so its length is zero, and an
        // EncodedPair(0, 0) record. Example: previous 3 and current 6 fill indices 4 and 5.
        if (this.fillGaps && lastNewIndex >= 0)
        {
          EncodedPair emptyPair = new EncodedPair(0, 0);
          for (int gap = lastNewIndex + 1; gap < newIndex; ++gap)
          {
            this.newLocations.Add((object) offset);
            emptyPair.Write(componentWriter);
            ++this.entryCount;
          }
        }
        this.newLocations.Add((object) offset);
        // The glyph's own component record comes from glyphMap for the old index.
        this.glyphMap.lzk(oldIndex).Write(componentWriter);
        ++this.entryCount;
        lastNewIndex = newIndex;
        glyfWriter.borw(new byte[4], 0, offset - (int) glyfWriter.borv().Position);
        this.reader.GetStream().Position = (long) (glyf.blmr() + this.locations[oldIndex]);
        int length = this.locations[oldIndex + 1] - this.locations[oldIndex];
        int remaining = length;
        if (length > 0)
        {
          int contourCount = (int) this.reader.ReadInt16Le();
          // A zero or negative contour count takes the component path. The header and component
          // records are copied with each component index renumbered, so the new glyf refers to new
          // indices.
          if (contourCount <= 0)
          {
            glyfWriter.borx((short) contourCount);
            byte[] header = this.reader.ReadBytes(8);
            glyfWriter.borw(header, 0, header.Length);
            remaining -= header.Length;
            jck flags;
            do
            {
              flags = (jck) this.reader.ReadUInt16Le();
              glyfWriter.borw((ushort) flags);
              remaining -= 2;
              int componentIndex = (int) this.reader.ReadUInt16Le();
              object mapped = glyphIndexMap[componentIndex];
              int newComponentIndex;
              if (mapped != null)
              {
                newComponentIndex = (int) mapped;
              }
              else
              {
                // A component not yet mapped gets the index one past the key at the last position
                // of oldIndexByNewIndex (last key 5 gives 6). It is added to both maps so the main
                // loop copies it later.
                newComponentIndex = this.oldIndexByNewIndex.GetKeyAt(this.oldIndexByNewIndex.GetCount() - 1) + 1;
                glyphIndexMap.Add(componentIndex, (object) newComponentIndex);
                this.oldIndexByNewIndex.Add(newComponentIndex, (object) componentIndex);
              }
              byte[] arguments = this.reader.ReadBytes(GlyphTableRewriter.GetComponentArgumentsSize(flags));
              glyfWriter.borw((ushort) newComponentIndex);
              remaining -= 2;
              glyfWriter.borw(arguments, 0, arguments.Length);
              remaining -= arguments.Length;
            }
            while ((flags & jck.f) != 0);
            if ((flags & jck.h) != 0)
            {
              int instructionLength = (int) this.reader.ReadUInt16Le();
              byte[] instructions = this.reader.ReadBytes(instructionLength);
              glyfWriter.borw((ushort) instructionLength);
              remaining -= 2;
              glyfWriter.borw(instructions, 0, instructions.Length);
              remaining -= instructions.Length;
            }
            // Bytes left over in the glyph's span are read past and written as zeros.
            if (remaining > 0)
            {
              this.reader.ReadBytes(remaining);
              glyfWriter.borw(new byte[20], 0, remaining);
            }
          }
          else
          {
            // Simple glyphs are copied unchanged, starting again at the contour count.
            this.reader.GetStream().Position -= 2L;
            byte[] data = this.reader.ReadBytes(length);
            glyfWriter.borw(data, 0, data.Length);
          }
        }
      }
    }
    // The closing offset is aligned the same way and becomes the final loca entry.
    int endOffset = (int) glyfWriter.borv().Position + 3 & -4;
    glyfWriter.borw(new byte[4], 0, endOffset - (int) glyfWriter.borv().Position);
    glyfWriter.borw();
    // Trailing indices up to the old glyph count get zero-length locations at the closing offset.
    // One EncodedPair(0, 0) is written and counted for them, and each further index adds an
    // uncounted zero short to the component stream.
    if (this.fillGaps)
    {
      for (int index = lastNewIndex + 1; index < this.locations.Length - 1; ++index)
        this.newLocations.Add((object) endOffset);
      if (lastNewIndex + 1 < this.locations.Length - 1)
      {
        EncodedPair emptyPair = new EncodedPair(0, 0);
        emptyPair.Write(componentWriter);
        ++this.entryCount;
      }
      for (int index = lastNewIndex + 2; index < this.locations.Length - 1; ++index)
        componentWriter.borx((short) 0);
    }
    this.newLocations.Add((object) endOffset);
    componentWriter.borw();
  }

  /// <summary>
  /// Copies one glyph's bytes as stored, without renumbering components; an empty glyph yields an
  /// empty array. glyphIndex + 1 must be a valid index into locations.
  /// </summary>
  internal byte[] ExtractGlyphBytes(TableRecord loca, TableRecord glyf, int glyphIndex)
  {
    this.ReadLocations(loca);
    MemoryStream memoryStream = new MemoryStream();
    BigEndianWriter writer = new BigEndianWriter((Stream) memoryStream);
    this.reader.GetStream().Position = (long) (glyf.blmr() + this.locations[glyphIndex]);
    int length = this.locations[glyphIndex + 1] - this.locations[glyphIndex];
    int remaining = length;
    if (length > 0)
    {
      int contourCount = (int) this.reader.ReadInt16Le();
      if (contourCount <= 0)
      {
        writer.borx((short) contourCount);
        byte[] header = this.reader.ReadBytes(8);
        writer.borw(header, 0, header.Length);
        remaining -= header.Length;
        jck flags;
        do
        {
          flags = (jck) this.reader.ReadUInt16Le();
          writer.borw((ushort) flags);
          remaining -= 2;
          int componentIndex = (int) this.reader.ReadUInt16Le();
          byte[] arguments = this.reader.ReadBytes(GlyphTableRewriter.GetComponentArgumentsSize(flags));
          writer.borw((ushort) componentIndex);
          remaining -= 2;
          writer.borw(arguments, 0, arguments.Length);
          remaining -= arguments.Length;
        }
        while ((flags & jck.f) != 0);
        if ((flags & jck.h) != 0)
        {
          int instructionLength = (int) this.reader.ReadUInt16Le();
          byte[] instructions = this.reader.ReadBytes(instructionLength);
          writer.borw((ushort) instructionLength);
          remaining -= 2;
          writer.borw(instructions, 0, instructions.Length);
          remaining -= instructions.Length;
        }
        if (remaining > 0)
        {
          this.reader.ReadBytes(remaining);
          writer.borw(new byte[20], 0, remaining);
        }
      }
      else
      {
        this.reader.GetStream().Position -= 2L;
        byte[] data = this.reader.ReadBytes(length);
        writer.borw(data, 0, data.Length);
      }
    }
    return memoryStream.ToArray();
  }

  /// <summary>
  /// Returns the bytes that follow the component index: 2 or 4 for the arguments, plus 0, 2, 4 or 8
  /// for scale values. For example, jck.a together with jck.j gives 8.
  /// </summary>
  private static int GetComponentArgumentsSize(jck flags)
  {
    int size;
    if ((flags & jck.a) != 0)
      size = 4;
    else
      size = 2;
    if ((flags & jck.i) != 0)
      size += 2;
    else if ((flags & jck.j) != 0)
      size += 4;
    else if ((flags & jck.k) != 0)
      size += 8;
    return size;
  }
}
