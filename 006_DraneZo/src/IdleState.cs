/*
 * Named action state whose activation makes itself the current state. Entering and leaving it do
 * nothing.
 */
using System.Linq;

internal sealed class IdleState : ActionBase3
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844678457);
    }

    public override void Activate()
    {
        SetCurrentState(this);
    }

    public override void OnEnter(ChangeArgs args)
    {
    }

    public override void OnExit(ChangeArgs args)
    {
    }
}
