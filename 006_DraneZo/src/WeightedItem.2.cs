using DraneZo;

using DraneZo.Annotations;

/// <summary>
/// Weight is a double with no range check. Item is an ordinary reference field.
/// </summary>
internal sealed class WeightedItem {
    public double Weight;

    public aaaz Item;
}
