/*
 * Parameterless Reset and Flush operations.
 */
using System.Drawing.Drawing2D;

internal interface IResettable3 {
    void Reset();
    void Flush();
}
