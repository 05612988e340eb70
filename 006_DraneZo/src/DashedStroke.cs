using System.Collections.Generic;
using System.Drawing.Drawing2D;

/// <summary>
/// Represents border with configurable dashed line.
/// </summary>
internal sealed class DashedStroke : NodeBase2
{
    /// <summary>
    /// Gets or sets information about position where dashed rectangle should be printed instead of solid line.
    /// </summary>
    private List<ValuePair> points;

    /// <summary>
    /// Fills path object with passed line points.
    /// </summary>
    /// <param name="brush">Painting object</param>
    public override void Visit(StrokeStyle5 brush)
    {
        // Each pair becomes two entries, first and second, in a custom dash pattern. No points
        // gives an empty array, which is still passed to the brush.
        float[] dash = new float[this.GetPoints().Count * 2];
        for (int i = 0; i < this.GetPoints().Count; i++)
        {
            var pattern = this.GetPoints()[i];
            dash[i * 2] = (float)pattern.GetFirst().GetValue();
            dash[i * 2 + 1] = (float)pattern.GetSecond().GetValue();
        }

        brush.DashStyle(DashStyle.Custom);
        brush.DashPattern(dash);
    }

    /// <summary>
    /// Create a copy of current borderline
    /// </summary>
    public override NodeBase2 Clone()
    {
        DashedStroke result = new DashedStroke();
        // Deep copy: each pair is cloned, so the copy shares no pairs with the source.
        result.SetPoints(new List<ValuePair>(this.GetPoints().Count));
        for (int i = 0; i < this.GetPoints().Count; i++)
        {
            result.GetPoints().Add(this.GetPoints()[i].Clone());
        }
        return result;
    }

    /// <summary>
    /// Gets or sets points which provides information about where dashed rectangle should be printed instead of solid line.
    /// </summary>
    public List<ValuePair> GetPoints()
    {
        // Created on first access, so callers never receive null. SetPoints may still store null,
        // which is then replaced here.
        if (this.points == null)
        {
            this.points = new List<ValuePair>();
        }

        return this.points;
    }

    public void SetPoints(List<ValuePair> value)
    {
        this.points = value;
    }
}
