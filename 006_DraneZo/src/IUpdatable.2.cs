/// <summary>
/// Declares a BeginUpdate and EndUpdate pair for bracketing updates.
/// </summary>
internal interface IUpdatable
{
    void BeginUpdate();

    void EndUpdate();
}
