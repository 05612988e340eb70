/*
 * Holds the configuration of a COM-visible host object: layout, a flag set, a COM interface kind
 * and a threading model. The constructor fills all four with defaults. The flags are stored as
 * NodeFlags and can be read or written as ExportFlags, which share the low 16 bits but place their
 * one high bit at 0x10000 instead of 0x20000. CreateExtended builds on the default instance, so it
 * keeps the default interface kind and threading model.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class DocumentSource : HostBase
{
    /// <summary>
    /// With the conversion below, this default reads back as ExportFlags 0x10FFF: the low bits
    /// 0x0FFF are kept and 0x20000 moves to 0x10000.
    /// </summary>
    private const int DefaultFlags = 0x20FFF;
    private const int ExtendedFlags = 0xF000;
    private const int SharedFlagsMask = 0xFFFF;
    private const int NodeHighFlag = 0x20000;
    private const int ExportHighFlag = 0x10000;

    private NodeKind6 layout;
    private NodeFlags flags;
    private ComInterfaceKind interfaceType;
    private Tag2 threadingModel;

    public DocumentSource()
    {
        SetInterfaceType(ComInterfaceKind.InterfaceIsDual);
        SetThreadingModel(Tag2.Apartment);
        SetLayout(NodeKind6.Standard);
        SetFlags((NodeFlags)DefaultFlags);
    }

    public ExportFlags GetExportFlags()
    {
        return ToExportFlags(GetFlags());
    }

    public void SetExportFlags(ExportFlags value)
    {
        SetFlags(ToNodeFlags(value));
    }

    public NodeKind6 GetLayout()
    {
        return layout;
    }

    public void SetLayout(NodeKind6 value)
    {
        layout = value;
    }

    public static DocumentSource Create()
    {
        return new DocumentSource();
    }

    public static DocumentSource CreateExtended()
    {
        DocumentSource source = Create();
        // Adds bits 0x0F000 to the defaults, giving 0x2FFFF, and switches the layout.
        source.SetFlags(source.GetFlags() | (NodeFlags)ExtendedFlags);
        source.SetLayout(NodeKind6.Extended);
        return source;
    }

    internal NodeFlags GetFlags()
    {
        return flags;
    }

    internal void SetFlags(NodeFlags value)
    {
        flags = value;
    }

    internal ComInterfaceKind GetInterfaceType()
    {
        return interfaceType;
    }

    internal void SetInterfaceType(ComInterfaceKind value)
    {
        interfaceType = value;
    }

    internal Tag2 GetThreadingModel()
    {
        return threadingModel;
    }

    internal void SetThreadingModel(Tag2 value)
    {
        threadingModel = value;
    }

    private ExportFlags ToExportFlags(NodeFlags value)
    {
        int bits = (int)value;
        // Every bit above 0xFFFF is dropped here, so NodeFlags 0x10000 has no ExportFlags form and
        // is lost on a round trip; only NodeHighFlag is carried over.
        int result = bits & SharedFlagsMask;
        if ((bits & NodeHighFlag) == NodeHighFlag)
            result |= ExportHighFlag;
        return (ExportFlags)result;
    }

    private NodeFlags ToNodeFlags(ExportFlags value)
    {
        int bits = (int)value;
        // The reverse mapping: ExportHighFlag becomes NodeHighFlag, and every other bit above
        // 0xFFFF, including 0x20000, is dropped.
        int result = bits & SharedFlagsMask;
        if ((bits & ExportHighFlag) == ExportHighFlag)
            result |= NodeHighFlag;
        return (NodeFlags)result;
    }
}
