/// <summary>
/// Maps a dfs source to an sdw context through one method.
/// </summary>
internal interface IContextProvider3
{
    sdw GetContext(dfs source);
}
