/// <summary>
/// Combine keeps the current value and ignores the new one; AddAt shifts one outline point's X
/// coordinate by delta and marks that point visited.
/// </summary>
internal sealed class Accumulator : AccumulatorBase
{
    public override double Combine(double current, double value)
    {
        return current;
    }

    public override void AddAt(OutlineData outline, int index, double delta)
    {
        outline.XCoords[index] += delta;
        outline.IsVisited[index] = true;
    }
}
