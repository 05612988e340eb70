[System.Serializable]
internal sealed class Range2
{
    protected Range2.Point2 start;

    protected Range2.Point2 end;

    private string label;

    public Range2(int startX, int startY, int endX, int endY, string label)
    {
        // The label can only be set here; start and end stay mutable through their setters.
        SetLabel(label);

        SetStart(new Range2.Point2(startX, startY));
        SetEnd(new Range2.Point2(endX, endY));
    }

    public Range2.Point2 GetStart() => start;

    public void SetStart(Range2.Point2 value) => start = value;

    public Range2.Point2 GetEnd() => end;

    public void SetEnd(Range2.Point2 value) => end = value;

    public string GetLabel() => label;

    private void SetLabel(string value) => label = value;

    /// <summary>
    /// Only the start point appears in the text; the end and the label are left out.
    /// </summary>
    public override string ToString() =>
        StringDecoder2.GetString(1580891908) + GetStart().GetX().ToString() +
            StringDecoder2.GetString(1580891931) + GetStart().GetY().ToString();

    /// <summary>
    /// Inner class representing a 2-tuple of X and Y axis values.
    /// </summary>
    [System.Serializable]
    public sealed class Point2
    {
        private int x;
        private int y;

        /// <param name="x">X axis value</param>
        /// <param name="y">Y axis value</param>
        public Point2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// X axis value
        /// </summary>
        public int GetX() => x;

        public void SetX(int value) => x = value;

        /// <summary>
        /// Y axis value.
        /// </summary>
        public int GetY() => y;

        public void SetY(int value) => y = value;
    }
}
