/*
 * Holds the metrics of one font, filled either from a StyledFont or from a soft-font file header,
 * and used for measuring, mirroring and copying. Bitmap headers are turned into sizes at
 * construction, while TrueType headers get sizes only once ApplySize is called. Mirror flips the
 * signs, and Clone rebuilds from the same source and mirrors again when the size is negative.
 * Equals and GetHashCode compare sixteen fields by value, with floats compared bit for bit.
 */
using System;
using System.Drawing;

sealed class FontMetrics 
{
   private StyledFont styledFont;

   private FontFile4 fontFile;


   private string fontName;

   private float size;

   private float scaledSize;

   private float ascent;

   private float descent;

   private float leading;

   private int styleFlags;


   private FontData2 bounds;


   private bool italic;

   private float altSize;

   private float spaceWidth;

   private bool synthetic;

   private bool fromFontFile;

   private ColorValue transformA;

   private ColorValue transformB;

   private float skew;

   private FontAttributes extra;

   /// <summary>
   /// Shared by every instance and created once in the static constructor; MeasureWidth passes each
   /// instance to it.
   /// </summary>
   private static TextMeasurer2 measurer;


   /// <summary>
   /// Stays 10 for styled-font and TrueType instances until ApplySize or SetEmSize changes it;
   /// bitmap headers overwrite it during construction.
   /// </summary>
   private float emSize = 10f;




   public FontMetrics(StyledFont source)
   {
      // Init runs first in both constructors, so transformA and transformB start as zero colours
      // before any other field is filled.
      this.Init();

      this.styledFont = source;


      this.fontName = source.FontName();

      this.size = source.Size();

      // The values are taken one step along: ascent takes the source height, descent takes its
      // ascent, and leading takes its descent.
      this.ascent = source.Height();

      this.descent = source.Ascent();

      this.leading = source.Descent();

      this.styleFlags = (int)source.Style();

      this.spaceWidth = source.GetCharWidth(' ');

      // Sizes of 4 or less widen the space. At size 3, a space width of 2 becomes 2.09788.
      if (this.size <= 4f)
      {
         this.spaceWidth *= 1.04894f;
      }


      // The italic field is set when the name contains any of three looked-up substrings.
      if (this.fontName.IndexOf(StringTable5.Lookup(-844769507)) != -1  ||  this.fontName.IndexOf(StringTable5.Lookup(-844194159)) != -1  ||  this.fontName.IndexOf(StringTable5.Lookup(-844194131)) != -1)
      {
         this.italic = true;
      }
   }


