/*
 * Collects PDF resources in one SortedList per GraphicsUnitKind, keyed by each resource's byzy()
 * name, and writes them in the fixed order Font, Shading, Pattern, ExtGState, XObject. Fonts are
 * reused by a style key, hatch patterns by style and colors, named XObjects by caller key and
 * rectangle XObjects by format index. Shadings, other patterns, ExtGStates and plain XObjects are
 * added new on every call. WriteResources emits the name entries for each non-empty kind and
 * WriteObjects the objects themselves, all built on the BlockStore given to the constructor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml.XPath;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Utility;

internal sealed class PdfResourceRegistry
{
	[FieldFlagAttribute]
	private BlockStore store;

	/// <summary>
	/// Maps each kind to its ResourceNames pair: boxl is the dictionary key returned by
	/// GetResourceKey and boxm the prefix returned by GetResourcePrefix.
	/// </summary>
	private static Hashtable resourceNames;

	/// <summary>
	/// SortedList orders entries by key, which fixes the order they are written in; Add throws on a
	/// duplicate key, so byzy() names must be unique within a kind.
	/// </summary>
	private SortedList fonts = new SortedList();

	private SortedList patterns = new SortedList();

	private SortedList extGStates = new SortedList();

	private SortedList xObjects = new SortedList();

	private SortedList shadings = new SortedList();

	/// <summary>
	/// Shared by AddNamedXObject and AddNamedFormXObject, so a key must be used with only one of
	/// them, or the cast on a later hit fails.
	/// </summary>
	private Hashtable namedXObjects = new Hashtable();

	/// <summary>
	/// Keyed by ShapeFormat3.GetIndex(), the same id that GetXObjectById looks up.
	/// </summary>
	private Hashtable rectXObjects = new Hashtable();

	private Hashtable hatchPatterns = new Hashtable();

	internal PdfResourceRegistry(BlockStore builder)
	{
		this.store = builder;
	}

	/// <summary>
	///     Resource dictionary
	/// </summary>
	static PdfResourceRegistry()
	{
		PdfResourceRegistry.resourceNames = new Hashtable();
		PdfResourceRegistry.resourceNames.Add(GraphicsUnitKind.Font, new ResourceNames(StringTable.xjd(-301351532), StringTable.xjd(-301452475)));
		PdfResourceRegistry.resourceNames.Add(GraphicsUnitKind.Pattern, new ResourceNames(StringTable.xjd(-301248254), StringTable.xjd(-301354209)));
		PdfResourceRegistry.resourceNames.Add(GraphicsUnitKind.ExtGState, new ResourceNames(StringTable.xjd(-301290174), StringTable.xjd(-301292878)));
		PdfResourceRegistry.resourceNames.Add(GraphicsUnitKind.XObject, new ResourceNames(StringTable.xjd(-301292887), StringTable.xjd(-301261523)));
		PdfResourceRegistry.resourceNames.Add(GraphicsUnitKind.Shading, new ResourceNames(StringTable.xjd(-301292901), StringTable.xjd(-301292907)));
	}

	internal int CountOf(GraphicsUnitKind vrt)
	{
		return this.GetResourceList(vrt).Count;
	}

	internal FontMetricsBase GetAt(GraphicsUnitKind vrt, int idx)
	{
		// Stored resources are cast to FontMetricsBase here and when writing, so every kind's
		// resources must derive from it.
		return (FontMetricsBase)this.GetResourceList(vrt).GetByIndex(idx);
	}

	internal ScaledFontBase GetFont(MeasuredFont font, bool bold, bool italic)
	{
		// The context depends on bold first: a non-bold request is Regular even when italic is
		// set. A bold one becomes BoldItalic or Italic when the metrics' awvg() holds, depending
		// on awvh(), and Bold otherwise.
		FontContext fontContext;
		bool flag = bold;
		if (flag)
		{
			bool flag2 = font.GetMetrics().awvg();
			if (flag2)
			{
				bool flag3 = font.GetMetrics().awvh();
				if (flag3)
				{
					fontContext = FontContext.BoldItalic;
				}
				else
				{
					fontContext = FontContext.Italic;
				}
			}
			else
			{
				fontContext = FontContext.Bold;
			}
		}
		else
		{
			fontContext = FontContext.Regular;
		}
		string text = PdfResourceRegistry.GetFontKey(font.GetText(), font.GetStyle(), fontContext, bold, italic);
		SortedList sortedList = this.GetResourceList(GraphicsUnitKind.Font);
		// The non-generic SortedList indexer returns null for a missing key, which leads to
		// creating and caching the font.
		ScaledFontBase scaledFont = (ScaledFontBase)sortedList[text];
		bool flag4 = scaledFont == null;
		if (flag4)
		{
			scaledFont = ScaledFontBase.Create(this.store, font.GetMetrics(), font.GetStyle(), fontContext, bold, italic);
			sortedList.Add(text, scaledFont);
		}
		return scaledFont;
	}

	internal ShadingShape GetShading(Brush brush)
	{
		// Only two-point gradient brushes produce a shading; any other brush returns null and
		// registers nothing.
		TwoPointGradientBrush gradientBrush = brush as TwoPointGradientBrush;
		ShadingShape shading;
		bool flag = gradientBrush != null;
		if (flag)
		{
			shading = new ShadingShape(this.store, gradientBrush);
		}
		else
		{
			shading = null;
		}
		bool flag2 = shading == null;
		ShadingShape result;
		if (flag2)
		{
			result = null;
		}
		else
		{
			this.GetResourceList(GraphicsUnitKind.Shading).Add(shading.byzy(), shading);
			result = shading;
		}
		return result;
	}

	internal PatternPaintBase GetPattern(Brush brush)
	{
		bool flag = brush is HatchBrushWrapper;
		PatternPaintBase result;
		if (flag)
		{
			// Hatch brushes with equal style and colors share one cached pattern, while other
			// brushes get a new pattern on each call.
			string key = PdfResourceRegistry.GetHatchKey((HatchBrushWrapper)brush);
			bool flag2 = this.hatchPatterns.ContainsKey(key);
			if (flag2)
			{
				result = (PatternPaintBase)this.hatchPatterns[key];
			}
			else
			{
				PatternPaintBase pattern = PatternPaintBase.CreateFor(brush, this.store);
				this.GetResourceList(GraphicsUnitKind.Pattern).Add(pattern.byzy(), pattern);
				this.hatchPatterns[key] = pattern;
				result = pattern;
			}
		}
		else
		{
			PatternPaintBase pattern2 = PatternPaintBase.CreateFor(brush, this.store);
			this.GetResourceList(GraphicsUnitKind.Pattern).Add(pattern2.byzy(), pattern2);
			result = pattern2;
		}
		return result;
	}

	internal ExtGStateResource AddExtGState()
	{
		ExtGStateResource extGState = new ExtGStateResource(this.store);
		this.GetResourceList(GraphicsUnitKind.ExtGState).Add(extGState.byzy(), extGState);
		return extGState;
	}

	internal XObjectResource AddXObject(Drawable drawable)
	{
		SortedList sortedList = this.GetResourceList(GraphicsUnitKind.XObject);
		XObjectResource xObject = new XObjectResource(this.store, drawable);
		sortedList.Add(xObject.byzy(), xObject);
		return xObject;
	}

	internal XObjectResource AddNamedXObject(Drawable drawable, string key)
	{
		SortedList sortedList = this.GetResourceList(GraphicsUnitKind.XObject);
		bool flag = !this.namedXObjects.ContainsKey(key);
		XObjectResource result;
		if (flag)
		{
			XObjectResource xObject = new XObjectResource(this.store, drawable);
			this.namedXObjects[key] = xObject;
			sortedList.Add(xObject.byzy(), xObject);
			result = xObject;
		}
		else
		{
			result = (XObjectResource)this.namedXObjects[key];
		}
		return result;
	}

	internal FormXObjectResource AddNamedFormXObject(RenderRequest image, bool endcache, string key)
	{
		SortedList sortedList = this.GetResourceList(GraphicsUnitKind.XObject);
		bool flag = !this.namedXObjects.ContainsKey(key);
		FormXObjectResource result;
		if (flag)
		{
			FormXObjectResource formXObject = new FormXObjectResource(this.store, image.azqj().Width, image.azqj().Height, endcache);
			this.namedXObjects[key] = formXObject;
			sortedList.Add(formXObject.byzy(), formXObject);
			result = formXObject;
		}
		else
		{
			result = (FormXObjectResource)this.namedXObjects[key];
		}
		return result;
	}

	internal XObjectNode GetNamedXObject(string name)
	{
		return (XObjectNode)this.namedXObjects[name];
	}

	internal FormXObjectResource AddRectXObject(ShapeFormat3 format, bool endcache)
	{
		SortedList sortedList = this.GetResourceList(GraphicsUnitKind.XObject);
		bool flag = !this.rectXObjects.ContainsKey(format.GetIndex());
		FormXObjectResource result;
		if (flag)
		{
			FormXObjectResource formXObject = new FormXObjectResource(this.store, format.GetBounds().Width, format.GetBounds().Height, endcache);
			this.rectXObjects[format.GetIndex()] = formXObject;
			sortedList.Add(formXObject.byzy(), formXObject);
			result = formXObject;
		}
		else
		{
			result = (FormXObjectResource)this.rectXObjects[format.GetIndex()];
		}
		return result;
	}

	internal FormXObjectResource GetXObjectById(int id)
	{
		return (FormXObjectResource)this.rectXObjects[id];
	}

	internal void WriteResources(PdfWriter2 btn)
	{
		this.WriteResourceDictionary(GraphicsUnitKind.Font, btn);
		this.WriteResourceDictionary(GraphicsUnitKind.Shading, btn);
		this.WriteResourceDictionary(GraphicsUnitKind.Pattern, btn);
		this.WriteResourceDictionary(GraphicsUnitKind.ExtGState, btn);
		this.WriteResourceDictionary(GraphicsUnitKind.XObject, btn);
	}

	internal void WriteObjects(PdfWriter2 btn)
	{
		this.WriteResourceObjects(GraphicsUnitKind.Font, btn);
		this.WriteResourceObjects(GraphicsUnitKind.Shading, btn);
		this.WriteResourceObjects(GraphicsUnitKind.Pattern, btn);
		this.WriteResourceObjects(GraphicsUnitKind.ExtGState, btn);
		this.WriteResourceObjects(GraphicsUnitKind.XObject, btn);
	}

	/// <summary>
	/// An empty kind writes nothing, not even its dictionary name.
	/// </summary>
	private void WriteResourceDictionary(GraphicsUnitKind vrt, PdfWriter2 btn)
	{
		SortedList sortedList = this.GetResourceList(vrt);
		bool flag = sortedList.Count == 0;
		if (!flag)
		{
			btn.tgi(StringTable.xjd(-301357307) + PdfResourceRegistry.GetResourceKey(vrt));
			btn.tgl();
			// Each entry is written as the prefixed byzy() name with the resource's byzw() value,
			// between the tgl() and tgm() calls.
			foreach (object obj in sortedList)
			{
				DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
				FontMetricsBase resource = (FontMetricsBase)dictionaryEntry.Value;
				btn.tgi(StringTable.xjd(-301357307) + resource.byzy(), resource.byzw());
			}
			btn.tgm();
		}
	}

	private void WriteResourceObjects(GraphicsUnitKind vrt, PdfWriter2 btn)
	{
		SortedList sortedList = this.GetResourceList(vrt);
		bool flag = sortedList.Count == 0;
		if (!flag)
		{
			int num = 0;
			foreach (object obj in sortedList)
			{
				DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
				((FontMetricsBase)dictionaryEntry.Value).Write(btn);
				num++;
				// Flushes the writer's tgi() output after every 100 objects, that is after the
				// 100th, 200th and so on.
				bool flag2 = num % 100 == 0;
				if (flag2)
				{
					btn.tgi().Flush();
				}
			}
		}
	}

	internal static string GetResourceKey(GraphicsUnitKind vrt)
	{
		return ((ResourceNames)PdfResourceRegistry.resourceNames[vrt]).boxl;
	}

	internal static string GetResourcePrefix(GraphicsUnitKind vrt)
	{
		return ((ResourceNames)PdfResourceRegistry.resourceNames[vrt]).boxm;
	}

	private static string GetFontKey(string familyName, FontStyle style, FontContext fontContext, bool b, bool i)
	{
		// Joins the family text, the Bold and Italic bits of style, the numeric context and one of
		// two markers each for b and i, so one family requested with different flags gets separate
		// fonts.
		return familyName + NumberFormatter.aped((int)(style & (FontStyle.Bold | FontStyle.Italic))) + NumberFormatter.aped((int)fontContext) + (b ? StringTable.xjd(-301460679) : StringTable.xjd(-301452475)) + (i ? StringTable.xjd(-301460679) : StringTable.xjd(-301452475));
	}

	[BoolFlagAttribute(true)]
	private SortedList GetResourceList(GraphicsUnitKind vrt)
	{
		bool flag = vrt == GraphicsUnitKind.Font;
		SortedList result;
		if (flag)
		{
			result = this.fonts;
		}
		else
		{
			bool flag2 = vrt == GraphicsUnitKind.Pattern;
			if (flag2)
			{
				result = this.patterns;
			}
			else
			{
				bool flag3 = vrt == GraphicsUnitKind.ExtGState;
				if (flag3)
				{
					result = this.extGStates;
				}
				else
				{
					bool flag4 = vrt == GraphicsUnitKind.XObject;
					if (flag4)
					{
						result = this.xObjects;
					}
					else
					{
						bool flag5 = vrt == GraphicsUnitKind.Shading;
						if (!flag5)
						{
							// Kinds other than the five listed throw a CellsException of type
							// InvalidData.
							throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301292916));
						}
						result = this.shadings;
					}
				}
			}
		}
		return result;
	}

	private static string GetHatchKey(HatchBrushWrapper brush)
	{
		// The key is hatch style, foreground ARGB and background ARGB joined by underscores, so
		// brushes that differ only in background color get separate patterns.
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(NumberFormatter.aped((int)brush.GetHatchStyle()));
		stringBuilder.Append('_');
		stringBuilder.Append(NumberFormatter.aped(brush.GetForegroundColor().ToArgb()));
		stringBuilder.Append('_');
		stringBuilder.Append(NumberFormatter.aped(brush.GetBackgroundColor().ToArgb()));
		return stringBuilder.ToString();
	}
}
