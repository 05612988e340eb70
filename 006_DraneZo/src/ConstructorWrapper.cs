sealed partial class ConstructorWrapper : BaseRecord
{
    /// <summary>
    /// Record that keeps the ConstructorTarget it is created with.
    /// </summary>
    public
    ConstructorWrapper (ElementContext context, ConstructorTarget target) : base(context) =>
    constructorTarget = target;
}
