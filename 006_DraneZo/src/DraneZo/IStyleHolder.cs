/*
 * Contract to set, and read back, a LookupPair style value.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IStyleHolder
{
    void SetStyle(LookupPair style);

    LookupPair GetStyle();
}
