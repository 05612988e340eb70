/// <summary>
/// Holds five option values behind paired get and set methods and exposes them to COM. Each setter
/// stores its argument unchanged with no range check, and each getter returns the stored value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Full)]
internal sealed class ViewOptions
{
    private bool drawFilledBorder;
    private bool drawBackgroundImage;
    private int borderThickness;
    private float screenXPpi;
    private float screenYPpi;
    public ViewOptions()
    {
        // Defaults go through the setters: level 3, scale 2.5 and opacity 0.5. The two bool
        // options keep the field default of false.
        SetLevel(3);
        SetScale(2.5f);
        SetOpacity(.5f);
    }
    public bool GetEnabled()
    {
        return drawFilledBorder;
    }
    public void SetEnabled(bool a)
    {
        drawFilledBorder = a;
        return;
    }
    public bool GetVisible()
    {
        return drawBackgroundImage;
    }
    public void SetVisible(bool a)
    {
        drawBackgroundImage = a;
        return;
    }
    public int GetLevel()
    {
        return borderThickness;
    }
    public void SetLevel(int a)
    {
        borderThickness = a;
        return;
    }
    /// <summary>
    /// Scale is kept in screenXPpi and opacity in screenYPpi.
    /// </summary>
    public float GetScale()
    {
        return screenXPpi;
    }
    public void SetScale(float a)
    {
        screenXPpi = a;
        return;
    }
    public float GetOpacity()
    {
        return screenYPpi;
    }
    public void SetOpacity(float a)
    {
        screenYPpi = a;
        return;
    }
}
