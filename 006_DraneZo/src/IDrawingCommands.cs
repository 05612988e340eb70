/// <summary>
/// Twenty-seven void writer methods, each taking an object as its first argument. Every method
/// except WriteRawValue ends with an ILocationInfo, so location data travels with each write. Four
/// methods take a ugr after the name string: WriteStyledAttribute, WriteStyledValue,
/// WriteStyledFlag and WriteEncodedValue. WriteScopedValue takes a qan and WriteLinkedValue a ych
/// in that position.
/// </summary>
internal interface IDrawingCommands : IRenderTarget3
{
    /// <summary>
    /// Object, name string, ugr, then the location: the shape shared by the ugr-taking members
    /// below.
    /// </summary>
    void WriteStyledAttribute(object p0, string p1, ugr p2, ILocationInfo p3);

    void WriteNamespacedAttribute(object p0, string p1, string p2, string p3, bool p4, ILocationInfo p5);

    void WriteStyledValue(object p0, string p1, ugr p2, string p3, ILocationInfo p4);

    void WriteFlaggedValue(object p0, string p1, string p2, bool p3, ILocationInfo p4);

    void WriteStringValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteOptionalValue(object p0, string p1, string p2, bool p3, ILocationInfo p4);

    void WriteNamedValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteTypedValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteObjectValue(object p0, ILocationInfo p1);

    void WriteDirectValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteSignedValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteStyledFlag(object p0, string p1, ugr p2, bool p3, ILocationInfo p4);

    void WriteScopedValue(object p0, string p1, string p2, string p3, qan p4, ILocationInfo p5);

    void WriteListValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteRangeValue(object p0, string p1, ILocationInfo p2);

    void WriteLinkedValue(object p0, string p1, ych p2, ILocationInfo p3);

    void WritePrefixedValue(object p0, string p1, string p2, string p3, ILocationInfo p4);

    void WriteTaggedValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteLiteralValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteCheckedValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteCachedValue(object p0, string p1, string p2, ILocationInfo p3);

    void WriteQueuedValue(object p0, string p1, string p2, bool p3, ILocationInfo p4);

    void WriteDeferredValue(object p0, string p1, ILocationInfo p2);

    void WriteGuardedValue(object p0, string p1, ILocationInfo p2);

    /// <summary>
    /// Takes only the object, with no name string and no ILocationInfo, unlike every other member
    /// here.
    /// </summary>
    void WriteRawValue(object p0);

    void WriteEncodedValue(object p0, string p1, ugr p2, ILocationInfo p3);

    void WriteMarkedValue(object p0, string p1, ILocationInfo p2);
}
