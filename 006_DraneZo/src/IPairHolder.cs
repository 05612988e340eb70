/// <summary>
/// COM-visible holder with get and set access to a pbb first and an asd second.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IPairHolder
{
    pbb GetFirst();
    void SetFirst(pbb first);
    asd GetSecond();
    void SetSecond(asd second);
}
