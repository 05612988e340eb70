using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Indexed collection of wsk items that also holds four kql values with getters and setters and
/// reports whether it is empty.
/// </summary>
internal interface IStyleCollection : tem, IIndexedEnumerable<wsk>, IEnumerable<wsk>, IEnumerable
{
    kql GetFirst2();
    void SetFirst(kql p0);
    kql GetSecond2();
    void SetSecond(kql p0);
    kql GetThird2();
    void SetThird(kql p0);
    kql GetFourth2();
    void SetFourth(kql p0);
    bool IsEmpty();
}
