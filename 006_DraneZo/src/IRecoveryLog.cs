/*
 * String log that can be recovered and trimmed at its top or bottom.
 */
using System.Collections.Generic;

internal interface IRecoveryLog
{
    List<string> Log { get; }

    void Recover();

    void TrimTop();

    void TrimBottom();
}
