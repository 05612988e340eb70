/*
 * Counter contract with reset, add, step and limit settings, plus reads of count, index, value and
 * label.
 */
using DraneZo;

internal interface ICounter2
{
    void Reset();

    int Add(int value);

    int GetCount();

    int GetIndex();

    void Increment(int step);

    void Increment();

    void SetLimit(int limit);

    void SetStep(int step);

    int GetValue();

    string GetLabel();
}
