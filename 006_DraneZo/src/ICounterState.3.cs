/*
 * Counter with a count, limit, index and name; Increment takes a step and returns an int, and
 * Reset also has a form without an argument.
 */
using System.Drawing.Drawing2D;

internal interface ICounterState
{
    void Initialize();

    int Increment(int step);

    int GetCount();

    int GetLimit();

    void Reset(int value);

    // overload pair
    void Reset();

    void SetCount(int count);

    void SetLimit(int limit);

    int GetIndex();
    string GetName();
}
