/// <summary>
/// Adds twelve fixed strings from StringTable to the inherited acej collection when an instance is
/// constructed; the class declares nothing else, so everything else comes from ServiceBase.
/// </summary>
internal class ReservedKeywordList : ServiceBase
{
    public ReservedKeywordList()
    {
        acej.Add(StringTable.xjd(-301351487));
        acej.Add(StringTable.xjd(-301252996));
        acej.Add(StringTable.xjd(-301288566));
        acej.Add(StringTable.xjd(-300942898));
        acej.Add(StringTable.xjd(-301286145));
        acej.Add(StringTable.xjd(-301286369));
        acej.Add(StringTable.xjd(-300943042));
        acej.Add(StringTable.xjd(-301286206));
        acej.Add(StringTable.xjd(-301286347));
        acej.Add(StringTable.xjd(-301943297));
        acej.Add(StringTable.xjd(-301286166));
        acej.Add(StringTable.xjd(-301286179));
    }
}
