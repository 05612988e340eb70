/// <summary>
/// Property accessor that can clone as a target type and report whether a target exists.
/// </summary>
internal interface IInvoker2 : IPropertyAccessor, IAccessor {
    object CloneAs<TTarget>();
    bool HasTarget();
}
