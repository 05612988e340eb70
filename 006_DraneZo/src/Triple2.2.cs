/// <summary>
/// Stores three floats that never change; the constructor's third parameter, nc, becomes z.
/// </summary>
internal sealed class Triple2
{
    private readonly float x;
    private readonly float y;
    private readonly float z;

    internal Triple2(float nx, float ny, float nc)
    {
      this.x = nx;
      this.y = ny;
      this.z = nc;
    }

    internal float GetX() => this.x;

    internal float GetY() => this.y;

    internal float GetZ() => this.z;
}
