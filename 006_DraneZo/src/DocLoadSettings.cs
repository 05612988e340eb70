/// <summary>
/// Exposes load settings by forwarding each getter and setter to the ExportOptions2 instance in
/// Options, so Options holds the state that matters. Only the enabled flag is also kept in a local
/// field. Recognition mode crosses this boundary as a cast to and from BooleanFlag.
/// </summary>
internal sealed class DocLoadSettings
{
    private bool isEnabled = true;

    internal ExportOptions2 Options = new ExportOptions2();

    internal bool IsEnabled()
    {
        return this.isEnabled;
    }

    public void SetRecognitionMode(Aspose.Doc.wordcore.DocRecognitionMode mode)
    {
        this.Options.dkmw((BooleanFlag)mode);
    }

    public Aspose.Doc.wordcore.DocRecognitionMode GetRecognitionMode()
    {
        return (Aspose.Doc.wordcore.DocRecognitionMode)this.Options.dkmx();
    }

    public void SetFlagOne(bool value)
    {
        this.Options.dkna(value);
    }

    public bool GetFlagOne()
    {
        return this.Options.dknb();
    }

    public bool GetFlagTwo()
    {
        return this.Options.dknc();
    }

    public void SetFlagTwo(bool value)
    {
        this.Options.dknd(value);
    }

    public object GetTag()
    {
        return this.Options.dkne();
    }

    public void SetTag(object value)
    {
        this.Options.dknf(value);
    }

    public bool HasFeatureA()
    {
        return this.Options.dkng();
    }

    public void SetEnabled(bool value)
    {
        // IsEnabled reads this local copy and never asks Options, so setting the flag directly on
        // Options would leave IsEnabled unchanged. The local default is true.
        this.isEnabled = value;
        this.Options.dknh(value);
    }

    public float GetScale()
    {
        return this.Options.dkni();
    }

    public void SetScale(float value)
    {
        this.Options.dknj(value);
    }

    public float GetThreshold()
    {
        return this.Options.dkog();
    }

    public void SetThreshold(float value)
    {
        this.Options.dkoh(value);
    }

    public bool IsVisible()
    {
        return this.Options.dknm();
    }

    public void SetVisible(bool value)
    {
        this.Options.dknn(value);
    }

    public bool HasBorder()
    {
        return this.Options.dknw();
    }

    public void SetBorder(bool value)
    {
        this.Options.dknx(value);
    }
}
