/*
 * Reports a count and an index through two int getters.
 */
using SelneNo;

internal interface ICountable
{
    int GetCount();

    int GetIndex();
}
