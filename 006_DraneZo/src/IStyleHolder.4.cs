/// <summary>
/// Holds a style handler plus nullable opacity and spacing, where null differs from any number,
/// including zero.
/// </summary>
internal interface IStyleHolder
{
    global::NodeHandlerBase GetStyle();
    void SetStyle(global::NodeHandlerBase style);
    global::System.Nullable<global::System.Single> GetOpacity2();
    void SetOpacity2(global::System.Nullable<global::System.Single> opacity);
    global::System.Nullable<global::System.Single> GetSpacing3();
    void SetSpacing(global::System.Nullable<global::System.Single> spacing);
}
