/*
 * Exposes a list of log strings plus operations to recover and to trim top or bottom.
 */
using System.Collections.Generic;

internal interface ILogRecovery
{
    List<string> Log {
        get;
    }
    void Recover();
    void TrimTop();
    void TrimBottom();
}
