/// <summary>
/// Logging contract extending jae, made of twenty-seven overloads spread over WriteEntry and the
/// numbered WriteEntry2 to WriteEntry10. Each overload takes an object first, and every one except
/// WriteEntry(object) ends with an IPageInfo, with strings, bool flags or cca, aii or dqb values
/// between. Many overloads share the shape (object, string, string, IPageInfo) and differ only by
/// the number in their name, so the entry kind is chosen by method name, not by argument types, and
/// the compiler cannot tell a call to the wrong numbered variant from the right one.
/// </summary>
internal interface IEventLogger : jae
{
    void WriteEntry2(object p0, string p1, cca p2, IPageInfo p3);

    void WriteEntry(object p0, string p1, string p2, string p3, bool p4, IPageInfo p5);

    void WriteEntry(object p0, string p1, cca p2, string p3, IPageInfo p4);

    void WriteEntry(object p0, string p1, string p2, bool p3, IPageInfo p4);

    void WriteEntry2(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry2(object p0, string p1, string p2, bool p3, IPageInfo p4);

    void WriteEntry7(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry6(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry(object p0, IPageInfo p1);

    void WriteEntry3(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry4(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry(object p0, string p1, cca p2, bool p3, IPageInfo p4);

    void WriteEntry(object p0, string p1, string p2, string p3, aii p4, IPageInfo p5);

    void WriteEntry5(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry3(object p0, string p1, IPageInfo p2);

    void WriteEntry(object p0, string p1, dqb p2, IPageInfo p3);

    void WriteEntry(object p0, string p1, string p2, string p3, IPageInfo p4);

    void WriteEntry8(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry9(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry10(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry(object p0, string p1, string p2, IPageInfo p3);

    void WriteEntry3(object p0, string p1, string p2, bool p3, IPageInfo p4);

    void WriteEntry2(object p0, string p1, IPageInfo p2);

    void WriteEntry(object p0, string p1, IPageInfo p2);

    void WriteEntry(object p0);

    void WriteEntry(object p0, string p1, cca p2, IPageInfo p3);

    void WriteEntry4(object p0, string p1, IPageInfo p2);
}
