/*
 * Maps a font key to a System.Type through a dictionary that must be non-null when passed to the
 * constructor. A type is written to formFieldType and true returned only when the tag is non-null,
 * its key's amob() is false and the dictionary holds that key. Otherwise the method returns false
 * and leaves formFieldType unchanged.
 */
using System;
using System.Collections.Generic;

internal sealed class TypeNameResolver : ITypeResolver
{
    private readonly IDictionary<DefaultFont, System.Type> mappings;
    
    public TypeNameResolver(IDictionary<DefaultFont, System.Type> mappings)
    {
        if (mappings != null)
        {
            this.mappings = mappings;
        }
        else
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-843746631));
        }
    }
    
    bool ITypeResolver.__ncaf49d441d68a3cf15833184(FontEntry2 tag, ref System.Type formFieldType)
    {
        if (tag != null)
        {
            if (!tag.cize().amob())
            {
                System.Type type;
                if (this.mappings.TryGetValue(tag.cize(), out type))
                {
                    formFieldType = type;
                    return true;
                }
            }
        }
        return false;
    }
}
