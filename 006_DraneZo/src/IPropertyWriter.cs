/// <summary>
/// Writes values under an sgl key. These are wjz values, single or in an array or a string-keyed
/// dictionary, each with an enb, or bools, ints, strings, doubles and kjw objects. Clear takes only
/// the key, and GetNullable reads by a teb instead of an sgl.
/// </summary>
interface IPropertyWriter
{
    
    void Set(sgl p0, wjz p1, enb p2);
    
    void SetArray(sgl p0, wjz[] p1, enb p2);
    
    void SetBool(sgl p0, bool p1);
    
    void SetDictionary(sgl p0, System.Collections.Generic.Dictionary<string, wjz> p1, enb p2);
    
    void SetInt(sgl p0, int p1);
    
    void SetString(sgl p0, string p1);
    
    void Clear(sgl p0);
    
    void SetDouble(sgl p0, double p1);
    
    void SetObject(sgl p0, kjw p1, enb p2);
    
    wjz? GetNullable(teb p0);
}
