/// <summary>
/// Passes the level of the context, read as a LevelSetting, to the current handler.
/// </summary>
internal sealed class StyleApplier2 : GuardedOperation
{
    protected override void Execute()
    {
        var levelSetting = this.GetContext() as LevelSetting;
        this.GetCurrentHandler().clff(levelSetting.GetLevel());
    }

}
