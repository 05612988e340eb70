/// <summary>
/// Forward character reader that can look ahead by offset and skip characters.
/// </summary>
internal interface ICharSource
{
    bool HasNext();
    char CharAt(int offset);
    void Skip(int count);
}
