/// <summary>
/// Shared short array whose reference is fixed after type initialization, though its elements
/// remain writable.
/// </summary>
internal static class SoundData
{
    public static readonly short[] Values;
}
