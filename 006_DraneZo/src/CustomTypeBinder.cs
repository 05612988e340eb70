/*
 * A binder whose only declared type is TransformSource. When invoked, it takes a TransformSource
 * from the container, passes it to another container member and returns true.
 */
using System;

[Serializable]
internal sealed class CustomTypeBinder : aafl
{
    private bool initialized;

    public CustomTypeBinder()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string __n3c2d9c03399d361af1d2bc1b() => StringTable2.GetString2(2121804229);

    private void InitializeTypes() => cjtf = new[] { typeof(TransformSource) };

    public override bool __n79a78b8945cca7949f6b6e85(Container container)
    {
        TransformSource source = container.__n14fe23617208de3485220ab1();
        container.__nc0c9449ad67b969f3c551434().__ne875f02b040abbdfb6c2c41a(source);
        return true;
    }
}
