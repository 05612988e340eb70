/// <summary>
/// Registers itself in a command dictionary under a decoded key, and Dictionary.Add throws if that
/// key is already taken. Execute sets an advance from LayoutContext2 only when GetDistributeUnits
/// is true. It then refreshes the factory, turns fit-window off and runs a block formatted with 0.7
/// times GetWardTime, so a ward time of 2 yields 1.4. DoGetContent turns fit-window on and runs
/// that block plus a second one. Each returns its input or output string unchanged.
/// </summary>
internal sealed class SavingState : CommandBase
{
    // Methods
    internal override string DoGetContent(string input, string output)
    {
        this.GetFactory().SetZoomDuringPresentation(true);
        this.GetFactory().SetFitWindow(true);
        this.GetRunner().DoBlock(string.Format(StringTable2.DecodeString(935771268), (object)(0.7 * this.GetFactory().GetWardTime())), string.Empty);
        this.GetRunner().DoBlock(StringTable2.DecodeString(935819970), string.Empty);
        return output;
    }
    internal override string Execute(string input)
    {
        if (this.GetFactory().GetDistributeUnits())
        {
            this.GetFactory().SetZoomDuringPresentation(true);
            this.GetFactory().SetAdvanceTo(new Advance(new LayoutContext2(this.GetFactory()).GetValue()));
        }
        this.GetFactory().SetMergePropertyRightAct(true);
        this.GetFactory().Refresh();
        this.GetFactory().SetFitWindow(false);
        this.GetRunner().DoBlock(string.Format(StringTable2.DecodeString(935771268), (object)(0.7 * this.GetFactory().GetWardTime())), string.Empty);
        return input;
    }
    internal override void Register(System.Collections.Generic.Dictionary<string, CommandBase> commands)
    {
        string key = StringTable2.DecodeString(935819989);
        commands.Add(key, this);
    }
}
