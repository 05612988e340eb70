internal static class ObjectFactory4
{
    public static StyleBuilder NewNamedBuffer(string name)
    {
        StyleBuilder d = new StyleBuilder(name);
        return d;
    }

    public static StyleBuilder NewEmptyBuffer()
    {
        return new StyleBuilder();
    }

    public static ItemCollector2 NewByteBuffer()
    {
        return new ItemCollector2();
    }
}
