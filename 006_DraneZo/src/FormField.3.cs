using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Security;
using DraneZo.Annotations;
using DraneZo.Forms;

/// <summary>
/// This internal class manages the form field. Form fields are widgets which contain the data entered by user. You can also handle multiple widgets per field or
/// even hierarchical relationships between fields.
/// </summary>
internal sealed class FormField
{
    /// <summary>
    /// Gets and sets the field type.
    /// </summary>
    public FieldKind? FieldType { get; set; }
    /// <summary>
    /// Gets and sets AcroForm data.
    /// </summary>
    public AcroFormInfo AcroFormData { get; set; }

    /// <summary>
    /// Gets and sets the page index.
    /// </summary>
    public int PageIndex { get; set; }

    /// <summary>
    /// Gets and sets the rectangle specifying the location of the widget annotation on the page.
    /// </summary>
    public string Rectangle { get; set; }

    /// <summary>
    /// Gets and sets the contents.
    /// </summary>
    public string Contents { get; set; }

    /// <summary>
    /// Gets and sets the page reference flag.
    /// </summary>
    public bool PageRef { get; set; }

    /// <summary>
    /// Gets and sets whether on page.
    /// </summary>
    public bool? OnPage { get; set; }

    /// <summary>
    /// Gets and sets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets and sets the Date which the annotation was last modified.
    /// </summary>
    public string Modified { get; set; }

    /// <summary>
    /// Gets and sets annotation flags.
    /// </summary>
    public uint? Flags { get; set; }

    /// <summary>
    /// Gets and sets the appearance.
    /// </summary>
    public AppearanceStream Appearance { get; set; }

    /// <summary>
    /// Gets and sets active state.
    /// </summary>
    public string ActiveState { get; set; }
    /// <summary>
    /// Gets and sets border.
    /// </summary>
    public int[] Border { get; set; }

    /// <summary>
    /// Gets and sets Border dash
    /// </summary>
    public int[] BorderDash { get; set; }

    /// <summary>
    /// Gets & Sets the color.
    /// </summary>
    public string Color { get; set; }


    /// <summary>
    /// Gets and sets the HighlightingMode.
    /// </summary>
    public HighlightingMode? HighlightingMode { get; set; }

    /// <summary>
    /// Gets and sets the characteristics of the field's widget.
    /// </summary>
    public FieldCharacteristics Characteristics { get; set; }

    /// <summary>
    /// Gets and sets border style
    /// </summary>
    public BorderStyleInfo BorderStyle { get; set; }

    /// <summary>
    /// Gets and sets partial name
    /// </summary>
    public string PartialName { get; set; }

    /// <summary>
    /// Alternate field name to be used in place of the actual field name.
    /// </summary>
    public string AlternateName { get; set; }
    /// <summary>
    /// Mapping name to be used when exporting interactive form field data from the document.
    /// </summary>
    public string MappingName { get; set; }

    /// <summary>
    /// Gets & Sets the field flags.
    /// </summary>
    public uint? FieldFlags { get; set; }


    /// <summary>
    /// Gets and sets the value.
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Gets and sets the default value.
    /// </summary>
    public string DefaultValue { get; set; }

    /// <summary>
    /// Gets and sets the default appearance.
    /// </summary>
    public string DefaultAppearance { get; set; }

    /// <summary>
    /// Gets and sets the justification to be used in displaying the annotation’s text.
    /// </summary>
    public Justification? Justification { get; set; }

    /// <summary>
    /// Gets and sets the default style string.
    /// </summary>
    public string DefaultStyle { get; set; }

    /// <summary>
    /// Gets and sets the value of the field as a rich text string.
    /// </summary>
    public string RichTextValue { get; set; }

    /// <summary>
    /// Gets and sets the value related to Barcodes properties.
    /// </summary>
    public BarcodeInfo BarcodeData { get; set; }

    /// <summary>
    /// Gets and sets options.
    /// </summary>
    public string[] Options { get; set; }

    /// <summary>
    /// Gets and sets the maximum length of the field’s text, in characters.
    /// </summary>
    public int? MaxLen { get; set; }

    /// <summary>
    /// Gets and sets the date format.
    /// </summary>
    public string DateFormat { get; set; }

    /// <summary>
    /// Gets and sets the allowed characters.
    /// </summary>
    public string AllowedChars { get; set; }

    /// <summary>
    /// Gets and sets the top index of list box.
    /// </summary>
    public int? TopIndex { get; set; }

    /// <summary>
    /// Gets and sets the indexes.
    /// </summary>
    public int[] Indexes { get; set; }

    /// <summary>
    /// Gets and sets the child fields.
    /// </summary>
    public List<FormField> ChildFields { get; set; }

    /// <summary>
    /// Unlike the other members, this is a private field reached through a get and a set method. It
    /// stays null until SetRadioButtonField is called, so callers of GetRadioButtonField must allow
    /// for null.
    /// </summary>
    private RadioButtonField radioButtonField;
    internal RadioButtonField GetRadioButtonField()
    {
        return radioButtonField;
    }

    /// <summary>
    /// Stores the reference exactly as given. A later call replaces it, and passing null clears it.
    /// Nothing here checks that it agrees with FieldType.
    /// </summary>
    internal void SetRadioButtonField(RadioButtonField radioButtonField)
    {
        this.radioButtonField = radioButtonField;
    }
}
