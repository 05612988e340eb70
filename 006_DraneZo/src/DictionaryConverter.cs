/*
 * Resolves dictionary-typed targets. TryResolve gets an instance from the injected value provider
 * and takes key and value types from the type's generic IDictionary<,> base, or uses object for a
 * type that is only a non-generic IDictionary. It then hands the dictionary to PopulateDictionary.
 * Generic instances that are not also a non-generic IDictionary are wrapped in
 * ReadOnlyDictionaryAdapter first, so population always goes through one interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable
internal sealed partial class DictionaryConverter : ITypeResolver2
{
    private readonly IValueProvider2 valueProvider;

    public DictionaryConverter(IValueProvider2 provider)
    {
        if (provider != null)
        {
            valueProvider = provider;
            return;
        }
        // A null provider is rejected here, so valueProvider is never null once construction
        // succeeds.
        throw new ArgumentNullException(StringDecoder2.GetString(1579432576));
    }

    bool ITypeResolver2.TryResolve(IStyleSource source, Type type, Func<IStyleSource, Type, object> factory, out object result)
    {
        Type keyType;
        Type valueType;
        IDictionary dictionary;
        Type dictionaryInterface = TypeSearch.FindGenericBase(type, typeof(IDictionary<,>));
        if (dictionaryInterface != null)
        {
            Type[] arguments = dictionaryInterface.GetGenericArguments();
            keyType = arguments[0];
            valueType = arguments[1];
            result = valueProvider.GetValue(type);
            dictionary = result as IDictionary;
            if (dictionary == null)
            {
                // The adapter is built by reflection for the resolved key and value types and
                // wraps the provider's object; the out result still returns that object, not the
                // adapter.
                dictionary = (IDictionary)Activator.CreateInstance(typeof(ReadOnlyDictionaryAdapter<,>).MakeGenericType(new Type[] { keyType, valueType }), new object[] { result });
            }
        }
        else if (typeof(IDictionary).IsAssignableFrom(type))
        {
            keyType = typeof(object);
            valueType = typeof(object);
            result = valueProvider.GetValue(type);
            // The cast throws InvalidCastException if the provider returns an object that is not
            // an IDictionary.
            dictionary = (IDictionary)result;
        }
        else
        {
            result = null;
            return false;
        }
        PopulateDictionary(keyType, valueType, source, factory, dictionary);
        return true;
    }
}
#pragma warning restore
