using System.Collections.Generic;
internal sealed class LayoutBuilder5
{
    /// <summary>
    /// Passes the arguments straight through to a new text style.
    /// </summary>
    public TextStyle7 CreateRun(List<string> values, float size, string name, int index)
    {
        return new TextStyle7(values, size, name, index);
    }
}
