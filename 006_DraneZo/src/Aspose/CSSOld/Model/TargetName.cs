namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists link target destinations, Current at 0 through String at 5.
    /// </summary>
    internal enum TargetName
    {
        Current,
        Root,
        Parent,
        New,
        Modal,
        String,
    }
}
