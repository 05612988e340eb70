/// <summary>
/// Fifteen public float cells, Cell0 to Cell14, all zero on construction and told apart only by
/// name.
/// </summary>
internal sealed class TransformValues
{
    internal float Cell0;

    internal float Cell1;

    internal float Cell2;

    internal float Cell3;

    internal float Cell4;

    internal float Cell5;

    internal float Cell6;

    internal float Cell7;

    internal float Cell8;

    internal float Cell9;

    internal float Cell10;

    internal float Cell11;

    internal float Cell12;

    internal float Cell13;

    internal float Cell14;
}
