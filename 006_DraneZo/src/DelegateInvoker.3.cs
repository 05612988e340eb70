internal sealed class DelegateInvoker : nsw
{
    public hnj target;

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateInvoker"/> class.
    /// </summary>
    public DelegateInvoker(hnj target) : base(-1, -1)
    {
        this.target = (target);
    }

    public override object __nddccd6bd20063e736384adce(object[] parameters)
    {
        // A null argument array becomes an empty list, so target always receives a list. The first
        // argument is always 0.0.
        return target.__n792d2a9b66d895f34a05bc51(0.0, ((parameters != null) ? (new ObjectList<object>(parameters)) : (new ObjectList<object>(new object[0]))));
    }
}
