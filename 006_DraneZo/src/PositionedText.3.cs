/// <summary>
/// Plain holder pairing a string with a PointF position.
/// </summary>
sealed class PositionedText
{
    public System.Drawing.PointF Position;
    public string Text;
}
