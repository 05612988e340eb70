/*
 * Wraps a TextFont description as a FontBase3 backed by a 1-point GDI+ Font. When GDI+ does not
 * find the requested name, it substitutes a family from a shared loader. Size, style and character
 * widths come from the description, and the native font supplies only the family. The Derive
 * methods and Clone build new adapters from new TextFont descriptions, and Derive by size also
 * shares this adapter's Font object. Kerning, width and glyph-path tables hold only what callers
 * set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable
/// <summary>
/// Represents a font used to draw text.
/// </summary>
internal sealed class FontAdapter : FontBase3
{
	internal FontAdapter(TextFont fontDescription)
    {
		description = fontDescription;
		// Sum of the name hash, the size hash and the style flags. This is the value UnitsPerEm
		// returns.
		hashCode = (fontDescription.GetFontName().GetHashCode() + fontDescription.GetSize().GetHashCode() + (int)fontDescription.GetStyle());
		// Any exception while creating or substituting the font is swallowed. That leaves
		// nativeFont null or holding the last font created, so NativeFont callers must allow null.
		try
		{
			// Gets the name of the original font family.
			// If GDI can't find a font family by this name, it returns a substitute font family.
			nativeFont = new Font(fontDescription.GetFontName(), 1.0f, fontDescription.GetStyle(), GraphicsUnit.Point);
			if (!nativeFont.FontFamily.Name.Equals(fontDescription.GetFontName()))
			{
				// Font was not found. Load its family through the font loader.
				SubstituteFont(fontDescription);
			}
		}
		catch (Exception)
		{}
   	}

    private TextFont description;

    private Font nativeFont;

    private int hashCode;

    public override int GlyphCount()
    {
        return 0;
    }

    public override int UnitsPerEm()
    {
        return hashCode;
    }

    public override string FamilyName
    {
        get
        {
            if (description != null)
            {
            	return description.GetFontName();
            }

            // Used only when the description is null. Otherwise the requested name is returned,
            // even if a substitute family was loaded.
            return nativeFont != null ? nativeFont.Name : null;
        }
    }

    public override string StyleName
    {
        get
        {
        	return null;
        }
    }

    public override string[] Aliases
    {
        get
        {
			return null;
		}
    }

    public override System.Collections.Generic.Dictionary<string, IPointSample> Tables
    {
        get
        {
            return null;
        }
    }

	internal override TextFont GetGlyphMetrics()
	{
		return description;
	}

	internal override void SetGlyphMetrics(TextFont value)
	{
		description = value;
	}

    public override Font NativeFont
    {
        get
        {
        	return nativeFont;
        }
    }

    public override Matrix FontTransformation
    {
        get
        {
        	return null;
        }
    }

    public override float Size
    {
        get
        {
        	return description.GetSize();
        }
    }

    public override FontStyle Style
    {
        get
        {
            return description.GetStyle();
        }
    }

    private float[][] sizeMatrix;

    public float[][] GetKerningTable()
    {
        return sizeMatrix;
    }

    public void SetKerningTable(float[][] value)
    {
        sizeMatrix = value;
    }

    private int[] visibilityMatrix;

    public int[] GetWidths()
    {
        return visibilityMatrix;
    }

    public void SetWidths(int[] value)
    {
        visibilityMatrix = value;
    }

    private System.Drawing.Drawing2D.GraphicsPath[][] characterMatrix = null;
    
    public System.Drawing.Drawing2D.GraphicsPath[][] GetGlyphPaths()
    {
        return characterMatrix;
    }

    public void SetGlyphPaths(System.Drawing.Drawing2D.GraphicsPath[][] value)
    {
        characterMatrix = value;
    }

    public override FontBase3 Derive(float newSize)
    {
        TextFont newfd = new TextFont(newSize, description.GetStyle(), description.GetFont());
        FontAdapter newAdapter = new FontAdapter(newfd);
        // The new adapter's own 1-point font is disposed and replaced by this adapter's Font, so
        // both adapters share one instance. Disposing it through either adapter affects the other.
        if (newAdapter.nativeFont != null)
        {
            newAdapter.nativeFont.Dispose();
        }
        newAdapter.nativeFont = nativeFont;
        return newAdapter;
    }

    public override FontBase3 Derive(FontStyle newStyle)
    {
        TextFont newfd = FontConfiguration.GetInstance().CreateFormat(description.GetFontName(), description.GetSize(), newStyle);
        return new FontAdapter(newfd);
    }

    public override FontBase3 Derive(float newSize, FontStyle newStyle)
    {
        TextFont newfd = FontConfiguration.GetInstance().CreateFormat(description.GetFontName(), newSize, newStyle);
        return new FontAdapter(newfd);
    }

    /// <summary>
    /// The matrix is ignored, and the result is an independent copy made by Clone.
    /// </summary>
    public override FontBase3 Derive(Matrix newMatrix)
    {
        return Clone();
    }

    /// <summary>
    /// Gets the width of the character in points.
    /// </summary>
    /// <param name="ch">The character to measure the width.</param>
    public override float GetCharWidth(char ch)
    {
    	return description.GetCharWidth(ch);
    }

    public override GraphicsPath GetCharPath(char ch, float x, float y)
    {
    	return null;
    }

    public override FontBase3 Clone()
    {
        // Builds a fresh description and native font instead of sharing this adapter's Font,
        // unlike Derive by size.
        TextFont newfd = new TextFont(description.GetSize(), description.GetStyle(), description.GetFont());
        return new FontAdapter(newfd);
    }

    private void SubstituteFont(TextFont fd)
    {
    	System.Drawing.FontFamily cachedFontFamily = fontLoader.GetFontFamily(fd);
        Font substitute = new Font(cachedFontFamily, 1, fd.GetStyle());
        // The font made in the constructor is disposed before it is replaced, so it is not left
        // undisposed.
        if (nativeFont != null)
        {
            nativeFont.Dispose();
        }
        nativeFont = substitute;
    }

    /// <summary>
    /// One loader is shared by every adapter, so substituted families are all fetched through the
    /// same instance.
    /// </summary>
    private static TemporaryFontLoader fontLoader = new TemporaryFontLoader();
}
