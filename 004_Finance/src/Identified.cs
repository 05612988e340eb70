/// <summary>
/// Holds an integer identifier that is set once in the constructor and read back.
/// </summary>
internal class Identified
{
    public static int instanceCount;

    private int identifier;

    public Identified(int identifier)
    {
        this.identifier = identifier;
    }

    public int Identifier()
    {
        return identifier;
    }
}
