/*
 * Plain value type tying a glyph index and character code to their FontOwner.
 */
using System;

internal struct GlyphRef
  {
    public int Index;
    public int Code;
    public FontOwner Owner;

    public GlyphRef(int index, int code, FontOwner owner)
    {
      this.Index = index;
      this.Code = code;
      this.Owner = owner;
    }
  }
