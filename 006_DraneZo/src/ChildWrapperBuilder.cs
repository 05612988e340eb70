/// <summary>
/// Wraps each item of the owner in a ContentOperatorBuilder, one child per item and in the same
/// order; any item that is not an EntryCollection5 stops the build with a BindingException naming
/// the owner.
/// </summary>
internal sealed class ChildWrapperBuilder : NodeMatcher {
    protected override void EnsureChildren() {
        children = new ITokenReader[owner.GetItems().Count];
        for (int i = 0; i < owner.GetItems().Count; i++) {
            EntryCollection5 entries = owner.GetItems()[i] as EntryCollection5;
            if (entries == null) {
                throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), owner.GetName()));
            }
            children[i] = new ContentOperatorBuilder(entries, owner);
        }
    }
}
