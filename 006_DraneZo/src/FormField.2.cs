/*
 * Holds the settings of one form field as a flat set of read/write properties with no logic of
 * their own, plus a child list and a radio-button link kept through get/set methods. Nullable
 * members such as FieldType, Flags, OnPage or MaxLen can report that a value was never set, while
 * plain int and bool members fall back to 0 and false. Strings such as Rectangle and Color are
 * stored as given and are not parsed here. Arrays and the child list are stored by reference, so a
 * caller that changes an array it passed in or read back also changes this field.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Forms;

internal sealed class FormField
{
	/// <summary>
	/// Null means no kind has been assigned.
	/// </summary>
	private FieldKind? fieldType;

	private AcroFormInfo acroFormData;

	/// <summary>
	/// Defaults to 0, so an unset value looks the same as an explicit 0.
	/// </summary>
	private int pageIndex;

	private string rectangle;

	private string contents;

	/// <summary>
	/// Separate from the nullable onPage; setting one does not change the other.
	/// </summary>
	private bool pageRef;

	private bool? onPage;

	private string name;

	private string modified;

	/// <summary>
	/// Kept apart from fieldFlags; the two are read and written independently.
	/// </summary>
	private uint? flags;

	private AppearanceData appearance;

	private string activeState;

	/// <summary>
	/// The array reference is held as given, with no length or content checks.
	/// </summary>
	private int[] border;

	private int[] borderDash;

	private string color;

	private HighlightingMode? highlightingMode;

	private AnnotationCharacteristics characteristics;

	private BorderStyleInfo borderStyle;

	private string partialName;

	private string alternateName;

	private string mappingName;

	private uint? fieldFlags;

	private string value;

	private string defaultValue;

	private string defaultAppearance;

	private Justification? justification;

	private string defaultStyle;

	private string richTextValue;

	private BarcodeInfo barcodeData;

	private string[] options;

	private int? maxLen;

	private string dateFormat;

	private string allowedChars;

	private int? topIndex;

	private int[] indexes;

	/// <summary>
	/// Null until assigned; children are FormField objects too, so fields can form a tree, and
	/// nothing here checks for a field listed under itself.
	/// </summary>
	private List<FormField> childFields;

	private RadioButtonField radioButton;

	public FieldKind? FieldType
	{
		get
		{
			return fieldType;
		}
		set
		{
			fieldType = value;
		}
	}

	public AcroFormInfo AcroFormData
	{
		get
		{
			return acroFormData;
		}
		set
		{
			acroFormData = value;
		}
	}

	public int PageIndex
	{
		get
		{
			return pageIndex;
		}
		set
		{
			pageIndex = value;
		}
	}

	public string Rectangle
	{
		get
		{
			return rectangle;
		}
		set
		{
			rectangle = value;
		}
	}

	public string Contents
	{
		get
		{
			return contents;
		}
		set
		{
			contents = value;
		}
	}

	public bool PageRef
	{
		get
		{
			return pageRef;
		}
		set
		{
			pageRef = value;
		}
	}

	public bool? OnPage
	{
		get
		{
			return onPage;
		}
		set
		{
			onPage = value;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public string Modified
	{
		get
		{
			return modified;
		}
		set
		{
			modified = value;
		}
	}

	public uint? Flags
	{
		get
		{
			return flags;
		}
		set
		{
			flags = value;
		}
	}

	public AppearanceData Appearance
	{
		get
		{
			return appearance;
		}
		set
		{
			appearance = value;
		}
	}

	public string ActiveState
	{
		get
		{
			return activeState;
		}
		set
		{
			activeState = value;
		}
	}

	public int[] Border
	{
		get
		{
			return border;
		}
		set
		{
			border = value;
		}
	}

	public int[] BorderDash
	{
		get
		{
			return borderDash;
		}
		set
		{
			borderDash = value;
		}
	}

	public string Color
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
		}
	}

	public HighlightingMode? HighlightingMode
	{
		get
		{
			return highlightingMode;
		}
		set
		{
			highlightingMode = value;
		}
	}

	public AnnotationCharacteristics Characteristics
	{
		get
		{
			return characteristics;
		}
		set
		{
			characteristics = value;
		}
	}

	public BorderStyleInfo BorderStyle
	{
		get
		{
			return borderStyle;
		}
		set
		{
			borderStyle = value;
		}
	}

	public string PartialName
	{
		get
		{
			return partialName;
		}
		set
		{
			partialName = value;
		}
	}

	public string AlternateName
	{
		get
		{
			return alternateName;
		}
		set
		{
			alternateName = value;
		}
	}

	public string MappingName
	{
		get
		{
			return mappingName;
		}
		set
		{
			mappingName = value;
		}
	}

	public uint? FieldFlags
	{
		get
		{
			return fieldFlags;
		}
		set
		{
			fieldFlags = value;
		}
	}

	public string Value
	{
		get
		{
			return this.value;
		}
		set
		{
			// this.value names the field; the plain value here is the setter's argument.
			this.value = value;
		}
	}

	public string DefaultValue
	{
		get
		{
			return defaultValue;
		}
		set
		{
			defaultValue = value;
		}
	}

	public string DefaultAppearance
	{
		get
		{
			return defaultAppearance;
		}
		set
		{
			defaultAppearance = value;
		}
	}

	public Justification? Justification
	{
		get
		{
			return justification;
		}
		set
		{
			justification = value;
		}
	}

	public string DefaultStyle
	{
		get
		{
			return defaultStyle;
		}
		set
		{
			defaultStyle = value;
		}
	}

	public string RichTextValue
	{
		get
		{
			return richTextValue;
		}
		set
		{
			richTextValue = value;
		}
	}

	public BarcodeInfo BarcodeData
	{
		get
		{
			return barcodeData;
		}
		set
		{
			barcodeData = value;
		}
	}

	public string[] Options
	{
		get
		{
			return options;
		}
		set
		{
			options = value;
		}
	}

	public int? MaxLen
	{
		get
		{
			return maxLen;
		}
		set
		{
			maxLen = value;
		}
	}

	public string DateFormat
	{
		get
		{
			return dateFormat;
		}
		set
		{
			dateFormat = value;
		}
	}

	public string AllowedChars
	{
		get
		{
			return allowedChars;
		}
		set
		{
			allowedChars = value;
		}
	}

	public int? TopIndex
	{
		get
		{
			return topIndex;
		}
		set
		{
			topIndex = value;
		}
	}

	public int[] Indexes
	{
		get
		{
			return indexes;
		}
		set
		{
			indexes = value;
		}
	}

	public List<FormField> ChildFields
	{
		get
		{
			return childFields;
		}
		set
		{
			childFields = value;
		}
	}

	/// <summary>
	/// Exposed through internal methods rather than a property; null until SetRadioButton is
	/// called.
	/// </summary>
	internal RadioButtonField GetRadioButton()
	{
		return radioButton;
	}

	internal void SetRadioButton(RadioButtonField radioButton)
	{
		this.radioButton = radioButton;
	}
}
