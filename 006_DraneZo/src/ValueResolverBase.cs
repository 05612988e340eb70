/// <summary>
/// Routes the untyped ResolveValue call to the typed Parse that subclasses implement and returns
/// Parse's result as an object.
/// </summary>
abstract class ValueResolverBase<T0> : lta {
  #region " Methods "

  protected abstract T0 Parse(IEditSession settings, string s);

  public override object ResolveValue(IEditSession settings, string s) {
    return Parse(settings, s);
  }

  #endregion
}
