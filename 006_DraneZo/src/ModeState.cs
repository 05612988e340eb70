/// <summary>
/// Holds a speed mode and a float speed as one mutable pair: the constructor sets both, and each
/// getter or setter reads or replaces one field without checking it.
/// </summary>
internal sealed class ModeState
{
    private float      speed;
    private SpeedMode  mode = SpeedMode.Normal;

    public ModeState(SpeedMode mode, float speed)
    {
        this.mode = mode;
        this.speed = speed;
    }

    public SpeedMode GetMode()
    {
        var value = this.mode;
        return value;
    }

    public void SetMode(SpeedMode mode)
    {
        this.mode = mode;
    }

    public float GetSpeed()
    {
        var value = this.speed;
        return value;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }
}
