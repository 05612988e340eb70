/// <summary>
/// A SizedBlock preset with fixed constructor arguments and nothing else of its own.
/// </summary>
internal sealed class DefaultRecordLayout : SizedBlock
{
    /// <summary>
    /// Constructor
    /// </summary>
    internal DefaultRecordLayout()
        : base(677, 11, 32, 32, 32)
    {
    }
}
