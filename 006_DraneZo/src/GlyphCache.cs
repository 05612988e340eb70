/*
 * Pairs a font-description type, whose IVector2 members return fixed defaults, with a static glyph
 * lookup backed by one shared cache. GetGlyphPath looks in the cache stored under key 0 for the
 * character. Otherwise it builds a glyph from the source's path and outline bounds, shifting the
 * path by minus the origin when RuntimeInfo asks for it, and stores the glyph when that cache
 * exists.
 */
using System.Collections.Generic;
using System.Drawing;

sealed class GlyphCache : IVector2
{ 
   /// <summary>
   /// Only key 0 is ever read. Glyphs inside it are keyed by character alone, so a later call for
   /// the same character returns the first glyph whatever glyphIndex is.
   /// </summary>
   internal static readonly IDictionary<int, GlyphCache4> FontCache = new Dictionary<int, GlyphCache4>();

   public Dictionary<string, string> KerningPairs = new Dictionary<string, string>();

   public Dictionary<string, string> GlyphWidths = new Dictionary<string, string>();

   internal Dictionary<string, string> HorizontalAdvances = new Dictionary<string, string>();

   internal Dictionary<string, string> Ligatures = new Dictionary<string, string>();

   /// <summary>
   /// Starts at -1, and GetMagnitude returns this value.
   /// </summary>
   internal float Ascent = -1;

   internal float Descent = -1;

   public string FontName = string.Empty;

   public string Style = string.Empty;


   public IVector2 Scale(float factor)
   {
      // Ignores the factor and returns a new, empty instance.
      return new GlyphCache();
   }


   public string GetLabel()
   {
      return string.Empty;
   }


   public float GetMagnitude()
   {
      return this.Ascent;
   }


   public float GetDelta(int first, int second)
   {
      return 0f;
   }

   public float GetValueAt(int first, int second)
   {
      return 0f;
   }


   public static GlyphCache4.CachedGlyph GetGlyphPath(GlyphCache font, char ch, GlyphSource2 source, int glyphIndex, PointF origin)
   {
      GlyphCache4 cache = null;

      if (FontCache.ContainsKey(0))
      {
         cache = FontCache[0];
      }

      GlyphCache4.CachedGlyph glyph = null;

      if (cache != null)
      {
         glyph = cache.GetGlyph(ch);
      }

      if (glyph == null)
      {
         System.Drawing.Drawing2D.GraphicsPath path = source.GetPath(glyphIndex);

         GlyphOutline outline = source.GetOutline(glyphIndex);

         // Without an outline, nothing is built or cached, and null is returned.
         if (outline != null)
         {
            RectangleF glyphBounds = outline.GetBounds();

            if (RuntimeInfo.ShouldTranslate())   
            {
               System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();

               matrix.Translate(-origin.X, -origin.Y);

               path.Transform(matrix);

               // The matrix is disposed once the path has been transformed; the path itself stays
               // in the cached glyph.
               matrix.Dispose();
            }

            glyph = new GlyphCache4.CachedGlyph(path, glyphBounds);

            if (cache != null)
            {
               cache.AddGlyph(ch, glyph);
            }
         }
      }

      return glyph;
   }
}
