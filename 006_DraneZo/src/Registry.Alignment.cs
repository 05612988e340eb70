internal sealed partial class Registry
{
    private static void Flush(Registry registry, StackNode node)
    {
        registry.hkfu();
    }

    /// <summary>
    /// Consumes two items whether or not the check passes, so two items are always taken.
    /// </summary>
    private static void ApplyAlignment(Registry registry, StackNode node)
    {
        StackNode firstItem = registry.TakeNextItem();
        if (!hkhe(registry.TakeNextItem(), firstItem))
        {
            uint num = ((OffsetSource)node).acmb();
            registry.hkjv(num);
        }
    }

    /// <summary>
    /// Pushes the marshaled, unmanaged size of the resolved type, which can differ from its managed
    /// size.
    /// </summary>
    private static void ApplyTypeSize(Registry registry, StackNode node)
    {
        int num = ((SizeBox)node).adwh();
        System.Type type = registry.hkme(num, true);
        registry.hkgz(new SizeBox(System.Runtime.InteropServices.Marshal.SizeOf(type)));
    }

    /// <summary>
    /// Returns hkec, then secondarySlot, before popping pendingStack; shifting secondarySlot up
    /// keeps that order.
    /// </summary>
    private StackNode TakeNextItem()
    {
        StackNode matchResult = hkec;
        if (matchResult == null)
        {
            return pendingStack.Pop();
        }

        hkec = secondarySlot;
        secondarySlot = null;
        return matchResult;
    }
}
