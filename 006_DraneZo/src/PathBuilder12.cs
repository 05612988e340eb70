/// <summary>
/// Builds a compact path string with commands m, l and c, followed by comma-separated coordinates,
/// then x for close and e for end. Each coordinate is divided by 0.75, rounded to three decimals
/// away from zero, multiplied by 1000 and truncated to int. For example, MoveTo(0, 0) then
/// LineTo(1.5, 0.75) gives "m0,0l2000,1000". FinishPath appends e without clearing, so Reset is
/// needed before reuse.
/// </summary>
internal sealed class PathBuilder12
{
    private readonly System.Text.StringBuilder commands = new System.Text.StringBuilder();

    public PathBuilder12()
    {
    }

    public void AddCurveTo(System.Drawing.PointF ctrl1, System.Drawing.PointF ctrl2, System.Drawing.PointF end)
    {
        commands.Append('c');
        UpdateCommands(ctrl1);
        commands.Append(',');
        UpdateCommands(ctrl2);
        commands.Append(',');
        UpdateCommands(end);
    }

    public void MoveTo(System.Drawing.PointF point)
    {
        commands.Append('m');
        UpdateCommands(point);
    }

    public void LineTo(System.Drawing.PointF point)
    {
        commands.Append('l');
        UpdateCommands(point);
    }

    public bool IsEmpty()
    {
        return commands.Length == 0;
    }

    public void Close()
    {
        commands.Append('x');
    }

    public void Reset()
    {
        commands.Clear();
    }

    public string FinishPath()
    {
        commands.Append('e');
        return commands.ToString();
    }

    private void UpdateCommands(System.Drawing.PointF point)
    {
        float x = point.X / 0.75f;
        float y = point.Y / 0.75f;

        int scaledX = (int)(1000d * System.Math.Round((double)x, 3, System.MidpointRounding.AwayFromZero));
        int scaledY = (int)(1000d * System.Math.Round((double)y, 3, System.MidpointRounding.AwayFromZero));

        commands.Append(scaledX);
        commands.Append(',');
        commands.Append(scaledY);
    }
}
