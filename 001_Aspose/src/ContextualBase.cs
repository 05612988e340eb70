/// <summary>
/// Keeps the ChannelContext given at construction and returns it from GetOwner; isXls is passed on
/// to FlagOperand.
/// </summary>
internal abstract class ContextualBase : FlagOperand
{
    private readonly ChannelContext _context;
    internal ContextualBase(bool isXls, ChannelContext context) : base(isXls)
    {
        _context = context;
    }
    public ChannelContext GetOwner()
    {
        return _context;
    }
}
