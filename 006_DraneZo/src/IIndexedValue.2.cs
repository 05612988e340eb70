/*
 * Declares a value with a double getter and an int name getter, each also offered against a vo
 * source, plus a count, an index and an active state.
 */
using DraneZo;

internal interface IIndexedValue
{
    double GetValue();
    double GetValue(vo source);
    int GetCount();
    bool IsActive();
    int GetName();
    int GetName(vo source);
    void SetCount(int count);
    int GetIndex();
}
