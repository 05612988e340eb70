/*
 * Classifies a runtime type by the collection interfaces it implements and caches one accessor per
 * type. Callers can then ask whether a value is dictionary-, collection-, list- or
 * enumerable-like. For types implementing IDictionary<string, TValue>, the accessor also reads
 * values and keys by reflection. The constructor first looks for that string-keyed interface and
 * captures its members, and TryGetValue and GetKeys invoke what it captured.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace DraneZo;

internal sealed class DictionaryAccessor
{
	/// <summary>
	/// Shared across threads; under a race GetOrAdd may run the constructor twice for one type, but
	/// only one accessor is kept.
	/// </summary>
	private static readonly ConcurrentDictionary<Type, DictionaryAccessor> cache = new ConcurrentDictionary<Type, DictionaryAccessor>();

	private static readonly Type genericDictionaryType = typeof(IDictionary<, >);

	private static readonly Type stringType = typeof(string);

	private readonly MethodInfo tryGetValueMethod;

	private readonly PropertyInfo keysProperty;

	private readonly Type valueType;

	private readonly bool isCollectionLike;

	private readonly bool isList;

	private readonly bool isDictionary;

	private readonly bool isEnumerable;

	private readonly PropertyInfo countProperty;

	public bool IsCollectionLike()
	{
		return isCollectionLike;
	}

	public bool IsList()
	{
		return isList;
	}

	public bool IsDictionary()
	{
		return isDictionary;
	}

	public bool HasContainsKey()
	{
		return tryGetValueMethod != null;
	}

	public bool IsEnumerable()
	{
		return isEnumerable;
	}

	public PropertyInfo GetCountProperty()
	{
		return countProperty;
	}

	public bool IsEnumerableLike()
	{
		return IsCollectionLike() || IsDictionary() || IsEnumerable();
	}

	public static DictionaryAccessor Get(Type type)
	{
		return cache.GetOrAdd(type, (Type key) => new DictionaryAccessor(key));
	}

	private DictionaryAccessor(Type type)
	{
		foreach (Type item in type.GetInterfaces())
		{
			// Only the first IDictionary<string, T> found is captured; a dictionary keyed by
			// another type leaves these members null yet can still count as a dictionary through
			// non-generic IDictionary.
			if (item.IsGenericType && item.GetGenericTypeDefinition() == genericDictionaryType && item.GetGenericArguments()[0] == stringType)
			{
				tryGetValueMethod = item.GetMethod(StringTable2.GetString2(2121096509));
				keysProperty = item.GetProperty(StringTable2.GetString2(2121096495));
				valueType = item.GetGenericArguments()[1];
				break;
			}
		}
		// Dictionary wins over collection: such a type is never collection-like, so it gets no
		// count property or list flag.
		isDictionary = tryGetValueMethod != null || typeof(IDictionary).IsAssignableFrom(type);
		isCollectionLike = !IsDictionary() && IsCollectionType(type);
		isEnumerable = typeof(IEnumerable).IsAssignableFrom(type);
		if (IsCollectionLike())
		{
			countProperty = type.GetProperty(StringTable2.GetString2(2121816527)) ?? type.GetProperty(StringTable2.GetString2(2121943404));
			isList = typeof(IList).IsAssignableFrom(type);
		}
	}

	private static bool IsCollectionType(Type type)
	{
		if (typeof(ICollection).IsAssignableFrom(type))
		{
			return true;
		}
		foreach (Type item in type.GetInterfaces())
		{
			if (item.IsGenericType && (item.GetGenericTypeDefinition() == typeof(ICollection<>) || item.GetGenericTypeDefinition() == typeof(IItemCounter<>)))
			{
				return true;
			}
		}
		return false;
	}

	public bool TryGetValue(object target, string key, out object value)
	{
		if (!HasContainsKey())
		{
			ErrorReporter.bvpt(StringTable2.GetString2(2121096474), null);
		}
		try
		{
			// The out argument travels through this array: slot 1 starts as the value type's
			// default (0 for int, null for reference types) and holds the result after Invoke.
			object[] array = new object[2]
			{
				key,
				valueType.IsValueType ? Activator.CreateInstance(valueType) : null
			};
			bool result = (bool)tryGetValueMethod.Invoke(target, array);
			value = array[1];
			return result;
		}
		catch (TargetInvocationException ex) when (ex.InnerException is KeyNotFoundException)
		{
			// Only a KeyNotFoundException thrown inside the invoked method counts as a missing
			// key; other invocation failures propagate.
			value = null;
			return false;
		}
	}

	public ICollection<string> GetKeys(object target)
	{
		if (!HasContainsKey())
		{
			ErrorReporter.bvpt(StringTable2.GetString2(2121096474), null);
		}
		return (ICollection<string>)keysProperty.GetValue(target, null);
	}
}
