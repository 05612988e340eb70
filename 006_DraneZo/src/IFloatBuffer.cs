/// <summary>
/// Float buffer with a count from ICountable, readable and writable at int or long positions.
/// </summary>
internal interface IFloatBuffer : ICountable
{
    float this[int index] { get; set; }

    float this[long index] { get; set; }
}
