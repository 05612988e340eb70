/// <summary>
/// Base for field resolvers that re-declares ResolveField and SetField from SettingBase2 as
/// abstract, so every concrete subclass must supply both whatever SettingBase2 declares for them.
/// </summary>
internal abstract class BaseFieldResolver : SettingBase2
{
    public abstract override int ResolveField(string name);

    public abstract override void SetField(IWriterContext context);
}
