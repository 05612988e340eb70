/// <summary>
/// For a GroupNode4 result with a non-null inner value, calls ayxg.cvyz, runs the base handling on
/// the inner value, then on the result itself, and finally calls ayxg.cvza. Any other result
/// receives only the base handling.
/// </summary>
internal sealed class ConditionalApplier : sfn
{
    public override void __n5b830ae4569c5727e238a5c3(
            CommandResult result)
    {
        __n403e4acc69f8940dddeccc9c(result);
        base.__n5b830ae4569c5727e238a5c3(result);
        GroupNode4 group = result as GroupNode4;
        if (group != null && group.__n08fe3d29fc8da9203ea83161() != null)
        {
            ayxg.cvza();
        }
    }

    /// <summary>
    /// Called on its own, this performs only the opening half of that bracket and never calls
    /// ayxg.cvza.
    /// </summary>
    public override void __n403e4acc69f8940dddeccc9c(
            CommandResult result)
    {
        GroupNode4 group = result as GroupNode4;
        if (group == null || group.__n08fe3d29fc8da9203ea83161() == null)
        {
            return;
        }

        ayxg.cvyz();
        base.__n5b830ae4569c5727e238a5c3((CommandResult)group.__n08fe3d29fc8da9203ea83161());
    }
}
