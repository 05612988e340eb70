/// <summary>
/// Reads and writes float values by int or long index.
/// </summary>
internal interface IFloatIndexer : INumericSource2
{
    float this [int index] { get; set; }

    float this [long index] { get; set; }
}
