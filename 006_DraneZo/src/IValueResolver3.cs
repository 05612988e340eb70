/// <summary>
/// Abstract base whose subclasses resolve a ValueRequest within a ValueContext to an object.
/// </summary>
internal abstract class IValueResolver3
    {
        public abstract object Resolve(ValueRequest request, ValueContext context);
    }
