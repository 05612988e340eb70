/*
 * Describes code by source, name, labels, file name, range, slots, an optimized flag and a nested
 * int jump table, plus single-int helpers and Combine.
 */
using System.Collections.Generic;

internal interface IInstructionSet
{
    string GetSource();

    string GetName();

    List<string> GetLabels();

    string GetFileName();

    TextRange GetRange();

    int Increase(int value);

    int Decrease(int value);

    int Negate(int value);

    int Halve(int value);

    int Double(int value);

    int Invert(int value);

    int Offset(int value);

    int Combine(int first, int second);

    int[] GetSlots();

    bool IsOptimized();

    Dictionary<int, Dictionary<int, int>> GetJumpTable();
}
