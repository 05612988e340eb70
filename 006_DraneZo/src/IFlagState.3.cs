/// <summary>
/// gwn extension with a boolean flag that can be set, queried and cleared.
/// </summary>
interface IFlagState : gwn
{
    void SetFlag(bool value);

    bool IsFlagged();

    void ClearFlag();
}
