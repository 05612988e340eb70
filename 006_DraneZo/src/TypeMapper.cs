/*
 * Resolves a type through a fixed lookup table that the constructor checks once: each mapped value
 * must be assignable to its key, or an InvalidOperationException is thrown.
 */
using System;

sealed class TypeMapper : ITypeResolver3
{
    readonly System.Collections.Generic.IDictionary<System.Type, System.Type> canvasTypes;

    public TypeMapper(System.Collections.Generic.IDictionary<System.Type, System.Type> canvasTypes)
    {
        if (canvasTypes == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579418630));
        }

        foreach (System.Collections.Generic.KeyValuePair<System.Type, System.Type> element in canvasTypes)
        {
            if (!element.Key.IsAssignableFrom(element.Value))
            {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1579418651), element.Value, element.Key));
            }
        }

        this.canvasTypes = canvasTypes;
    }

    /// <summary>
    /// On a hit, sourceType is overwritten with the mapped type and true is returned. On a miss it
    /// stays unchanged. The handler argument is not read.
    /// </summary>
    public bool TryMap(ContextualHandler2 handler, ref System.Type sourceType)
    {
        if (canvasTypes.TryGetValue(sourceType, out var value))
        {
            sourceType = value;
            return true;
        }

        return false;
    }
}
