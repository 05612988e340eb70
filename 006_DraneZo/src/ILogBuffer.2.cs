/*
 * Holds a list of log lines, with recovery and trimming from the top or bottom.
 */
using System.Collections.Generic;

internal interface ILogBuffer {
    List<string> Log { get; }
    void Recover();
    void TrimTop();
    void TrimBottom();
}
