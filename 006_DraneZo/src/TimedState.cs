/// <summary>
/// Abstract base that keeps one ScaledCoordinate, starting at zero. It makes tags by asking the
/// subclass for a new instance through Create and setting this timestamp on that instance.
/// </summary>
internal abstract class TimedState : ColorFilterBase
{
    #region field

    private ScaledCoordinate _dcpStacks = new ScaledCoordinate(0d);
    #endregion

    protected abstract TimedState Create();

    public override IChainable2 GetTag()
    {
        var result = this.Create();
        result.SetTimestamp(this.GetTimestamp());
        return result;
    }

    public ScaledCoordinate GetTimestamp()
    {
        return this._dcpStacks;
    }

    public void SetTimestamp(ScaledCoordinate textureInterpolation)
    {
        this._dcpStacks = textureInterpolation;
    }
}
