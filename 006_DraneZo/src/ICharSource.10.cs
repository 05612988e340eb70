/// <summary>
/// Character input that reports whether more remain, reads a character at an int position, and
/// skips by a count.
/// </summary>
internal interface ICharSource
{
    bool HasNext();

    char CharAt(int p0);

    void Skip(int p0);
}
