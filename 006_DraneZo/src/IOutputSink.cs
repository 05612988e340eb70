/*
 * Writes named measurements with an important flag, as one value, as a list with a separator, or
 * as a name alone.
 */
using System.Collections.Generic;

internal interface IOutputSink
{
    void Write(string name, IMeasurement value, bool important);

    void WriteAll(string name, System.Collections.Generic.List<IMeasurement> values, bool important, CssValue3 separator);

    void WriteName(string name, bool important);
}
