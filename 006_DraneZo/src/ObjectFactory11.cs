using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Creates instances of types, mapping interface types to concrete types.
/// </summary>
internal sealed class ObjectFactory11 : IValueProvider2
{
    #region Dictionaries

    /// <summary>
    /// Maps a generic interface type to its implementing generic type.
    /// </summary>
    private readonly Dictionary<Type, Type> genericMappings
        = new Dictionary<Type, Type>
              {
                  {typeof(IEnumerable<>), typeof(List<>)},
                  {typeof(ICollection<>), typeof(List<>)},
                  {typeof(IList<>), typeof(List<>)},
                  {typeof(IDictionary<,>), typeof(Dictionary<,>)},
              };

    /// <summary>
    /// Maps an interface type to its implementing type.
    /// </summary>
    private readonly Dictionary<Type, Type> mappings
        = new Dictionary<Type, Type>
              {
                  {typeof(IEnumerable), typeof(List<Object>)},
                  {typeof(ICollection), typeof(List<Object>)},
                  {typeof(IList), typeof(List<Object>)},
                  {typeof(IDictionary), typeof(Dictionary<Object, Object>)},
              };

    #endregion

    #region Constructors

    /// <summary>
    /// Initialises a new <see cref="ObjectFactory11"/>.
    /// </summary>
    public ObjectFactory11()
    {
    }

    /// <summary>
    /// Initialises a new <see cref="ObjectFactory11"/> using specified mappings.
    /// </summary>
    /// <param name="mappings">The mappings of an interface type to its implementing type.</param>
    /// <exception cref="InvalidOperationException">An implementing type does not implement its interface type.</exception>
    public ObjectFactory11(IDictionary<Type, Type> mappings)
    {
        // Each pair is checked before it is added, so a bad pair throws after any earlier pairs
        // have already been added to the default mappings.
        foreach (var pair in mappings)
        {
            var oobType = pair.Key;
            var ibType = pair.Value;
            // The implementing type has to be assignable to the interface, or the instance created
            // later could not be used as the requested type.
            if (false == oobType.IsAssignableFrom(ibType))
            {
                throw new InvalidOperationException(String.Format(StringDecoder2.GetString(1579418651), ibType, oobType));
            }

            // Add throws on a key already present, so passing one of the default non-generic
            // interfaces, or the same key twice, fails instead of replacing it.
            this.mappings.Add(oobType, ibType);
        }
    }

    #endregion

    #region IValueProvider2

    /// <summary>
    /// Creates an instance of the specified type.
    /// </summary>
    /// <param name="type">The type of the instance to be created.</param>
    /// <returns>The new instance.</returns>
    public object GetValue(Type type)
    {
        if (BaseTypeProvider.byas(type))
        {
            if (BaseTypeProvider.byaq(type))
            {
                Type ibType;
                // Generic lookups use the open definition, so for example IList<string> finds
                // List<> and is closed over string to give List<string>.
                if (this.genericMappings.TryGetValue(type.GetGenericTypeDefinition(), out ibType))
                {
                    type = ibType.MakeGenericType(type.GetGenericArguments());
                }
            }
            else
            {
                Type ibType;
                // Non-generic interfaces map to object-typed collections, so IList becomes
                // List<Object>.
                if (this.mappings.TryGetValue(type, out ibType))
                {
                    type = ibType;
                }
            }
        }

        // Types with no mapping fall through unchanged, so a class with a public parameterless
        // constructor is created as it is.
        try
        {
            return Activator.CreateInstance(type);
        }
        catch (Exception e)
        {
            // Any failure from Activator, such as no parameterless constructor or an unmapped
            // abstract type, is wrapped with the type's full name; the original error is kept as
            // the inner exception.
            throw new InvalidOperationException(String.Format(StringDecoder2.GetString(1579419427), type.FullName), e);
        }
    }

    #endregion
}
