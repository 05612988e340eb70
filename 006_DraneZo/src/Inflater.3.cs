using System.IO;

/// <summary>
/// Adds an Initialize step with an int argument on top of the Stream contract.
/// </summary>
internal abstract class Inflater : System.IO.Stream
{
    public abstract void Initialize(int value);
}
