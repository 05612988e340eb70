/// <summary>
/// Resource source that creates a fresh T on every Find. Matches accepts items that pass
/// IValidatable2.Validate, or that do not implement that interface at all.
/// </summary>
internal sealed class InstanceFactory<T> : ResourceBase<T> where T : class, new()
{
    public override T Find()
    {
        return new T();
    }

    public override bool Matches(T item)
    {
        IValidatable2 validatable;
        if ((validatable = item as IValidatable2) != null)
        {
            return validatable.Validate();
        }

        return true;
    }
}
