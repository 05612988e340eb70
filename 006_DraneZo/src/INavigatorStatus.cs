/*
 * Exposes a read-only online flag to script as onLine.
 */
using System.Resources;

[Stable]
internal interface INavigatorStatus
{
    [ScriptName("onLine")]
    bool OnLine { get; }

}
