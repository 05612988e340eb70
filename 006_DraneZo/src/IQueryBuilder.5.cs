/// <summary>
/// Builder contract whose Build turns an mfb into a qat.
/// </summary>
internal interface IQueryBuilder
{
    qat Build(mfb p0);
}
