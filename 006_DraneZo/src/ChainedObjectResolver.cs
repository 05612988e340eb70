/*
 * Resolves a value of a requested type from a style source. An ordered list of type mappers may
 * first rewrite the target type, then each resolver is tried in turn until one succeeds, and the
 * result is converted back to the type the caller asked for. Nested values go through the reader
 * passed in, so a resolver can recurse through the whole chain.
 */
using System;
using System.Collections.Generic;

internal sealed class ChainedObjectResolver : IChainedReader
{
    private readonly IList<ITypeResolver2> resolvers;

    private readonly IList<ITypeResolver3> typeMappers;

    /// <summary>
    /// Both lists are required. The resolver list is checked first, so when both are null the
    /// exception names that argument.
    /// </summary>
    public ChainedObjectResolver(IList<ITypeResolver2> resolverList, IList<ITypeResolver3> mapperList)
    {
        if (resolverList != null)
        {
            resolvers = resolverList;
            if (mapperList != null)
            {
                typeMappers = mapperList;
                return;
            }
            throw new ArgumentNullException(StringDecoder2.GetString(1579420719));
        }
        throw new ArgumentNullException(StringDecoder2.GetString(1579420698));
    }

    public object ResolveObject(IStyleSource source, Type targetType, ServiceContainer2 services, IChainedReader reader)
    {
        ContextualHandler2 handler;
        // The success flag is ignored, so handler may stay null: MapType receives it as is, and
        // the error paths fall back to LayerGrid.Default.
        StreamExtensions.TryRead<ContextualHandler2>(source, out handler);
        Type type = MapType(handler, targetType);
        // Resolvers get this callback for nested values. It routes through the supplied reader
        // rather than this instance, so the outer chain stays in control of recursion.
        Func<IStyleSource, Type, object> func = (IStyleSource innerSource, Type innerType) => reader.ResolveObject(innerSource, innerType, services, reader);
        try
        {
            foreach (ITypeResolver2 item in resolvers)
            {
                // The first resolver that succeeds wins. Its result is converted to targetType,
                // not to the mapped type it was resolved as.
                if (item.TryResolve(source, type, func, out object result))
                {
                    return ValueConverter2.Convert(result, targetType);
                }
            }
        }
        catch (ConversionException)
        {
            // Conversion errors pass through unchanged so they are not wrapped twice; any other
            // exception is wrapped with the handler's positions.
            throw;
        }
        catch (Exception ex)
        {
            throw new ConversionException(handler?.GetFirst() ?? LayerGrid.Default, handler?.GetSecond() ?? LayerGrid.Default, StringDecoder2.GetString(1579418966), ex);
        }
        // Reached only when no resolver claimed the type; the message carries the requested type's
        // assembly-qualified name.
        throw new ConversionException(handler?.GetFirst() ?? LayerGrid.Default, handler?.GetSecond() ?? LayerGrid.Default, string.Format(StringDecoder2.GetString(1579420704), targetType.AssemblyQualifiedName));
    }

    private Type MapType(ContextualHandler2 handler, Type type)
    {
        // Mappers run in list order and the first one returning true stops the search; because
        // type is passed by ref, a mapper that returns false can still have altered it.
        foreach (ITypeResolver3 item in typeMappers)
        {
            if (item.TryMap(handler, ref type))
            {
                break;
            }
        }
        return type;
    }
}
