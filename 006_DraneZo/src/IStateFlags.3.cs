/*
 * Bool state queries, plus a state value and a TimeSpan returned by GetObject.
 */
using System;

internal interface IStateFlags
{
    bool State();

    bool InstallControl();

    IStateValue componentAdapter();

    bool IsComponentAdapter();

    TimeSpan GetObject();
}
