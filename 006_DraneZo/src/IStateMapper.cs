/// <summary>
/// Produces a ReaderState from settings and an incoming ReaderState.
/// </summary>
internal interface IStateMapper
{
    ReaderState Map(SettingsBase settings, ReaderState state);
}
