/*
 * Contract for reading and writing a single boolean flag.
 */
using DraneZo;

internal interface IBoolFlag
{
    bool GetFlag();

    void SetFlag(bool value);
}
