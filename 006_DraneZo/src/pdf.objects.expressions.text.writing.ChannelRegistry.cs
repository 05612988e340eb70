/*
 * Holds an ordered list of serializer hooks and two annotation tables, one keyed by name and one
 * by number. Dispatch passes the given dictionary and both tables to each hook in the order the
 * hooks were added. Numbers are keyed by their decimal string, so 7 becomes "7", and registering a
 * name or number again replaces the earlier annotation.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

internal sealed class ChannelRegistry
{
    private readonly System.Collections.Generic.List<ISerializerHook> hooks = new System.Collections.Generic.List<ISerializerHook>();

    private readonly System.Collections.Generic.Dictionary<string, TextAnnotation2> namedEntries = new System.Collections.Generic.Dictionary<string, TextAnnotation2>();

    private readonly System.Collections.Generic.Dictionary<string, TextAnnotation2> numberedEntries = new System.Collections.Generic.Dictionary<string, TextAnnotation2>();

    internal void Add(ISerializerHook hook)
    {
        this.hooks
        .Add(hook);
    }

    internal void RegisterNamed(string name, TextAnnotation2 annotation)
    {
        this.namedEntries[name] = annotation;
    }

    internal void RegisterNumbered(int number, TextAnnotation2 annotation)
    {
        this.numberedEntries[number.ToString()] = annotation;
    }

    internal void Dispatch(ContentWriter3 pdf_dictionary)
    {
        for (int index = 0; index < hooks.Count; index++)
        {
            hooks[index].__nfd300e4e105ae789445464bf(pdf_dictionary, namedEntries, numberedEntries);
        }
    }

    /// <summary>
    /// Returns the live list, so changes made through it affect later dispatches.
    /// </summary>
    internal System.Collections.Generic.List<ISerializerHook> GetEntries()
    {
        return this.hooks;
    }
}
