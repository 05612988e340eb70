/// <summary>
/// Reports enabled when the descriptor for the stored context has dzuk() true, or failing that,
/// when both dzue() and dzui() are false.
/// </summary>
internal sealed class RestrictedAccessPolicy : IEnablable
{
    private readonly vdm context;

    public RestrictedAccessPolicy(vdm context)
    {
        this.context = context;
    }

    public bool IsEnabled()
    {
        TypeDescriptor descriptor = DescriptorProvider.gkzg(context);
        // The || short-circuits, so IsUnrestricted runs only when dzuk() is false.
        return descriptor.dzuk() || IsUnrestricted(descriptor);
    }

    private bool IsUnrestricted(TypeDescriptor descriptor)
    {
        if (descriptor.dzue())
        {
            return false;
        }
        if (descriptor.dzui())
        {
            return false;
        }
        return true;
    }
}
