/// <summary>
/// Passes the whole buffer to its source in one call and returns that call's result, with brhi set
/// true.
/// </summary>
internal sealed class ChecksumSettingsFactory : BitReader
{
    protected override ReadResult FillBuffer()
    {
        var checkSumItself = GetSource().__nd1eed46ad4ec1925dc3113f4(GetBuffer(), 0, GetBuffer().Length);
        var result = new ReadResult
        {
            brhi = true,
            brhj = checkSumItself
        };

        return result;
    }
}
