/// <summary>
/// Brush handle holder that stores an opacity, 255 until set; SetOpacity stores any int unchanged.
/// </summary>
internal sealed class ProgressHandler : HandleHolder2
{
    private int _opacity = 255;

    public ProgressHandler() : base(Handle2.Brush)
    {
    }

    public int GetOpacity()
    {
        return _opacity;
    }

    public void SetOpacity(int opacity)
    {
        _opacity = opacity;
    }
}
