/// <summary>
/// Builds one object from the Aspose.Diagram assembly in the static constructor, which runs once
/// per application domain. It passes AssemblyLoader.Create four long parameter types and matching
/// long values.
/// </summary>
internal static class DiagramAssemblyHolder
{
    private static readonly object diagramComponent;

    static DiagramAssemblyHolder()
    {
        object[] array = new object[4]
        {
    0L,
    0L,
    0L,
    0L
        };
        System.Type[] array2 = new System.Type[4]
        {
    typeof(long),
    typeof(long),
    typeof(long),
    typeof(long)
        };
        System.Type[] types = array2;
        object[] values = array;
        diagramComponent = AssemblyLoader.Create(typeof(Aspose.Diagram.Diagram).Assembly, types, values);
    }
}
