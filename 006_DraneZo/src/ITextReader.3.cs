/// <summary>
/// Reads text forward: HasMore checks for remaining input, CharAt reads at an offset and Skip
/// advances by a count.
/// </summary>
internal interface ITextReader
{
    bool HasMore();

    char CharAt(int offset);

    void Skip(int count);
}
