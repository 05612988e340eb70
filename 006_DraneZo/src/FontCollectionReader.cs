/*
 * Reads a font collection: it checks a four-character tag, reads a font count and that many
 * offsets, then parses a font at each offset and returns the ones that parse.
 */
using DraneZo;
using System;
using System.Collections.Generic;

internal sealed class FontCollectionReader : IChildNodeProvider
{
  private IDataSource2 source;

  public FontCollectionReader(IDataSource2 source) => this.source = source;

  public FontCollectionReader(string path) => this.source = (IDataSource2) new FileSource(path);

  public FontFile3[] __nbbe7a3911920c6f56e7fb302()
  {
    try
    {
      List<FontFile3> fontList = new List<FontFile3>();
      using (BinaryInput input = new BinaryInput(this.source))
      {
        // The tag comparison ignores case; a mismatch throws the typed aacm exception.
        if (string.Compare(input.fanz(4, StringTable5.Lookup(-844781656)), StringTable5.Lookup(-844871680), true) != 0)
          throw ExceptionFactory2.CreateTypedException(typeof (aacm), zex.gmrg);
        input.faob();
        uint fontCount = input.faom();
        List<uint> offsetList = new List<uint>();
        for (uint index = 0; index < fontCount; ++index)
          offsetList.Add(input.faom());
        uint[] offsets = offsetList.ToArray();
        for (int index = 0; index < offsets.Length; ++index)
        {
          // Each font is parsed from a clone of the source moved to that font's offset, with the
          // font's position in the offset table passed as the index.
          IDataSource2 fontSource = (IDataSource2) this.source.Clone();
          fontSource.ajzm(offsets[index]);
          ResourceKey2 key = (ResourceKey2) new GlyphLoadRequest(index, GlyphKeyFactory.bfkf(), fontSource, offsets[index]);
          FontFile3 font = new GlyphParser().__n0be15fcf8c067a840c9fa6bb(key.GetOwner());
          // Fonts the parser returns as null are skipped, so the array can be shorter than the
          // count read.
          if (font != null)
            fontList.Add(new FontFile3(font.__n205a628dcded91972798285e(), font.GetStyleRecord(), FontFormat2.TTF, key));
        }
      }
      return fontList.ToArray();
    }
    catch (FatalException)
    {
      // FatalException passes through unchanged; any other failure is wrapped in an aacm with a
      // fixed message.
      throw;
    }
    catch (Exception ex)
    {
      throw new aacm(StringTable5.Lookup(-844882628), ex);
    }
  }
}
