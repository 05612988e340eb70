/// <summary>
/// Factory contract creating a zhd from an mso source.
/// </summary>
internal interface IRecordFactory
{
    zhd Create(mso source);
}
