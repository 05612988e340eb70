/// <summary>
/// Boolean flag that can be set and read, copied into a new holder, or filled from another holder.
/// </summary>
interface IFlagHolder
{
    void SetFlag(bool value);

    bool GetFlag();

    IFlagHolder Copy();

    void CopyFrom(IFlagHolder source);
}
