/*
 * Static factory for path state machines, resource locators and font handlers. CreateShape picks a
 * symbol or unicode handler by the symbolic flag and passes it a shared two-entry table of ushort
 * pairs, built once per kind on first use.
 */
using System.Collections.Generic;
using System.Threading;

internal static class ObjectFactory4
{
    private static KeyValuePair<ushort, ushort>[] unicodeEncodings;
    private static KeyValuePair<ushort, ushort>[] symbolEncodings;

    public static IStateMachine2 CreateSource(PathLink link)
    {
        return new PathStateMachine(link);
    }

    public static IResourceLocator CreateFactory()
    {
        return new DefaultResourceLocator();
    }

    public static IReset CreateNamed(PathLink link, string name)
    {
        return new CMapFontHandler(link, name);
    }

    public static IHandler2 CreateShape(FontDescriptorObject descriptor, PathLink link, int index, string name, bool symbolic)
    {
        if (symbolic)
        {
            // Volatile read and write publish the table only after it is fully filled; two threads
            // may both build it, but both builds hold the same pairs, so either result serves.
            KeyValuePair<ushort, ushort>[] encodings = Volatile.Read(ref symbolEncodings);
            if (encodings == null)
            {
                encodings = new KeyValuePair<ushort, ushort>[2];
                encodings[0] = new KeyValuePair<ushort, ushort>(3, 0);
                encodings[1] = new KeyValuePair<ushort, ushort>(1, 0);
                Volatile.Write(ref symbolEncodings, encodings);
            }
            return new SymbolFontHandler(descriptor, link, index, name, encodings);
        }
        // Same lazy pattern as the symbolic table, with a different first pair.
        KeyValuePair<ushort, ushort>[] pairs = Volatile.Read(ref unicodeEncodings);
        if (pairs == null)
        {
            pairs = new KeyValuePair<ushort, ushort>[2];
            pairs[0] = new KeyValuePair<ushort, ushort>(3, 1);
            pairs[1] = new KeyValuePair<ushort, ushort>(1, 0);
            Volatile.Write(ref unicodeEncodings, pairs);
        }
        return new UnicodeFontHandler(descriptor, link, index, name, pairs);
    }
}
