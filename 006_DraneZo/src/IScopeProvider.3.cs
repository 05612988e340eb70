/*
 * Supplies one mw scope object.
 */
using System.Runtime.CompilerServices;

    internal interface IScopeProvider
    {
        mw GetScope();
    }
