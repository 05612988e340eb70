/// <summary>
/// Accepts an emit context when its source's kind equals any kind given at construction; an empty
/// kind list matches nothing.
/// </summary>
internal sealed class AnyMatchFilter : Filter<EmitContext>
{
    private readonly ComInterfaceKind[] kinds;
    public AnyMatchFilter(params ComInterfaceKind[] kinds)
    {
        this.kinds = kinds;
    }

    public override bool Matches(EmitContext context)
    {
        ComInterfaceKind[] array = kinds;
        for (int i = 0; i < array.Length; i++)
        {
            // Returns at the first equal kind, so order only affects how early the loop stops.
            if (array[i].Equals(context.GetSource().GetKind()))
            {
                return true;
            }
        }
        return false;
    }
}
