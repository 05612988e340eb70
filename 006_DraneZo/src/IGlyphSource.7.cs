using System.IO; using System.Collections.Generic; using System; internal interface IGlyphSource { IRangeReader GetGlyph(sxo font, int code); }
