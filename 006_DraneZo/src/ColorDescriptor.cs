/*
 * Builds color descriptors from a parsed item array whose first element, a NamedKey, selects the
 * kind. Create compares that name with looked-up strings. One name gives an indexed ColorPalette5,
 * two others give NamedColorValue or NamedColorList, and names containing a further string need a
 * ConfigSection and give a ShadingBase, either a CalibratedRgbConverter or a
 * ColorTransformFunction. ParseColorSpace maps a color-space name to a ColorSpace2 in every
 * branch. Create returns null when no color-space name can be found and throws ArgumentException
 * for any other kind name.
 */
using System;
using System.Drawing;
#pragma warning disable CS1574,CS1584
internal abstract class ColorDescriptor
{
	protected ColorSpace2 ColorSpace;

	/// <summary>
	/// Set only by the three-argument constructor; HasSource reports whether it was given.
	/// </summary>
	protected ValueList3 Source;

	protected int BitDepth;

	protected BlockSolver Solver;

	public abstract object CreateInstance();

	public ColorDescriptor(ColorSpace2 A_1)
	{
		this.ColorSpace = A_1;
	}

	public ColorDescriptor(ColorSpace2 A_1, ValueList3 A_2, int A_3)
	{
		this.ColorSpace = A_1;
		this.Source = A_2;
		this.BitDepth = A_3;
	}

	public ColorSpace2 GetColorSpace()
	{
		return this.ColorSpace;
	}

	public bool HasSource()
	{
		return this.Source != null;
	}

	public ValueList3 GetSource()
	{
		return this.Source;
	}

