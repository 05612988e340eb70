/*
 * Holds a set of conversion options as plain fields, each exposed through a get/set property that
 * adds no logic of its own. The constructor and the DefaultValueAttribute on each property give
 * the same starting value, so an untouched object reports every option at its default. Serializers
 * that honour DefaultValueAttribute, XmlSerializer among them, leave out a property whose value
 * equals that default. A second, empty attribute class marks method parameters.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;


/// <summary>
/// Each private field backs exactly one public property of the same name, and the class keeps no
/// other state, so copying all properties copies the whole object.
/// </summary>
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class EML2PDF {
    
    /// <summary>
    /// Stored on its own: setting this flag does not change or clear the four margin values below,
    /// and they keep their values while it is false.
    /// </summary>
    private bool enableMarginField;
    
    /// <summary>
    /// Decimal rather than double, so a value such as 3.175 is held exactly and is written back
    /// unchanged.
    /// </summary>
    private decimal leftMarginField;
    
    private decimal rightMarginField;
    
    private decimal topMarginField;
    
    private decimal bottomMarginField;
    
    /// <summary>
    /// Kept with the margins as a decimal of the same kind, default 1.3.
    /// </summary>
    private decimal pgNmDistFromHeaderField;
    
    /// <summary>
    /// A plain int with no range check; any value is accepted and returned unchanged.
    /// </summary>
    private int resizeLargeImagesField;
    
    private bool fitTableWidthToPageField;

    private bool fixedColumnWidthsField;

    /// <summary>
    /// Defaults to -1. The setter accepts any int, negative values included.
    /// </summary>
    private int paperOrientationField;
    
    private bool disableVMLSupportField;
    
    private bool enableFontSizeField;
    
    private int fontSizeField;
    
    /// <summary>
    /// Both the constructor and the attribute start this at the empty string rather than null, so
    /// reading it on a new object never gives null.
    /// </summary>
    private string dateFormatField;
    
    private bool enableFontTypeField;
    
    private string fontTypeField;
    
    private bool removeRedundantObjectsField;
    
    private bool fitTablesToWindowField;
    
    private bool preserveOriginalDateField;
    
    /// <summary>
    /// Every value set here must match the DefaultValueAttribute on the matching property.
    /// Otherwise a serializer that skips default-valued properties writes nothing, and reading the
    /// data back through this constructor gives a different value than was saved.
    /// </summary>
    public EML2PDF() {
        this.enableMarginField = false;
        // The decimal(lo, mid, hi, isNegative, scale) constructor gives 3175 divided by 10^3,
        // which is 3.175, the value named in the LeftMargin and RightMargin attributes.
        this.leftMarginField = ((decimal)(new decimal(3175, 0, 0, false, ((byte)(3)))));
        this.rightMarginField = ((decimal)(new decimal(3175, 0, 0, false, ((byte)(3)))));
        // 254 with scale 2 gives 2.54, the default for the top and bottom margins.
        this.topMarginField = ((decimal)(new decimal(254, 0, 0, false, ((byte)(2)))));
        this.bottomMarginField = ((decimal)(new decimal(254, 0, 0, false, ((byte)(2)))));
        // 13 with scale 1 gives 1.3.
        this.pgNmDistFromHeaderField = ((decimal)(new decimal(13, 0, 0, false, ((byte)(1)))));
        this.resizeLargeImagesField = 2;
        this.fitTableWidthToPageField = true;
        this.fixedColumnWidthsField = false;
        this.paperOrientationField = -1;
        this.disableVMLSupportField = false;
        this.enableFontSizeField = false;
        this.fontSizeField = 12;
        this.dateFormatField = "";
        this.enableFontTypeField = false;
        this.fontTypeField = "Arial Unicode MS";
        this.removeRedundantObjectsField = false;
        this.fitTablesToWindowField = false;
        this.preserveOriginalDateField = false;
    }

    [DefaultValueAttribute(false)]
    public bool EnableMargin {
        get {
            return this.enableMarginField;
        }
        set {
            this.enableMarginField = value;
        }
    }
    
    /// <summary>
    /// The (Type, string) form of DefaultValueAttribute turns the text into a decimal through the
    /// type's converter using the invariant culture, so "3.175" means the same on every machine
    /// locale.
    /// </summary>
    [DefaultValueAttribute(typeof(decimal), "3.175")]
    public decimal LeftMargin {
        get {
            return this.leftMarginField;
        }
        set {
            this.leftMarginField = value;
        }
    }
    
    [DefaultValueAttribute(typeof(decimal), "3.175")]
    public decimal RightMargin {
        get {
            return this.rightMarginField;
        }
        set {
            this.rightMarginField = value;
        }
    }
    
    [DefaultValueAttribute(typeof(decimal), "2.54")]
    public decimal TopMargin {
        get {
            return this.topMarginField;
        }
        set {
            this.topMarginField = value;
        }
    }
    
    [DefaultValueAttribute(typeof(decimal), "2.54")]
    public decimal BottomMargin {
        get {
            return this.bottomMarginField;
        }
        set {
            this.bottomMarginField = value;
        }
    }
    
    [DefaultValueAttribute(typeof(decimal), "1.3")]
    public decimal PgNmDistFromHeader {
        get {
            return this.pgNmDistFromHeaderField;
        }
        set {
            this.pgNmDistFromHeaderField = value;
        }
    }

    [DefaultValueAttribute(2)]
    public int ResizeLargeImages {
        get {
            return this.resizeLargeImagesField;
        }
        set {
            this.resizeLargeImagesField = value;
        }
    }

    [DefaultValueAttribute(true)]
    public bool FitTableWidthToPage {
        get {
            return this.fitTableWidthToPageField;
        }
        set {
            this.fitTableWidthToPageField = value;
        }
    }

    [DefaultValueAttribute(false)]
    public bool FixedColumnWidths {
        get {
            return this.fixedColumnWidthsField;
        }
        set {
            this.fixedColumnWidthsField = value;
        }
    }

    [DefaultValueAttribute(-1)]
    public int PaperOrientation {
        get {
            return this.paperOrientationField;
        }
        set {
            this.paperOrientationField = value;
        }
    }

    [DefaultValueAttribute(false)]
    public bool DisableVMLSupport {
        get {
            return this.disableVMLSupportField;
        }
        set {
            this.disableVMLSupportField = value;
        }
    }

    [DefaultValueAttribute(false)]
    public bool EnableFontSize {
        get {
            return this.enableFontSizeField;
        }
        set {
            this.enableFontSizeField = value;
        }
    }

    [DefaultValueAttribute(12)]
    public int FontSize {
        get {
            return this.fontSizeField;
        }
        set {
            this.fontSizeField = value;
        }
    }

    [DefaultValueAttribute("")]
    public string DateFormat {
        get {
            return this.dateFormatField;
        }
        set {
            this.dateFormatField = value;
        }
    }

    [DefaultValueAttribute(false)]
    public bool EnableFontType {
        get {
            return this.enableFontTypeField;
        }
        set {
            this.enableFontTypeField = value;
        }
    }

    [DefaultValueAttribute("Arial Unicode MS")]
    public string FontType {
        get {
            return this.fontTypeField;
        }
        set {
            this.fontTypeField = value;
        }
    }

    [DefaultValueAttribute(false)]
    public bool RemoveRedundantObjects {
        get {
            return this.removeRedundantObjectsField;
        }
        set {
            this.removeRedundantObjectsField = value;
        }
    }

    [DefaultValueAttribute(false)]
    public bool FitTablesToWindow {
        get {
            return this.fitTablesToWindowField;
        }
        set {
            this.fitTablesToWindowField = value;
        }
    }

    [DefaultValueAttribute(false)]
    public bool PreserveOriginalDate {
        get {
            return this.preserveOriginalDateField;
        }
        set {
            this.preserveOriginalDateField = value;
        }
    }
}

/// <summary>
/// AttributeUsage limits this attribute to parameters. It has no members, so the only thing it can
/// tell is whether a parameter carries it.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Parameter)]
public class OptionalAttribute : System.Attribute
{
    /// <summary>
    /// Takes no arguments, so applying the attribute needs no values.
    /// </summary>
    public OptionalAttribute()
    {
    }
}
