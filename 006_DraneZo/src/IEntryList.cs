/// <summary>
/// Getter and setter pair for a list of TypeNode annotations.
/// </summary>
internal interface IEntryList {
    System.Collections.Generic.List<TypeNode> get_Annotations();
    void set_Annotations(System.Collections.Generic.List<TypeNode> value);
}
