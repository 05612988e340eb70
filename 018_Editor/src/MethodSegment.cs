/*
 * Record kind 21 that holds a reflected method reference.
 */
using System.Reflection;

internal sealed class MethodSegment : BaseRecordKind
{
    private MethodBase method;

    public MethodSegment() : base(21)
    {
    }
}