	/// <summary>
	/// Elements are read by position, and what A_0[1] to A_0[3] hold differs per branch: for the
	/// palette they are color space, highest index and data, and for the named kinds they are
	/// names, color space and values.
	/// </summary>
	public static ColorDescriptor Create(DocumentItem[] A_0)
	{
		ColorDescriptor result;
		string text;
		if (!(A_0[0] is NamedKey))
		{
			throw new ArgumentException(StringTable5.Lookup(-844234110));
		}
		text = ((NamedKey)A_0[0]).Name();
		if (text.Equals(StringTable5.Lookup(-845087210)))
		{
			string text2 = null;
			// The color-space name may be given directly or as the first NamedKey of a list; any
			// other shape leaves it null and Create returns null.
			if (A_0[1] is NamedKey)
			{
				text2 = ((NamedKey)A_0[1]).Name();
			}
			else if (A_0[1] is ValueList3)
			{
				ValueList3 list = A_0[1] as ValueList3;
				if (list != null && list.Size() > 0 && list.GetItem(0) is NamedKey)
				{
					text2 = ((NamedKey)list.GetItem(0)).Name();
				}
			}
			if (text2 == null)
			{
				return null;
			}
			ColorSpace2 colorSpace = ParseColorSpace(text2);
			// The stored integer is the highest index, so one is added to get the entry count: a
			// value of 255 gives 256 entries.
			int num = ((IntegerValue)A_0[2]).GetInt() + 1;
			DocumentItem lookup = A_0[3];
			// Inline text data is decoded into Color values here; otherwise the list is passed on
			// together with the token class of the color-space name.
			if (lookup is TextSegment6)
			{
				Color[] array = ReadColors(lookup as TextSegment6, num);
				result = new ColorPalette5(colorSpace, num, array);
			}
			else
			{
				int num2 = ColorConvert.ClassifyToken(text2);
				result = new ColorPalette5(colorSpace, num, (ValueList3)lookup, num2);
			}
		}
		else
		{
			if (!text.Equals(StringTable5.Lookup(-845035431)) && !text.Equals(StringTable5.Lookup(-845035433)))
			{
				if (text.Contains(StringTable5.Lookup(-845023365)))
				{
					// Every shading name must come with a ConfigSection as the second element, and
					// this is checked before the cast below.
					if (A_0.Length < 2 || A_0[1] == null || !(A_0[1] is ConfigSection))
					{
						throw new ArgumentException(StringTable5.Lookup(-844234072));
					}
					ConfigSection section = (ConfigSection)A_0[1];
					if (text.Equals(StringTable5.Lookup(-845028710)) || text.Equals(StringTable5.Lookup(-845028726)))
					{
						string text2 = section.GetText(StringTable5.Lookup(-845037446));
						// Without a color-space entry the defaults are RGB with a class value of
						// 3.
						ColorSpace2 colorSpace = ColorSpace2.RGB;
						int num3 = 3;
						if (text2 != null)
						{
							colorSpace = ParseColorSpace(text2);
							num3 = ColorConvert.ClassifyToken(text2);
						}
						ValueList3 list3 = section.GetList(StringTable5.Lookup(-844233857));
						ValueList3 list4 = section.GetList(StringTable5.Lookup(-844233984));
						ValueList3 list5 = section.GetList(StringTable5.Lookup(-844233968));
						ValueList3 values = section.GetList(StringTable5.Lookup(-844233952));
						// This list is the only required entry; every other list is applied only
						// when present.
						if (values == null)
						{
							throw new ArgumentException(StringTable5.Lookup(-844233921));
						}
						ValueList3 list6 = section.GetList(StringTable5.Lookup(-844233734));
						ShadingBase shading = null;
						if (text.Equals(StringTable5.Lookup(-845028710)))
						{
							ValueList3 list7 = section.GetList(StringTable5.Lookup(-844233847));
							ValueList3 list8 = section.GetList(StringTable5.Lookup(-844233830));
							ValueList3 list9 = section.GetList(StringTable5.Lookup(-844233814));
							CalibratedRgbConverter converter = new CalibratedRgbConverter(colorSpace, num3, values);
							if (list7 != null)
							{
								converter.SetSourceMatrix(list7);
							}
							if (list8 != null)
							{
								converter.SetOffsetMatrix(list8);
							}
							if (list9 != null)
							{
								converter.SetConversionMatrix(list9);
							}
							shading = converter;
						}
						else
						{
							ValueList3 list10 = section.GetList(StringTable5.Lookup(-844233798));
							ValueList3 list11 = section.GetList(StringTable5.Lookup(-844231603));
							ValueList3 list12 = section.GetList(StringTable5.Lookup(-844231585));
							ColorTransformFunction function = new ColorTransformFunction(colorSpace, num3, values);
							if (list10 != null)
							{
								function.SetInput(list10);
							}
							if (list11 != null)
							{
								function.SetModifier(list11);
							}
							if (list12 != null)
							{
								function.SetCoefficients(list12);
							}
							shading = function;
						}
						// These four setters belong to ShadingBase and run for both subtypes after
						// the subtype's own settings.
						if (list3 != null)
						{
							shading.SetFirstFunction(list3);
						}
						if (list4 != null)
						{
							shading.SetSecondFunction(list4);
						}
						if (list5 != null)
						{
							shading.SetThirdFunction(list5);
						}
						if (list6 != null)
						{
							shading.SetFifthFunction(list6);
						}
						return shading;
					}
					// Names that contain the marker but match neither shading name are rejected
					// with the name in the message, the same as unknown names below.
					throw new ArgumentException(StringTable5.Lookup(-844231583) + text + StringTable5.Lookup(-844231553));
				}
				throw new ArgumentException(StringTable5.Lookup(-844231583) + text + StringTable5.Lookup(-844231553));
			}
			string text13 = null;
			// The color-space name is taken from a NamedKey, a text segment, or the first item of
			// a list, checked in that order.
			if (A_0[2] is NamedKey)
			{
				text13 = ((NamedKey)A_0[2]).Name();
			}
			else if (A_0[2] is TextSegment6)
			{
				text13 = ((TextSegment6)A_0[2]).GetString();
			}
			else if (A_0[2] is ValueList3)
			{
				ValueList3 list2 = (ValueList3)A_0[2];
				DocumentItem item = list2.GetItem(0);
				if (item is NamedKey)
				{
					text13 = ((NamedKey)item).Name();
				}
				else if (item is TextSegment6)
				{
					text13 = ((TextSegment6)item).GetString();
				}
			}
			if (text13 == null)
			{
				return null;
			}
			ColorSpace2 colorSpace2 = ParseColorSpace(text13);
			ValueList3 values2 = (ValueList3)A_0[3];
			string value;
			// The single-name kind reads one name from A_0[1], which stays null when it is neither
			// a NamedKey nor text.
			if (text.Equals(StringTable5.Lookup(-845035431)))
			{
				value = null;
				if (A_0[1] is NamedKey)
				{
					value = ((NamedKey)A_0[1]).Name();
				}
				else if (A_0[1] is TextSegment6)
				{
					value = ((TextSegment6)A_0[1]).GetString();
				}
				int num4 = ColorConvert.ClassifyToken(colorSpace2.ToString());
				result = new NamedColorValue(colorSpace2, value, values2, num4);
			}
			else if (text.Equals(StringTable5.Lookup(-845035433)))
			{
				ValueList3 names = (ValueList3)A_0[1];
				// Each list item becomes one name, and items of other types leave their slot null,
				// so the array length always equals the list size.
				string[] array2 = new string[names.Size()];
				for (int i = 0; i < names.Size(); i++)
				{
					DocumentItem item = names.GetItem(i);
					if (item is NamedKey)
					{
						array2[i] = ((NamedKey)item).Name();
					}
					else if (item is TextSegment6)
					{
						array2[i] = ((TextSegment6)item).GetString();
					}
				}
				int num5 = ColorConvert.ClassifyToken(colorSpace2.ToString());
				result = new NamedColorList(colorSpace2, array2, values2, num5);
			}
			else
			{
				result = null;
			}
		}
		return result;
	}

	/// <summary>
	/// Substring checks run in order, so a name containing both markers maps to CMYK, and a name
	/// containing neither falls back to RGB.
	/// </summary>
	protected static ColorSpace2 ParseColorSpace(string A_0)
	{
		if (A_0.Contains(StringTable5.Lookup(-844685094)))
		{
			return ColorSpace2.CMYK;
		}
		if (A_0.Contains(StringTable5.Lookup(-844685079)))
		{
			return ColorSpace2.GRAY;
		}
		return ColorSpace2.RGB;
	}

	/// <summary>
	/// Reads A_1 entries, each from three successive GetVersion calls used as red, green and blue,
	/// so two entries consume six values; Color.FromArgb throws ArgumentException if any value is
	/// outside 0 to 255.
	/// </summary>
	private static Color[] ReadColors(TextSegment6 A_0, int A_1)
	{
		Color[] array = new Color[A_1];
		int i = 0;
		while (i < A_1)
		{
			int r = A_0.GetVersion();
			int g = A_0.GetVersion();
			int b = A_0.GetVersion();
			array[i] = Color.FromArgb(r, g, b);
			i++;
		}
		return array;
	}
}