   internal FontMetrics(FontFile4 file)
   {
      this.Init();


      this.fromFontFile = true;


      this.fontFile = file;


      this.fontName = file.GetHeader().GetName();

      // Falls back to the file name when the header carries no name.
      if (this.fontName == null) 
      {
         this.fontName = file.GetFileName();
      }



      // Format 0 and bitmap-with-resolution take the same path. Each header value is scaled and
      // then divided by 4.
      if (file.GetHeader().GetFormat() == 0  ||  file.GetHeader().GetFormat() == Aspose.Pcl.Font.SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION)
      {
         float scale = 1f;

         // A height above the cell height switches to a scale of 0.24. A resolution header then
         // overrides either choice with the points-per-count of its resolution.
         if (file.GetHeader().GetHeight() > file.GetHeader().GetCellHeight())
         {
            scale = 0.24f;
         }

         if (file.GetHeader().GetFormat().Equals(Aspose.Pcl.Font.SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
         {
            scale = LayoutMath.PointsPerCount(((BitmapFontHeader)(object)file.GetHeader()).GetResolution());
         }

         // With scale 1 and header height 48, size is 12. Leading uses cell height minus baseline,
         // so cell 60 and baseline 40 give 5.
         this.size = scale * file.GetHeader().GetHeight() / 4f;
         
         this.scaledSize = this.size;

         this.ascent = scale * file.GetHeader().GetAscender() / 4f;
         
         this.descent = scale * file.GetHeader().GetBaseline() / 4f;
         
         this.leading = scale * (file.GetHeader().GetCellHeight() - file.GetHeader().GetBaseline()) / 4f;


         // Nonzero weights below 10 OR in 0 and leave the flags unchanged; a weight of 10 or more
         // sets the value 1.
         if ((int)file.GetHeader().GetStrokeWeight() != 0)
         {
            int weight;

            if ((int)file.GetHeader().GetStrokeWeight() < 10)
            {
               weight = 0;
            }
            else
            {
               weight = 1;
            }

            this.styleFlags = this.styleFlags | weight;
         }

         // The italic field takes the header's fixed-pitch flag. When it is true, space width uses
         // the pitch-derived altSize instead of emSize.
         this.italic = file.GetHeader().IsFixedPitch();

         this.altSize = scale * file.GetHeader().GetPitch() / 4f;

         this.emSize = scale * file.GetHeader().GetEmSize() / 4f;

         this.spaceWidth = this.emSize;

         if (this.italic)
         {
            this.spaceWidth = this.altSize;

            // A zero size is then derived from the em size, so emSize 5 gives size 8.6.
            if (this.size == 0f)
            {
               this.size = this.emSize * 1.72f;
            }
         }
      }

      else if (file.GetHeader().GetFormat() == Aspose.Pcl.Font.SoftFontHeaderFormat.TRUE_TYPE)
      {
         // TrueType headers set only the style flags and the italic field here, and sizes stay
         // zero until ApplySize. Posture italic or alternate italic gives 2, and any other nonzero
         // posture gives 0.
         if (file.GetHeader().GetPosture() != 0)
         {
            this.styleFlags = file.GetHeader().GetPosture() == Aspose.Pcl.Font.Posture.ITALIC  ||  file.GetHeader().GetPosture() == Aspose.Pcl.Font.Posture.ALTERNATE_ITALIC ? 2 : 0;
         }

         if ((int)file.GetHeader().GetStrokeWeight() != 0)
         {
            // Unlike the bitmap path, any weight above 7 sets the value 1.
            int weight = (int)file.GetHeader().GetStrokeWeight() > 7 ? 1 : 0;
            
            this.styleFlags = this.styleFlags | weight;
         }

         this.italic = file.GetHeader().IsFixedPitch();
      }
   }


   static FontMetrics()
   {
      measurer = new TextMeasurer2();
   }


   public void ApplySize(float newSize)
   {
      // Only font-file TrueType metrics change; styled-font and bitmap instances are left as they
      // are.
      if (this.fromFontFile  &&  this.fontFile != null  &&  this.fontFile.GetHeader().GetFormat().Equals(Aspose.Pcl.Font.SoftFontHeaderFormat.TRUE_TYPE))
      {
         this.size = newSize;

         float factor = LayoutMath.NormalizeBy2048(((FontHeader3)(object)this.fontFile.GetHeader()).GetDesignUnits(), newSize);

         // ratio rescales to 2048 design units. For example, 1024 units give a ratio of 2, so size
         // 12 yields scaledSize 24. Each metric below is multiplied by both factor and ratio.
         float ratio = 2048f / ((FontHeader3)(object)this.fontFile.GetHeader()).GetDesignUnits();

         this.scaledSize = newSize * ratio;
         
         this.ascent = this.fontFile.GetHeader().GetAscender() * factor * ratio;
         
         this.descent = this.fontFile.GetHeader().GetScaledBaseline() * factor * ratio;
         
         this.leading = (this.fontFile.GetHeader().GetCellHeight() - this.fontFile.GetHeader().GetScaledBaseline()) * factor * ratio;
         
         this.altSize = this.fontFile.GetHeader().GetPitch() * factor * ratio;
         
         this.emSize = this.fontFile.GetHeader().GetEmSize() * factor * ratio;
         
         this.spaceWidth = this.emSize;

         // Follows the constructor's rule that a true italic field makes space width use the
         // pitch.
         if (this.italic)
         {
            this.spaceWidth = this.altSize;
         }
      }
   }


   public float MeasureWidth(string text)
   {
      // Returns the Width of the shared measurer's result for this text and these metrics,
      // converted to float.
      return (float)measurer.MeasureString(text, this).Width;
   }


   /// <summary>
   /// Rebuilds the copy from the same source instead of copying fields. Font-file copies keep size
   /// and scaled size, and bitmap copies keep their style flags. Styled-font copies recompute
   /// everything from the source.
   /// </summary>
   public FontMetrics Clone()
   {
      FontMetrics copy = null;

      if (this.fontFile != null  &&  this.fromFontFile)
      {
         copy = new FontMetrics(this.fontFile);

         // The size is stored as a positive value so the check below mirrors it exactly once: a
         // mirrored size of -12 is copied as 12 and then flipped back to -12.
         copy.size = Math.Abs(this.size);

         copy.scaledSize = this.scaledSize;

         if (this.fontFile.GetHeader().GetFormat() == 0  ||  this.fontFile.GetHeader().GetFormat() == Aspose.Pcl.Font.SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION)
         {
            copy.styleFlags = this.styleFlags;
         }
      }

      else if (this.styledFont != null)
      {
         copy = new FontMetrics(this.styledFont);
      }

      else 
      {
         // Reached only when neither a font file nor a styled font is held, since no constructor
         // could rebuild the copy.
         throw new System.SystemException(StringTable5.Lookup(-844194118));
      }

      if (this.size < 0f)
      {
         copy.Mirror();
      }


      // Both transforms go through their own Clone, so a transform set to null through a setter
      // throws NullReferenceException here.
      copy.transformA = (ColorValue)this.transformA.Clone();

      copy.transformB = (ColorValue)this.transformB.Clone();

      copy.skew = this.skew;

      copy.extra = this.extra;

      copy.synthetic = this.synthetic;

      return copy;
   }




   internal FontFile4 GetFontData()
   {
      return this.fontFile;
   }

   internal void SetFontData(FontFile4 file)
   {
      this.fontFile = file;
   }



   public void Mirror()
   {
      // Negates size, space width, ascent, descent and leading, so calling it twice restores them.
      // emSize, altSize and scaledSize keep their sign.
      this.size = -this.size;

      this.spaceWidth = -this.spaceWidth;

      this.descent = -this.descent;

      this.leading = -this.leading;

      this.ascent = -this.ascent;
   }

   private void Init()
   {
      this.transformA = new ColorValue(0, 0, 0);

      this.transformB = new ColorValue(0, 0, 0);

      this.extra = default(FontAttributes);
   }


   public StyledFont GetSource()
   {
      return this.styledFont;
   }



   /// <summary>
   /// True for flag values 2 and 3, which the TrueType posture path produces for italic postures.
   /// </summary>
   public bool HasStyleFlags()
   {
      return this.styleFlags > 1;
   }

   /// <summary>
   /// True for 1 or 3, the values with the weight bit set. Flags 3 make both this and HasStyleFlags
   /// true.
   /// </summary>
   public bool IsSpecialStyle()
   {
      if (this.styleFlags == 1)
      {
         return true;
      }
      return this.styleFlags == 3;
   }


   public string GetFontName()
   {
      return this.fontName;
   }


   public float GetSize()
   {
      return this.size;
   }

   public void SetSize(float value)
   {
      this.size = value;
   }

   internal float GetScaledSize()
   {
      return this.scaledSize;
   }

   public float GetAscent()
   {
      return this.ascent;
   }

   public void SetAscent(float value)
   {
      this.ascent = value;
   }

   public float GetDescent()
   {
      return this.descent;
   }

   public void SetDescent(float value)
   {
      this.descent = value;
   }

   public float GetLeading()
   {
      return this.leading;
   }

   public void SetLeading(float value)
   {
      this.leading = value;
   }

   public int GetStyleFlags()
   {
      return this.styleFlags;
   }

   public void SetStyleFlags(int value)
   {
      this.styleFlags = value;
   }


   public bool IsFromFontFile()
   {
      return this.fromFontFile;
   }

   public FontFile4 GetFontHandle()
   {
      return this.fontFile;
   }



   public FontData2 GetBounds()
   {
      return this.bounds;
   }

   public void SetBounds(FontData2 value)
   {
      this.bounds = value;
   }


   public bool IsItalic()
   {
      return this.italic;
   }

   public void SetItalic(bool value)
   {
      this.italic = value;
   }


   public float GetAltSize()
   {
      return this.altSize;
   }

   public void SetAltSize(float value)
   {
      this.altSize = value;
   }

   public float GetEmSize()
   {
      return this.emSize;
   }

   public void SetEmSize(float value)
   {
      this.emSize = value;
   }


   public bool IsSynthetic()
   {
      return this.synthetic;
   }

   public void SetSynthetic(bool value)
   {
      this.synthetic = value;
   }


   public float GetSpaceWidth()
   {
      return this.spaceWidth;
   }

   public void SetSpaceWidth(float value)
   {
      this.spaceWidth = value;
   }


   public ColorValue GetTransformA()
   {
      return this.transformA;
   }

   public void SetTransformA(ColorValue value)
   {
      this.transformA = value;
   }


   public ColorValue GetTransformB()
   {
      return this.transformB;
   }

   public void SetTransformB(ColorValue value)
   {
      this.transformB = value;
   }


   public float GetSkew()
   {
      return this.skew;
   }

   public void SetSkew(float value)
   {
      this.skew = value;
   }


   public FontAttributes GetExtra()
   {
      return this.extra;
   }

   public void SetExtra(FontAttributes value)
   {
      this.extra = value;
   }



   public StyledFont GetFontSource()
   {
      return this.styledFont;
   }

   /// <summary>
   /// Reinterprets the float's bits as an int. As a result, NaNs with identical bits count as
   /// equal, and 0f and -0f count as different.
   /// </summary>
   private static int FloatBits(float value)
   {
      return System.BitConverter.ToInt32(System.BitConverter.GetBytes(value), 0);
   }



   /// <summary>
   /// Mixes the same sixteen fields that Equals compares, using 31 as the multiplier and 1231/1237
   /// for booleans, so equal instances hash alike. Both sources, scaledSize and bounds take no
   /// part.
   /// </summary>
   public override int GetHashCode()
   {
      int prime = 31;

      int hash = 1;

      hash = prime * hash + FloatBits(this.descent);

      hash = prime * hash + (this.transformA == null ? 0 : this.transformA.GetHashCode());

      hash = prime * hash + FloatBits(this.leading);

      hash = prime * hash + FloatBits(this.ascent);

      hash = prime * hash + (this.italic ? 1231 : 1237);

      hash = prime * hash + (this.fontName == null ? 0 : this.fontName.GetHashCode());

      hash = prime * hash + (this.transformB == null ? 0 : this.transformB.GetHashCode());

      hash = prime * hash + FloatBits(this.skew);

      hash = prime * hash + FloatBits(this.emSize);

      hash = prime * hash + this.extra.GetHashCode();

      hash = prime * hash + FloatBits(this.size);

      hash = prime * hash + (this.fromFontFile ? 1231 : 1237);

      hash = prime * hash + FloatBits(this.spaceWidth);

      hash = prime * hash + this.styleFlags;

      hash = prime * hash + (this.synthetic ? 1231 : 1237);

      hash = prime * hash + FloatBits(this.altSize);

      return hash;
   }

   public override bool Equals(object obj)
   {
      // Reference check first. The exact type check that follows rejects any other class,
      // including derived ones.
      if (this == obj)
      {
         return true;
      }

      if (obj == null)
      {
         return false;
      }

      if (this.GetType() != obj.GetType())
      {
         return false;
      }

      FontMetrics other = (FontMetrics)obj;

      if (FloatBits(this.descent) != FloatBits(other.descent))
      {
         return false;
      }

      if (this.transformA == null)
      {
         if (other.transformA != null)
         {
            return false;
         }
      }
      else if (!this.transformA.Equals(other.transformA))
      {
         return false;
      }

      if (FloatBits(this.leading) != FloatBits(other.leading))
      {
         return false;
      }

      if (FloatBits(this.ascent) != FloatBits(other.ascent))
      {
         return false;
      }

      if (this.italic != other.italic)
      {
         return false;
      }

      if (this.fontName == null)
      {
         if (other.fontName != null)
         {
            return false;
         }
      }
      else if (!this.fontName.Equals(other.fontName))
      {
         return false;
      }

      if (this.transformB == null)
      {
         if (other.transformB != null)
         {
            return false;
         }
      }
      else if (!this.transformB.Equals(other.transformB))
      {
         return false;
      }

      if (FloatBits(this.skew) != FloatBits(other.skew))
      {
         return false;
      }

      if (FloatBits(this.emSize) != FloatBits(other.emSize))
      {
         return false;
      }

      if (this.extra != other.extra)
      {
         return false;
      }

      if (FloatBits(this.size) != FloatBits(other.size))
      {
         return false;
      }

      if (this.fromFontFile != other.fromFontFile)
      {
         return false;
      }

      if (FloatBits(this.spaceWidth) != FloatBits(other.spaceWidth))
      {
         return false;
      }

      if (this.styleFlags != other.styleFlags)
      {
         return false;
      }

      if (this.synthetic != other.synthetic)
      {
         return false;
      }

      if (FloatBits(this.altSize) != FloatBits(other.altSize))
      {
         return false;
      }

      return true;
   }


}
