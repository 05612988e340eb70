/// <summary>
/// Two-part contract: check whether preparation is done, and perform it.
/// </summary>
internal interface IPreparable
{
    bool IsPrepared();

    void Prepare();
}
