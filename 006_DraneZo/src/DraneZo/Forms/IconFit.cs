/*
 * Reads and writes a widget's icon-fit settings, which sit in a sub-dictionary of the widget's
 * characteristics entry. Both live in the widget's content dictionary. The scaling reason and
 * scaling mode are stored as names and mapped to and from enums by the four static converters. The
 * two leftover fractions share one two-element number array. Every property reads through
 * EnsureIconFitDictionary, which creates the icon-fit sub-dictionary when it is absent. So reading
 * a property can add an empty dictionary, and a setter also creates the characteristics entry
 * first.
 */
using System.Collections.Generic;

namespace DraneZo.Forms;

public sealed class IconFit
{
	/// <summary>
	/// The widget node whose content dictionary holds the characteristics entry; every property
	/// reads and writes through it.
	/// </summary>
	internal IElementNode2 Widget;

	public ScalingReason ScalingReason
	{
		get
		{
			// Without a characteristics entry the getter returns the default and creates nothing;
			// with one, EnsureIconFitDictionary may still add an empty icon-fit dictionary.
			if (Widget.GetContent().ContainsKey(StringTable2.GetString(734274843)))
			{
				EnsureIconFitDictionary();
				return NameToScalingReason(DictionaryValueReader.GetName(Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent(), StringTable2.GetString(734426794)));
			}
			return DraneZo.Forms.ScalingReason.Always;
		}
		set
		{
			SetName(StringTable2.GetString(734426794), ScalingReasonToName(value));
		}
	}

	public ScalingMode ScalingMode
	{
		get
		{
			if (Widget.GetContent().ContainsKey(StringTable2.GetString(734274843)))
			{
				EnsureIconFitDictionary();
				return NameToScalingMode(DictionaryValueReader.GetName(Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent(), StringTable2.GetString(734960278)));
			}
			return DraneZo.Forms.ScalingMode.Proportional;
		}
		set
		{
			SetName(StringTable2.GetString(734960278), ScalingModeToName(value));
		}
	}

	/// <summary>
	/// Defaults to 0.5 unless the stored array has exactly two entries; a one-element array also
	/// yields 0.5.
	/// </summary>
	public double LeftoverLeft
	{
		get
		{
			List<IDocumentNode> list = GetLeftoverArray();
			if (list == null || list.Count != 2)
			{
				return 0.5;
			}
			return list[0].GetItems().ToDouble();
		}
		set
		{
			// Goes through SetLeftover, which pads the array to two entries before replacing one
			// of them.
			SetLeftover(0, value);
		}
	}

	public double LeftoverBottom
	{
		get
		{
			List<IDocumentNode> list = GetLeftoverArray();
			if (list == null || list.Count != 2)
			{
				return 0.5;
			}
			return list[1].GetItems().ToDouble();
		}
		set
		{
			SetLeftover(1, value);
		}
	}

	public bool SpreadOnBorder
	{
		get
		{
			if (Widget.GetContent().ContainsKey(StringTable2.GetString(734274843)))
			{
				EnsureIconFitDictionary();
				return DictionaryValueReader.GetBoolean(Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent(), StringTable2.GetString(734426709), false);
			}
			return false;
		}
		set
		{
			EnsureIconFitDictionary();
			Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent().Set(StringTable2.GetString(734426709), (IDocumentNode)new PdfBoolean(value));
		}
	}

	internal IconFit(IElementNode2 widget)
	{
		Widget = widget;
	}

	/// <summary>
	/// Runs Annotations.Characteristics.EnsureCharacteristics on the widget and then requires the
	/// characteristics entry to be a dictionary, throwing otherwise. It adds an empty icon-fit
	/// dictionary when that key is missing, and throws when the key is present but its content is
	/// null.
	/// </summary>
	private void EnsureIconFitDictionary()
	{
		IPdfDictionary2 characteristics = null;
		Annotations.Characteristics.EnsureCharacteristics(Widget);
		IPdfDictionary2 found = Widget.GetContent()[StringTable2.GetString(734274843)] as IPdfDictionary2;
		characteristics = found;
		if (characteristics != null)
		{
			if (!characteristics.ContainsKey(StringTable2.GetString(734426787)))
			{
				characteristics.Add(StringTable2.GetString(734426787), (IDocumentNode)new DictionaryObject((IDataSource)Widget));
				return;
			}
			if (characteristics[StringTable2.GetString(734426787)].GetContent() == null)
			{
				throw new PdfException(StringTable2.GetString(734420769));
			}
			return;
		}
		throw new PdfException(StringTable2.GetString(734420123));
	}

