/// <summary>
/// Page-like node built on INodeContainer, IPdfElement and IDrawableNode. It exposes its
/// dictionary, resource table, annotations, metadata, parent and bounds. Name, Matrix, Content,
/// Properties and Stream each have a reading overload and a replacing overload.
/// </summary>
internal interface IPageContent : INodeContainer, IPdfElement, IDrawableNode
{
    global::IDataDictionary Dictionary();

    global::ITextNode Name();

    void Name(global::ITextNode p0);

    global::IResourceTable2 ResourceTable();

    global::ojt Matrix();

    void Matrix(global::ojt p0);

    global::IDataDictionary Group();

    global::IValueList Annotations();

    global::IPdfElement Content();

    void Content(global::IPdfElement p0);

    global::IDataDictionary Metadata();

    global::IPropertyMap PropertyMap();

    global::ocu Document();

    global::IDataDictionary Parent();

    global::INodeContainer Container();

    global::IPropertyBag Properties();

    void Properties(global::IPropertyBag p0);

    global::fuc Stream();

    void Stream(global::fuc p0);

    global::lbu Bounds();

    global::IDataDictionary Extras();

    /// <summary>
    /// Data can be set from a fuc or from a raw byte array; both overloads take a Boolean as the
    /// second argument.
    /// </summary>
    void SetData(
        global::fuc p0,
        global::System.Boolean p1);

    void SetData(
        global::System.Byte[] p0,
        global::System.Boolean p1);

    global::System.Object Tag();

    void Flush();

    /// <summary>
    /// SetEntry takes a string key and an IPdfElement value.
    /// </summary>
    void SetEntry(
        global::System.String p0,
        global::IPdfElement p1);

    /// <summary>
    /// Open takes a Boolean and returns an IPropertyMap, the same type that PropertyMap returns.
    /// </summary>
    global::IPropertyMap Open(
        global::System.Boolean p0);
}
