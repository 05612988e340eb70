/// <summary>
/// Labels a region by string or int and labels its indexed parts, optionally at a point. It sets
/// bounds for each part and returns rectangle lists grouped under int keys.
/// </summary>
internal interface IRegionLayout
{
    void SetLabel(string label);
    void SetLabel(int label);
    void SetPartLabel(int index, string label);
    void SetPartLabel(System.Drawing.PointF point, int index, string label);
    void SetBounds(int index, System.Drawing.RectangleF bounds);
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegions();
}
