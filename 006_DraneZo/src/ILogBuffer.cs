using System.Collections.Generic;

internal interface ILogBuffer
{
    /// <summary>
    /// Log has only a getter, so the list instance cannot be replaced through this interface.
    /// </summary>
    List<string> Log { get; }

    void Recover();

    void TrimTop();

    void TrimBottom();
}
