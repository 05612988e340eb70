/// <summary>
/// Plain settings holder with the flags enabled and locked and the numbers retries, scale and
/// threshold, exposed through get/set pairs that do no validation. The constructor sets defaults of
/// 3 retries, a scale of 2.5 and a threshold of 0.5, and both flags start false.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.jbv)]
internal sealed class RenderSettings4
{
    private bool enabled;

    private bool locked;

    private int retries;

    private float scale;

    private float threshold;

    public RenderSettings4()
    {
        // Defaults go through the setters, so any logic later added to them also applies at
        // construction.
        SetRetries(3);
        SetScale(2.5f);
        SetThreshold(0.5f);
    }

    public bool GetEnabled()
    {
        RenderSettings4 self = this;
        bool result = self.enabled;
        return result;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool GetLocked()
    {
        RenderSettings4 self = this;
        bool result = self.locked;
        return result;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public int GetRetries()
    {
        RenderSettings4 self = this;
        int result = self.retries;
        return result;
    }

    public void SetRetries(int value)
    {
        retries = value;
    }

    public float GetScale()
    {
        RenderSettings4 self = this;
        float result = self.scale;
        return result;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public float GetThreshold()
    {
        RenderSettings4 self = this;
        float result = self.threshold;
        return result;
    }

    public void SetThreshold(float value)
    {
        threshold = value;
    }
}
