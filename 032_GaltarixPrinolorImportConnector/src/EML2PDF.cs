using System.Xml.Serialization;
using System;
using System.Diagnostics;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class EML2PDF {
    
    private bool enableMarginField;
    
    private decimal leftMarginField;
    
    private decimal rightMarginField;
    
    private decimal topMarginField;
    
    private decimal bottomMarginField;
    
    private decimal pgNmDistFromHeaderField;
    
    private int resizeLargeImagesField;
    
    private bool fitTableWidthToPageField;
    
    private bool fixedColumnWidthsField;
    
    private int paperOrientationField;

    private bool disableVMLSupportField;

    private bool enableFontSizeField;

    private int fontSizeField;
    
    private string dateFormatField;
    
    private bool enableFontTypeField;
    
    private string fontTypeField;
    
    private bool removeRedundantObjectsField;
    
    private bool fitTablesToWindowField;
    
    private bool preserveOriginalDateField;
    
    public EML2PDF() {
        this.enableMarginField = false;
        this.leftMarginField = 3.175M;
        this.rightMarginField = 3.175M;
        this.topMarginField = 2.54M;
        this.bottomMarginField = 2.54M;
        this.pgNmDistFromHeaderField = 1.3M;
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

    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool EnableMargin {
        get {
            return this.enableMarginField;
        }
        set {
            this.enableMarginField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "3.175")]
    public decimal LeftMargin {
        get {
            return this.leftMarginField;
        }
        set {
            this.leftMarginField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "3.175")]
    public decimal RightMargin {
        get {
            return this.rightMarginField;
        }
        set {
            this.rightMarginField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.54")]
    public decimal TopMargin {
        get {
            return this.topMarginField;
        }
        set {
            this.topMarginField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.54")]
    public decimal BottomMargin {
        get {
            return this.bottomMarginField;
        }
        set {
            this.bottomMarginField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "1.3")]
    public decimal PgNmDistFromHeader {
        get {
            return this.pgNmDistFromHeaderField;
        }
        set {
            this.pgNmDistFromHeaderField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(2)]
    public int ResizeLargeImages {
        get {
            return this.resizeLargeImagesField;
        }
        set {
            this.resizeLargeImagesField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(true)]
    public bool FitTableWidthToPage {
        get {
            return this.fitTableWidthToPageField;
        }
        set {
            this.fitTableWidthToPageField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool FixedColumnWidths {
        get {
            return this.fixedColumnWidthsField;
        }
        set {
            this.fixedColumnWidthsField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(-1)]
    public int PaperOrientation {
        get {
            return this.paperOrientationField;
        }
        set {
            this.paperOrientationField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool DisableVMLSupport {
        get {
            return this.disableVMLSupportField;
        }
        set {
            this.disableVMLSupportField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool EnableFontSize {
        get {
            return this.enableFontSizeField;
        }
        set {
            this.enableFontSizeField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(12)]
    public int FontSize {
        get {
            return this.fontSizeField;
        }
        set {
            this.fontSizeField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute("")]
    public string DateFormat {
        get {
            return this.dateFormatField;
        }
        set {
            this.dateFormatField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool EnableFontType {
        get {
            return this.enableFontTypeField;
        }
        set {
            this.enableFontTypeField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute("Arial Unicode MS")]
    public string FontType {
        get {
            return this.fontTypeField;
        }
        set {
            this.fontTypeField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool RemoveRedundantObjects {
        get {
            return this.removeRedundantObjectsField;
        }
        set {
            this.removeRedundantObjectsField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool FitTablesToWindow {
        get {
            return this.fitTablesToWindowField;
        }
        set {
            this.fitTablesToWindowField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool PreserveOriginalDate {
        get {
            return this.preserveOriginalDateField;
        }
        set {
            this.preserveOriginalDateField = value;
        }
    }
}
