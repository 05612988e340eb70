/// <summary>
/// Holds block size information.
/// </summary>
internal sealed class PageInfo2 : IEncryptor
{
    /// <summary>
    /// The block size tracker.
    /// </summary>
    private BlockSizeTracker tracker;

    /// <summary>
    /// The leading bits.
    /// </summary>
    private readonly int leadingBits;

    /// <summary>
    /// The trailing bits.
    /// </summary>
    private readonly int trailingBits;

    /// <summary>
    /// Initializes a new instance of the <see cref="PageInfo2"/> class.
    /// </summary>
    /// <param name="flag">The flag passed to the tracker.</param>
    /// <param name="config">The configuration.</param>
    public PageInfo2(bool flag, DualSourceConfig config)
    {
        this.tracker = new BlockSizeTracker();
        // Configure must run before the bit counts are read; they are copied once here, so later
        // changes to the tracker are not reflected.
        this.tracker.Configure(flag, config);
        this.leadingBits = this.tracker.GetLeadingBits();
        this.trailingBits = this.tracker.GetTrailingBits();
    }
}