	private void SetName(string key, string value)
	{
		EnsureIconFitDictionary();
		Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent().Set(key, (IDocumentNode)new NameValue(value));
	}

	private List<IDocumentNode> GetLeftoverArray()
	{
		if (Widget.GetContent().ContainsKey(StringTable2.GetString(734274843)))
		{
			EnsureIconFitDictionary();
			return DictionaryValueReader.GetArray(Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent(), StringTable2.GetString(734847984));
		}
		return null;
	}

	/// <summary>
	/// Works on the array in place. For example, with an empty array, setting index 1 to 0.3 first
	/// pads it to [0.5, 0.5], then removes position 1 and inserts 0.3, giving [0.5, 0.3].
	/// </summary>
	private void SetLeftover(int index, double value)
	{
		EnsureLeftoverArray();
		IPdfDictionary2 iconFit = Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent();
		// A shorter array is first padded with the 0.5 default, so both positions exist.
		while (iconFit[StringTable2.GetString(734847984)].GetOwner().Count() < 2)
		{
			iconFit[StringTable2.GetString(734847984)].GetOwner().Insert(new PdfNumber(0.5), iconFit[StringTable2.GetString(734847984)].GetOwner().Count());
		}
		if (iconFit[StringTable2.GetString(734847984)].GetOwner().Count() > index)
		{
			iconFit[StringTable2.GetString(734847984)].GetOwner().RemoveAt(index);
		}
		iconFit[StringTable2.GetString(734847984)].GetOwner().Insert(new PdfNumber(value), index);
	}

	/// <summary>
	/// Creates the icon-fit dictionary if needed, then adds an empty array under the leftover key
	/// only when that key is absent, so existing values survive.
	/// </summary>
	private void EnsureLeftoverArray()
	{
		EnsureIconFitDictionary();
		IPdfDictionary2 iconFit = Widget.GetContent()[StringTable2.GetString(734274843)].GetContent()[StringTable2.GetString(734426787)].GetContent();
		if (!iconFit.ContainsKey(StringTable2.GetString(734847984)))
		{
			iconFit.Add(StringTable2.GetString(734847984), (IDocumentNode)new ArrayObject((IDataSource)Widget));
		}
	}

	/// <summary>
	/// Returns IconIsBigger, IconIsSmaller or Never for their three names; any other name,
	/// including null, falls through to Always.
	/// </summary>
	public static ScalingReason NameToScalingReason(string reason)
	{
		if (!(reason == StringTable2.GetString(734847984)))
		{
			if (!(reason == StringTable2.GetString(734847673)))
			{
				if (!(reason == StringTable2.GetString(734960278)))
				{
					if (reason == StringTable2.GetString(734960382))
					{
						return ScalingReason.Never;
					}
					return ScalingReason.Always;
				}
				return ScalingReason.IconIsSmaller;
			}
			return ScalingReason.IconIsBigger;
		}
		return ScalingReason.Always;
	}

	/// <summary>
	/// Out-of-range enum values are written with the same name as Always.
	/// </summary>
	public static string ScalingReasonToName(ScalingReason reason)
	{
		return reason switch
		{
			ScalingReason.Always => StringTable2.GetString(734847984), 
			ScalingReason.IconIsBigger => StringTable2.GetString(734847673), 
			ScalingReason.IconIsSmaller => StringTable2.GetString(734960278), 
			ScalingReason.Never => StringTable2.GetString(734960382), 
			_ => StringTable2.GetString(734847984), 
		};
	}

	/// <summary>
	/// Only the name written for Anamorphic maps back to Anamorphic; every other name, and null,
	/// reads as Proportional.
	/// </summary>
	public static ScalingMode NameToScalingMode(string mode)
	{
		if (!(mode == StringTable2.GetString(734847984)))
		{
			return ScalingMode.Proportional;
		}
		return ScalingMode.Anamorphic;
	}

	public static string ScalingModeToName(ScalingMode mode)
	{
		string result = (mode == ScalingMode.Anamorphic) ? StringTable2.GetString(734847984) : StringTable2.GetString(734847665);
		return result;
	}
}
