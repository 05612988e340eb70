/*
 * Exposes the readable properties of a type as IPropertyInfo2 entries. EnumerateEntries takes the
 * properties MemberLister.cpan lists, keeps those with a parameterless getter and wraps each in a
 * PropertyEntry. Each entry reads its value and reports its type as the one set through
 * SetPropertyType or, failing that, whatever the resolver gives for the property type and the
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal sealed class PropertyEntryProvider : PropertyProvider
{
	private readonly ITypeResolver2 typeInfoSource;

	private readonly bool concretePocosOnly;

	public PropertyEntryProvider(ITypeResolver2 pocoTypeInfoSource, bool concretePocosOnly)
	{
		if (pocoTypeInfoSource == null)
		{
			throw new ArgumentNullException(StringTable.bjbg(390407011));
		}
		typeInfoSource = pocoTypeInfoSource;
		this.concretePocosOnly = concretePocosOnly;
	}

	private static bool IsReadable(PropertyInfo prop)
	{
		bool result;
		if (prop.CanRead)
		{
			// GetGetMethod(true) includes non-public getters; a getter with parameters belongs to
			// an indexer, which is excluded.
			result = prop.GetGetMethod(true).GetParameters().Length == 0;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public override IEnumerable<IPropertyInfo2> EnumerateEntries(Type type, object instance)
	{
		// Evaluated lazily, so each enumeration builds new entries with default index and
		// accessor.
		return MemberLister.cpan(type, concretePocosOnly).Where(IsReadable).Select(CreateEntry);
	}

	private IPropertyInfo2 CreateEntry(PropertyInfo prop)
	{
		return new PropertyEntry(prop, typeInfoSource);
	}

	private sealed class PropertyEntry : IPropertyInfo2
	{
		private readonly PropertyInfo property;

		private readonly ITypeResolver2 typeInformationSource;

		/// <summary>
		/// Set through SetPropertyType and read by GetDeclaringType; when null, GetValue asks the
		/// resolver instead.
		/// </summary>
		private Type declaredType;

		private int index;

		private ScalarStyle accessor;

		public PropertyEntry(PropertyInfo property, ITypeResolver2 typeInformationSource)
		{
			if (property == null)
			{
				throw new ArgumentNullException(StringTable.bjbg(390407001));
			}
			if (typeInformationSource == null)
			{
				throw new ArgumentNullException(StringTable.bjbg(390406996));
			}
			this.property = property;
			this.typeInformationSource = typeInformationSource;
			SetAccessor(ScalarStyle.Any);
		}

		public string GetName()
		{
			return property.Name;
		}

		public Type GetPropertyType()
		{
			return property.PropertyType;
		}

		public Type GetDeclaringType()
		{
			return declaredType;
		}

		public void SetPropertyType(Type type)
		{
			declaredType = type;
		}

		public int GetIndex()
		{
			return index;
		}

		public void SetIndex(int value)
		{
			index = value;
		}

		public bool IsReadOnly()
		{
			return property.CanWrite;
		}

		public ScalarStyle GetAccessor()
		{
			return accessor;
		}

		public void SetAccessor(ScalarStyle value)
		{
			accessor = value;
		}

		public void SetValue(object target, object value)
		{
			// Passes no index arguments; PropertyInfo throws when the property has no setter.
			property.SetValue(target, value, null);
		}

		public IValueHolder2 GetValue(object target)
		{
			object value = ValueReader.ecem(property, target);
			Type type = GetDeclaringType() != null ? GetDeclaringType() : typeInformationSource.ResolveType(GetPropertyType(), value);
			return new ValueInfo(value, type, GetPropertyType(), GetAccessor());
		}
	}
}
