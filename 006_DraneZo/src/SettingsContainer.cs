/*
 * Holds raster image settings and exposes them as block children. GetGlyphs lists every field as a
 * named node in a fixed order, converting mode to a name through ModeConverter2. GetTables is
 * always empty. Only some fields have accessors here. The others appear in the node list with
 * whatever values they hold.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed partial class SettingsContainer : IBlockProvider
{
	private kns inputOne;

	private kns inputTwo;

	private TokenTypes angle;

	private TokenTypes yAngle;

	/// <summary>
	/// Mode is the only field given an explicit starting value.
	/// </summary>
	private ImageMode mode = ImageMode.Default;

	private NamedValueSource3 layout;

	private gdt palette;

	private cdr contrast;

	private aagl clipRegion;

	private pvm height;

	private AttributeList4 xResolution;

	private jco font;

	private OptionFlag compression;

	private ResourceAttributeProvider image;

	private OptionFlag colorImportanceIndicator;

	private OptionFlag padding;

	private njq paletteEntries;

	private OptionFlag grayScaleFactor;

	private OptionFlag darknessFactorFlag;

	private nzx rasterImaging;

	internal kns GetInputOne()
	{
		return inputOne;
	}

	internal void SetInputOne(kns value)
	{
		inputOne = value;
	}

	internal kns GetInputTwo()
	{
		return inputTwo;
	}

	internal void SetInputTwo(kns value)
	{
		inputTwo = value;
	}

	internal NamedValueSource3 GetLayout()
	{
		return layout;
	}

	internal void SetLayout(NamedValueSource3 value)
	{
		layout = value;
	}

	internal gdt GetPalette()
	{
		return palette;
	}

	internal void SetPalette(gdt value)
	{
		palette = value;
	}

	internal aagl GetClipRegion()
	{
		return clipRegion;
	}

	internal void SetClipRegion(aagl value)
	{
		clipRegion = value;
	}

	internal jco GetFont()
	{
		return font;
	}

	internal void SetFont(jco value)
	{
		font = value;
	}

	internal ResourceAttributeProvider GetImage()
	{
		return image;
	}

	internal void SetImage(ResourceAttributeProvider value)
	{
		image = value;
	}

	internal OptionFlag GetPadding()
	{
		return padding;
	}

	internal void SetPadding(OptionFlag value)
	{
		padding = value;
	}

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}

	public ChildNode[] GetGlyphs()
	{
		// Nodes are added unconditionally, so the result always has twenty entries in this order,
		// including nodes for fields that were never set.
		var list = new List<ChildNode>();
		list.Add(new ChildNode("X", inputOne));
		list.Add(new ChildNode("Y", inputTwo));
		list.Add(new ChildNode("Angle", angle));
		list.Add(new ChildNode("YAngle", yAngle));
		list.Add(new ChildNode("Mode", ModeConverter2.ToName(mode)));
		// Node names do not follow the field names. Layout is listed as HPEL, palette as VPEL,
		// clipRegion as Width, font as YResolution, image as ColorMap and padding as DataSource.
		// Pick setters by this list.
		list.Add(new ChildNode("HPEL", layout));
		list.Add(new ChildNode("VPEL", palette));
		list.Add(new ChildNode("Contrast", contrast));
		list.Add(new ChildNode("Width", clipRegion));
		list.Add(new ChildNode("Height", height));
		list.Add(new ChildNode("XResolution", xResolution));
		list.Add(new ChildNode("YResolution", font));
		list.Add(new ChildNode("Compression", compression));
		list.Add(new ChildNode("ColorMap", image));
		list.Add(new ChildNode("ColorImportanceIndicator", colorImportanceIndicator));
		list.Add(new ChildNode("DataSource", padding));
		list.Add(new ChildNode("Palette", paletteEntries));
		list.Add(new ChildNode("GrayScaleFactor", grayScaleFactor));
		list.Add(new ChildNode("DarknessFactorFlag", darknessFactorFlag));
		list.Add(new ChildNode("RasterImaging", rasterImaging));
		return list.ToArray();
	}
}
