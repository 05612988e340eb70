/// <summary>
/// Reports a layout direction and holds a read-write context of type aqg.
/// </summary>
internal interface IStateHolder {
    EnumParser.LayoutDirection GetState();
    aqg GetContext();
    void SetContext(aqg context);
}
