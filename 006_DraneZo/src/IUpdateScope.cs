/// <summary>
/// Two bracket pairs, BeginUpdate with EndUpdate and BeginBatch with EndBatch.
/// </summary>
internal interface IUpdateScope
{
    void BeginUpdate();

    void EndUpdate();

    void BeginBatch();

    void EndBatch();
}
