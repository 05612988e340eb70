/*
 * Base for text layouts that map 256 character codes to glyph names and characters through a value
 * formatter. Setup clears the buffers and stores the font, formatter and name. It then derives
 * bounds from the font's minimum and maximum coordinates and calls AllocateBuffers, LoadGlyphs,
 * BindCharMap and OnInitialized in that order. Subclasses supply the two abstract steps.
 */
using System;
using System.Drawing;

abstract class TextLayoutBase
{
   private RectangleF  bounds;

   private FontInstance    font;

   private string sourceName;

   private IValueFormatter    formatter;


   protected char[] Chars;

   protected string[] GlyphNames;


   /// <summary>
   /// Holds -1 until Setup runs; Setup sets it to 0 before AllocateBuffers counts mapped codes.
   /// </summary>
   private int  mappedCount = -1;


   protected internal abstract void LoadGlyphs();

   protected internal abstract void BindCharMap(IValueFormatter valueFormatter);


   public virtual void Setup(FontInstance fontInstance, IValueFormatter valueFormatter, string name)
   {
      this.Chars = null;

      this.GlyphNames = null;


      this.font = fontInstance;

      this.formatter = valueFormatter;

      this.sourceName = name;


      FontData2 fontData = fontInstance.GetStyledFont().Font();

      // Width and height are max minus min, so xMin -50 and xMax 950 give a width of 1000 starting
      // at x = -50.
      this.bounds = new RectangleF((float)fontData.GetXMin(), (float)fontData.GetYMin(), (float)(fontData.GetXMax() - fontData.GetXMin()), (float)(fontData.GetYMax() - fontData.GetYMin()));

      // Reset here so that a second Setup does not add to the earlier count.
      this.mappedCount = 0;

      // Must follow the formatter assignment, because AllocateBuffers reads this.formatter for
      // every code.
      this.AllocateBuffers();

      this.LoadGlyphs();

      this.BindCharMap(valueFormatter);

      this.OnInitialized();
   }


   protected internal virtual void AllocateBuffers()
   {
      this.Chars = new char[256];

      this.GlyphNames = new string[256];

      for (int code=0; code < this.Chars.Length; code++)
      {
         this.GlyphNames[code] = this.formatter.GetGlyphName(code);

         // Null names and one looked-up name leave the code at '\0' and uncounted. Every other
         // name is parsed into a character and counted.
         if (this.GlyphNames[code] != null  &&  !this.GlyphNames[code].Equals(StringTable5.Lookup(-844715107)))
         {
            this.Chars[code] = this.formatter.Parse(this.GlyphNames[code]);

            this.mappedCount++;
         }
         else 
         {
            this.Chars[code] = '\0';
         }
      }
   }


   protected internal virtual void OnInitialized()
   {
   }

   protected internal virtual string GetSourceName()   
   {
      return this.sourceName;
   }

   protected internal virtual FontInstance GetFont()
   {
      return this.font;
   }

   protected internal virtual IValueFormatter GetFormatter()
   {
      return this.formatter;
   }

   protected internal virtual RectangleF GetBounds()
   {
      return this.bounds;
   }

   protected internal virtual string GetGlyphName(int index)
   {
      // Valid for indexes 0–255 after Setup; before Setup the arrays are null.
      return this.GlyphNames[index];
   }

   protected internal virtual char GetChar(int index)
   {
      return this.Chars[index];
   }

   protected internal virtual char[] GetChars()
   {
     return this.Chars;
   }

   protected internal virtual int GetMappedCount()
   {
     return this.mappedCount;
   }


   protected internal virtual float GetUnitsPerEm()
   {
      // Fixed at 1000 unless a subclass overrides it.
      return 1000f;
   }
}
