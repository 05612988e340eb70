/*
 * Writes a font resource into the document as several linked objects: a main dictionary, a
 * descriptor dictionary, the embedded font bytes and, when IsFlagged is true, a character map
 * stream. The objects are tied together by string keys formed from GetName2() plus a fixed suffix.
 * Each key is passed to GetOrAddEntry where a reference is needed and to CreateDictionary or
 * CreateStream where the object is written, so both sides must build the same key. BuildTables
 * fills the 256-slot code and name tables from the font's shapes when an outline source exists,
 * and otherwise defers to the base.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class FontResourceWriter : DocumentObject
{
   private byte[] fontData;
   internal FontWrapper FontFile;
   private TextFont textFont;
   private CmapFormat4Table cmapTable;
   /// <summary>
   /// Metrics are ensured on the wrapped font before its owner lookup is read, and the resulting
   /// table is kept for the character map, which is written only when IsFlagged is true.
   /// </summary>
   public FontResourceWriter(PdfDocumentWriter writer, string name, byte[] data, CallbackRegistry callbacks, ConfigTable config, FontWrapper font) : base(writer, name, callbacks, config)
   {
      this.fontData = data;
      this.FontFile = font;
      this.textFont = FontSubsetter3.EnsureFontMetrics(font);
      LookupSet owner = this.textFont.GetFont().GetOwner();
      this.cmapTable = FontSubsetter3.GetFontFile(this.textFont, owner);
   }
   protected internal override void ResetState()
   {
      base.ResetState();
   }
   protected internal override void BuildTables()
   {
      TransformedShape shape;
      Dictionary<string, IPointSample> tables;
      bool hasOutlines = this.FontFile.GetOutlineSource() != null;
      if (hasOutlines)
      {
         FontResourceWriter target;
         char[] codes = new char[256];
         char[] source;
         Func<char, int> selector;
         target = this;
         target.chars = codes;
         // Every slot starts with the same default name, so a code with no matching shape keeps
         // it.
         this.strings = Enumerable.ToArray(Enumerable.Repeat(StringDecoder2.GetString(1580668227), 256));
         source = this.chars;
         selector = CharSelectorCache.Selector;
         if (selector == null)
         {
            selector = CharSelectorCache.Instance.SelectChar;
            CharSelectorCache.Selector = selector;
         }
         IEnumerable<int> projected = Enumerable.Select<char, int>(source, selector);
         Enumerable.ToArray(projected);
         tables = this.FontFile.Tables();
         // Only shapes whose char code is below 255 are placed, so slots 0 to 254 can change while
         // slot 255 keeps its default. If two keys share a code, the one enumerated last wins. The
         // cast throws InvalidCastException for any entry that is not a TransformedShape.
         foreach (string key in tables.Keys)
         {
            shape = (TransformedShape)tables[key];
            bool inRange = shape.GetCharCode() < 255;
            if (inRange)
            {
               this.chars[(int)shape.GetCharCode()] = shape.GetCharCode();
               this.strings[(int)shape.GetCharCode()] = key;
            }
         }
      }
      else
      {
         base.BuildTables();
      }
   }
   protected internal override void WriteDictionary(SectionWriter5 section)
   {
      section.Write(StringDecoder2.GetString(1580230312), this.Context.CreateName(this.GetName()));
      bool flagged = this.IsFlagged();
      if (flagged)
      {
         section.Write(StringDecoder2.GetString(1580571784), this.Context.CreateName(StringDecoder2.GetString(1580230329)));
      }
      // The reference key is GetName2() plus the same suffix that WriteFontDescriptor appends when
      // it creates its dictionary, which is how this entry points at that object.
      section.Write(StringDecoder2.GetString(1580228935), this.Context.GetOrAddEntry(this.GetName2() + StringDecoder2.GetString(1580228935)));
      bool writeMap = this.IsFlagged();
      if (writeMap)
      {
         // Written under the same condition as the map stream in OnWritten, so the reference and
         // the object it points to exist together.
         section.Write(StringDecoder2.GetString(1580228946), this.Context.GetOrAddEntry(this.GetName2() + StringDecoder2.GetString(1580228946)));
      }
   }
   protected internal override void OnWritten()
   {
      FontResourceWriter.WriteFontDescriptor(this.Context, this.GetName2(), this.textFont, this.GetName(), this.GetBounds());
      bool flagged = this.IsFlagged();
      if (flagged)
      {
         FontResourceWriter.WriteCharMapStream(this.Context, this.GetName2(), this.cmapTable);
      }
   }
   internal static void WriteFontDescriptor(PdfDocumentWriter writer, string name, TextFont font, string fontName, System.Drawing.RectangleF bounds)
   {
      SectionWriter5 section = writer.CreateDictionary(name + StringDecoder2.GetString(1580228935));
      section.Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580228935)));
      section.Write(StringDecoder2.GetString(1580228962), (double)font.GetAscent());
      section.Write(StringDecoder2.GetString(1580228977), (double)font.GetDescent());
      section.Write(StringDecoder2.GetString(1580571882), writer.CreateName(fontName));
      section.Write(StringDecoder2.GetString(1580228871), FontResourceWriter.GetFontFlags(font.GetFont()));
      section.Write(StringDecoder2.GetString(1580474303), font.GetFont().GetCursor());
      section.Write(StringDecoder2.GetString(1580572431), (double)font.GetFont().GetScale());
      section.Write(StringDecoder2.GetString(1580228891), 80);
      double left;
      double bottom;
      double right;
      double top;
      // The rectangle is turned into corner form: X=0, Y=-200, Width=1000, Height=1100 gives [0,
      // -200, 1000, 900].
      System.Drawing.RectangleF box = bounds;
      left = box.X;
      bottom = box.Y;
      right = box.X + box.Width;
      top = box.Y + box.Height;
      double[] rect = new double[]
      {
         left,
         bottom,
         right,
         top
      };
      section.WriteList(StringDecoder2.GetString(1580571861), rect);
      // This key matches the stream name that WriteFontStream creates with the same suffix.
      section.Write(StringDecoder2.GetString(1580228911), writer.GetOrAddEntry(name + StringDecoder2.GetString(1580228911)));
      writer.Close3(section);
   }
   internal static void WriteCharMapStream(PdfDocumentWriter writer, string name, CmapFormat4Table table)
   {
      // Fixed header lines come first, then the code-to-glyph pairs from WriteCodeRanges, then
      // fixed trailer lines, all written into one stream named by the caller's name plus a fixed
      // suffix.
      PdfContentWriter stream = writer.CreateStream(name + StringDecoder2.GetString(1580228946), new string[]
      {
         StringDecoder2.GetString(1580205282),
         StringDecoder2.GetString(1580205302)
      });
      stream.WriteLine(StringDecoder2.GetString(1580668040));
      stream.WriteLine(StringDecoder2.GetString(1580668093));
      stream.WriteLine(StringDecoder2.GetString(1580668745));
      stream.WriteLine(StringDecoder2.GetString(1580668761));
      stream.WriteLine(StringDecoder2.GetString(1580668772));
      stream.WriteLine(StringDecoder2.GetString(1580668681));
      stream.WriteLine(StringDecoder2.GetString(1580668695));
      stream.WriteLine(StringDecoder2.GetString(1580668707));
      stream.WriteLine(StringDecoder2.GetString(1580293659));
      stream.WriteLine(StringDecoder2.GetString(1580293683));
      stream.WriteLine(StringDecoder2.GetString(1580668900));
      stream.WriteLine(StringDecoder2.GetString(1580228927));
      stream.WriteLine(StringDecoder2.GetString(1580668821));
      FontResourceWriter.WriteCodeRanges(stream, table);
      stream.WriteLine(StringDecoder2.GetString(1580668479));
      stream.WriteLine(StringDecoder2.GetString(1580668621));
      stream.WriteLine(StringDecoder2.GetString(1580668665));
      stream.WriteLine(StringDecoder2.GetString(1580668665));
      writer.Close3(stream);
   }
   private static void WriteCodeRanges(PdfContentWriter stream, CmapFormat4Table table)
   {
      IntKeySortedList map = FontSubsetter3.BuildCodeMap(table, true);
      // A header line carries the entry count, and each pair is then written in index order as
      // code then glyph. An empty map yields only the header with 0 and the closing line.
      stream.WriteLine(string.Format(StringDecoder2.GetString(1580293849), ValueConverter5.FormatInteger(map.Count())));
      for (int index = 0; index < map.Count(); index++)
      {
         int code = map.GetKeyAt(index);
         int glyph = (int)map.GetValueAt(index);
         stream.WriteLine(string.Format(StringDecoder2.GetString(1580668444), ValueConverter5.FormatIntWide(code), ValueConverter5.FormatIntSigned(glyph)));
      }
      stream.WriteLine(StringDecoder2.GetString(1580668463));
   }
   /// <summary>
   /// Overridden with no body, so the base implementation does not run for this class.
   /// </summary>
   protected internal override void LoadFormat(IStringFormatter2 formatter)
   {
   }
   protected internal override void EndRender()
   {
      base.EndRender();
      this.WriteFontStream();
   }
   private void WriteFontStream()
   {
      byte[] array = this.fontData;
      // The stream receives what ReadFontBytes returns for this font and its raw data, not
      // fontData as stored.
      array = FontSubsetter3.ReadFontBytes(this.textFont, this.fontData);
      PdfContentWriter stream = this.Context.CreateStream(this.GetName2() + StringDecoder2.GetString(1580228911), new string[]
      {
         StringDecoder2.GetString(1580205282),
         StringDecoder2.GetString(1580205302)
      });
      // The length entry is referenced inside the stream dictionary. Its value, the byte count of
      // array, is written as a separate integer object under the same key after the stream is
      // closed.
      stream.Write(StringDecoder2.GetString(1580229068), this.Context.GetOrAddEntry(stream.GetStreamName() + StringDecoder2.GetString(1580229058)));
      stream.WriteBytes(array);
      this.Context.Close3(stream);
      this.Context.WriteIntOperator(stream.GetStreamName() + StringDecoder2.GetString(1580229058), array.Length);
   }
   protected internal override void DrawGlyph(string text, GraphicsPath path, CodeRange range)
   {
   }
   protected internal override string GetTypeName
   {
      get
      {
         return StringDecoder2.GetString(1580665631);
      }
   }
   /// <summary>
   /// Flag 32 is always set, style bit 2 adds 64 and style bit 1 adds 262144, so a style of 3 gives
   /// 32 + 64 + 262144 = 262240.
   /// </summary>
   internal static int GetFontFlags(ItemSettings settings)
   {
      int flags = 0;
      flags |= 32;
      flags |= ((int)settings.GetStyle() & 2) != 0 ? 64 : 0;
      flags |= ((int)settings.GetStyle() & 1) != 0 ? 262144 : 0;
      int result = flags;
      return result;
   }
   private sealed partial class CharSelectorCache
   {
      /// <summary>
      /// Starts null and is set, on the first BuildTables call with outlines, to a delegate bound
      /// to Instance, so later calls reuse that one delegate.
      /// </summary>
      public static Func<char, int> Selector;
      public static readonly FontResourceWriter.CharSelectorCache Instance = new FontResourceWriter.CharSelectorCache();
   }
}
