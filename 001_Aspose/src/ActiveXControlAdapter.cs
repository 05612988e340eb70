/// <summary>
/// Adapts a shape into an ActiveX control whose Type is always Unknown, keeping its properties in a
/// BaseControlRecord held in cdgs. Each setter writes one field on cdgs and then calls cdgu with
/// the matching ControlPropertyId. Enabled is the exception: it is read and written through cdgv
/// and cdgt by property id. GetFlagMask overrides the base mapping from a property id to a mask
/// with one bit set.
/// </summary>
internal sealed class ActiveXControlAdapter : Aspose.Cells.Drawing.ActiveXControls.ActiveXControl
{
    internal ActiveXControlAdapter(Aspose.Cells.Drawing.Shape shape) : base(shape)
    {
        // The record is created here, so every getter reads the defaults of a fresh
        // BaseControlRecord until a setter fills the field.
        cdgs = new BaseControlRecord();
    }
    public override Aspose.Cells.Drawing.ActiveXControls.ControlType Type
    {
        get
        {
            // The kind stays Unknown whatever shape is passed to the constructor.
            return Aspose.Cells.Drawing.ActiveXControls.ControlType.Unknown;
        }
    }
    /// <summary>
    /// The mask is computed as 1 &lt;&lt; bit. For example, BorderStyle uses bit 7 and yields 128,
    /// and TakeFocusOnClick uses bit 27 and yields 134217728.
    /// </summary>
    internal override int GetFlagMask(ControlPropertyId property)
    {
        int bit = 0;
        switch (property)
        {
            case ControlPropertyId.ForeColor:
                bit = 1;
                break;
            case ControlPropertyId.BackColor:
                bit = 2;
                break;
            case ControlPropertyId.MaxLength:
                bit = 3;
                break;
            case ControlPropertyId.ScrollBars:
                bit = 6;
                break;
            case ControlPropertyId.BorderStyle:
                bit = 7;
                break;
            case ControlPropertyId.BorderColor:
                bit = 8;
                break;
            case ControlPropertyId.Size:
                bit = 9;
                break;
            case ControlPropertyId.DisplayStyle:
                bit = 10;
                break;
            case ControlPropertyId.MousePointer:
                bit = 11;
                break;
            case ControlPropertyId.PasswordChar:
                bit = 12;
                break;
            case ControlPropertyId.ListWidth:
                bit = 13;
                break;
            case ControlPropertyId.Accelerator:
                bit = 15;
                break;
            case ControlPropertyId.MatchEntry:
                bit = 16;
                break;
            case ControlPropertyId.SpecialEffect:
                bit = 17;
                break;
            case ControlPropertyId.Value:
                bit = 18;
                break;
            case ControlPropertyId.Caption:
                bit = 19;
                break;
            case ControlPropertyId.TripleState:
                bit = 20;
                break;
            case ControlPropertyId.Picture:
                bit = 21;
                break;
            case ControlPropertyId.MouseIcon:
                bit = 22;
                break;
            case ControlPropertyId.PictureAlignment:
                bit = 23;
                break;
            case ControlPropertyId.Enabled:
                bit = 24;
                break;
            case ControlPropertyId.PictureSizeMode:
                bit = 25;
                break;
            case ControlPropertyId.GroupName:
                bit = 26;
                break;
            case ControlPropertyId.TakeFocusOnClick:
                bit = 27;
                break;
            // Any property id not listed returns 0 here without shifting, so it maps to a mask
            // with no bit set.
            default:
                return 0;
        }
        return 1 << bit;
    }
    public Aspose.Cells.Drawing.ActiveXControls.ControlBorderType GetBorderStyle()
    {
        // The stored byte is cast straight back to the enum with no range check, so whatever byte
        // sits in borc is returned as is.
        return (Aspose.Cells.Drawing.ActiveXControls.ControlBorderType)cdgs.borc;
    }
    public void SetBorderStyle(Aspose.Cells.Drawing.ActiveXControls.ControlBorderType value)
    {
        // The enum goes through int to byte, so only its low 8 bits are kept; the same narrowing
        // applies to every enum setter in this class.
        cdgs.borc = (byte)(int)value;
        // Every setter except SetEnabled follows this order: write the field, then call cdgu with
        // the property id. Keep that order when adding a property.
        cdgu(ControlPropertyId.BorderStyle);
    }
    public Aspose.Cells.Drawing.ActiveXControls.ControlSpecialEffectType GetSpecialEffect()
    {
        return (Aspose.Cells.Drawing.ActiveXControls.ControlSpecialEffectType)cdgs.bore;
    }
    public void SetSpecialEffect(Aspose.Cells.Drawing.ActiveXControls.ControlSpecialEffectType value)
    {
        cdgs.bore = (byte)(int)value;
        cdgu(ControlPropertyId.SpecialEffect);
    }
    public int GetValue()
    {
        return cdgs.bord;
    }
    public void SetValue(int value)
    {
        // Value is stored as a full int, unlike the enum-backed properties, which are narrowed to
        // a byte.
        cdgs.bord = value;
        cdgu(ControlPropertyId.Value);
    }
    public string GetCaption()
    {
        return cdgs.borm;
    }
    public void SetCaption(string value)
    {
        cdgs.borm = value;
        cdgu(ControlPropertyId.Caption);
    }
    public byte[] GetPicture()
    {
        return cdgs.bori;
    }
    public void SetPicture(byte[] value)
    {
        // The array reference is stored as given and GetPicture returns that same reference, so
        // later changes to the array by the caller show through.
        cdgs.bori = value;
        cdgu(ControlPropertyId.Picture);
    }
    public Aspose.Cells.Drawing.ActiveXControls.ControlPictureAlignmentType GetPictureAlignment()
    {
        return (Aspose.Cells.Drawing.ActiveXControls.ControlPictureAlignmentType)cdgs.boro;
    }
    public void SetPictureAlignment(Aspose.Cells.Drawing.ActiveXControls.ControlPictureAlignmentType value)
    {
        cdgs.boro = (byte)(int)value;
        cdgu(ControlPropertyId.PictureAlignment);
    }
    public bool GetEnabled()
    {
        // Enabled has no field on cdgs. It is read through cdgv by property id, and SetEnabled
        // writes it through cdgt instead of calling cdgu.
        return cdgv(ControlPropertyId.Enabled);
    }
    public void SetEnabled(bool value)
    {
        this.cdgt(ControlPropertyId.Enabled, value);
    }
    public Aspose.Cells.Drawing.ActiveXControls.ControlPictureSizeMode GetPictureSizeMode()
    {
        return (Aspose.Cells.Drawing.ActiveXControls.ControlPictureSizeMode)cdgs.born;
    }
    public void SetPictureSizeMode(Aspose.Cells.Drawing.ActiveXControls.ControlPictureSizeMode value)
    {
        cdgs.born = (byte)(int)value;
        cdgu(ControlPropertyId.PictureSizeMode);
    }
}
