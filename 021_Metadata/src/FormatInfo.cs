/// <summary>
/// Holds a load format and a flag, both set once in the constructor through private setters, and
/// translates that load format into other format enums. ToSaveFormat maps nine presentation load
/// formats to the same-named save format and throws InvalidOperationException for any other value.
/// ToPresentationFormat maps the same nine to the metadata presentation format and falls back to
/// Unknown instead of throwing. GetFlag returns the constructor's preserveOleStreams argument
/// unchanged.
/// </summary>
internal sealed class FormatInfo
{
    private Aspose.Slides.LoadFormat loadFormat;
    private bool flag;
    public FormatInfo(Aspose.Slides.LoadFormat format, bool preserveOleStreams) 
    {
        SetLoadFormat(format);
        SetFlag(preserveOleStreams);
    }
    public Aspose.Slides.LoadFormat GetLoadFormat()
    {
        return loadFormat;
    }
    private void SetLoadFormat(Aspose.Slides.LoadFormat value)  {
        loadFormat = value;
    }
    public bool GetFlag()
    {
        return flag;
    }
    private void SetFlag(bool value)  {
        flag = value;
    }
    public Aspose.Slides.Export.SaveFormat ToSaveFormat()
    {
        switch (GetLoadFormat())
        {
            case Aspose.Slides.LoadFormat.Ppt:
                return Aspose.Slides.Export.SaveFormat.Ppt;
            case Aspose.Slides.LoadFormat.Pptx:
                return Aspose.Slides.Export.SaveFormat.Pptx;
            case Aspose.Slides.LoadFormat.Potm:
                return Aspose.Slides.Export.SaveFormat.Potm;
            case Aspose.Slides.LoadFormat.Potx:
                return Aspose.Slides.Export.SaveFormat.Potx;
            case Aspose.Slides.LoadFormat.Pptm:
                return Aspose.Slides.Export.SaveFormat.Pptm;
            case Aspose.Slides.LoadFormat.Pps:
                return Aspose.Slides.Export.SaveFormat.Pps;
            case Aspose.Slides.LoadFormat.Ppsx:
                return Aspose.Slides.Export.SaveFormat.Ppsx;
            case Aspose.Slides.LoadFormat.Ppsm:
                return Aspose.Slides.Export.SaveFormat.Ppsm;
            case Aspose.Slides.LoadFormat.Pot:
                return Aspose.Slides.Export.SaveFormat.Pot;
            default:
                throw new System.InvalidOperationException();
        }
    }
    public GalnoRas.Metadata.Formats.Document.PresentationFormat ToPresentationFormat()
    {
        switch (GetLoadFormat())
        {
            case Aspose.Slides.LoadFormat.Ppt:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Ppt;
            case Aspose.Slides.LoadFormat.Pptx:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Pptx;
            case Aspose.Slides.LoadFormat.Potx:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Potx;
            case Aspose.Slides.LoadFormat.Pptm:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Pptm;
            case Aspose.Slides.LoadFormat.Potm:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Potm;
            case Aspose.Slides.LoadFormat.Pps:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Pps;
            case Aspose.Slides.LoadFormat.Ppsx:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Ppsx;
            case Aspose.Slides.LoadFormat.Ppsm:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Ppsm;
            case Aspose.Slides.LoadFormat.Pot:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Pot;
            default:
                return GalnoRas.Metadata.Formats.Document.PresentationFormat.Unknown;
        }
    }
    public string GetDescription()
    {
        switch (GetLoadFormat())
        {
            case Aspose.Slides.LoadFormat.Pps:
            case Aspose.Slides.LoadFormat.Ppt:
                return "";
            case Aspose.Slides.LoadFormat.Ppsx:
                return "";
            case Aspose.Slides.LoadFormat.Pptx:
                return "";
            default:
                return "";
        }
    }
}
