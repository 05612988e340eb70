/// <summary>
/// Holds two int values, each readable and writable through get and set methods.
/// </summary>
internal interface IIntPairHolder
{
    int GetFirstValue();
    void SetFirstValue(int p0 );
    int GetSecondValue();
    void SetSecondValue(int p0 );
}
