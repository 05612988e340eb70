/*
 * Keeps attribute instances registered per attribute type, property name and container type, and
 * answers which one applies to a given type by picking the registration nearest in that type's
 * chain. AddAttribute appends a RegisteredAttribute to the list under an AttributeKey2 and refuses
 * an equal entry. GetAttribute scores each entry of one list with GetInheritanceDistance and keeps
 * the best. Copy rebuilds fresh lists by re-adding every entry, so the two registries share the
 * attribute instances but not the lists.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

sealed class AttributeRegistry
{
	/// <summary>
	/// One list per attribute type and property name; entries keep insertion order, which decides
	/// ties in GetAttribute.
	/// </summary>
	private readonly Dictionary<AttributeKey2, List<RegisteredAttribute>> attributes = new Dictionary<AttributeKey2, List<RegisteredAttribute>>();



   public T GetAttribute<T>(Type containerType, String propertyName) where T : Attribute
   {
      int bestRank;

      RegisteredAttribute bestHolder;

      String propertyKey = propertyName;

      List<RegisteredAttribute> list1;
      // The key uses typeof(T) while AddAttribute keys by the instance's runtime type, so only
      // attributes whose exact type is T are found.
      if (attributes.TryGetValue(new AttributeKey2(typeof(T), propertyKey), out list1))
      {
         bestRank = 0;
         bestHolder = null;
         foreach (RegisteredAttribute holder in list1)
         {
            // Smaller positive ranks win. A rank of 0 means the type is unrelated, so unrelated entries
            // never beat a related one, and on equal ranks the earlier entry stays.
            int rank = holder.GetInheritanceDistance(containerType);
            if (rank > 0 && (bestRank == 0 || rank < bestRank))
            {
               bestRank = rank;
               bestHolder = holder;
            }
         }
         // bestRank stays 0 when no entry relates to containerType, and then null is returned.
         if (bestRank > 0)
            return (T)bestHolder.AttributeInstance;
      }
      return null;
   }

	public void AddAttribute(Type containerType, String propertyName, Attribute attribute)
	{
		RegisteredAttribute holder = new RegisteredAttribute(containerType, attribute);

		AttributeKey2 key = new AttributeKey2(attribute.GetType(), propertyName);

		List<RegisteredAttribute> list1;
		if (!attributes.TryGetValue(key, out list1))
		{
			list1 = new List<RegisteredAttribute>();
			attributes.Add(key, list1);
		}
		else if (list1.Contains(holder))
		{
			throw new InvalidOperationException(String.Format("Trying to add an attribute instance that is already registered. Instance={0}, ContainerType={1}, PropertyName={2}.", attribute, containerType.FullName, propertyName));
		}

		list1.Add(holder);
	}



	public AttributeRegistry Copy()
	{
		AttributeRegistry clone = new AttributeRegistry();
		KeyValuePair<AttributeKey2, List<RegisteredAttribute>> kvP;
		foreach (KeyValuePair<AttributeKey2, List<RegisteredAttribute>> kv in attributes)
		{
			kvP = kv;
			foreach (RegisteredAttribute holder in kvP.Value)
			{
				clone.AddAttribute(holder.ContainerType, kvP.Key.PropertyName, holder.AttributeInstance);
			}
		}
		return clone;
	}


	public void AddPropertyAttribute<TClass>(Expression<Func<TClass, object>> propertyGetterExpression, Attribute attribute)
	{
		PropertyInfo pInfo = PropertyNameResolver.GetProperty(propertyGetterExpression);
		AddAttribute(typeof(TClass), pInfo.Name, attribute);
	}



	private sealed class RegisteredAttribute
	{
		public readonly Type ContainerType;
		public readonly Attribute AttributeInstance;
		public RegisteredAttribute(Type containerType, Attribute attribute)
		{
			ContainerType = containerType;
			AttributeInstance = attribute;
		}
		public override Boolean Equals(Object obj)
		{
			if (obj != null && obj is RegisteredAttribute)
			{
				RegisteredAttribute other = (RegisteredAttribute)obj;
				return this.ContainerType == other.ContainerType && this.AttributeInstance.Equals(other.AttributeInstance);
			}
			return false;
		}
		public override int GetHashCode()
		{
			return HashCombiner.CombineHash(this.ContainerType.GetHashCode(), AttributeInstance.GetHashCode());
		}


		/// <summary>
		/// Counts 1 for otherType itself, 2 for the next type BaseTypeProvider yields, and so on. A
		/// match only through an interface gets the full chain length, which ranks below every
		/// class in the chain. Example: for a chain C, B, object an entry for B scores 2 and one
		/// for an interface of C scores 3.
		/// </summary>
		public int GetInheritanceDistance(Type otherType)
		{
			int rank = 0;

			for (Type t = otherType; t != null; t = BaseTypeProvider.GetBaseType(t))
			{
				rank += 1;
				if (t == ContainerType)
					return rank;
			}

         if (otherType.GetInterfaces().Contains(ContainerType))
            return rank;

			return 0;
		}
	}


	private struct AttributeKey2
	{
		public readonly Type AttributeType;
		public readonly String PropertyName;
		public AttributeKey2(Type type, String propertyName)
		{
			AttributeType = type;
			PropertyName = propertyName;
		}
		public override Boolean Equals(Object obj)
		{
			if (obj != null && obj is AttributeKey2)
			{
				AttributeKey2 other = (AttributeKey2)obj;
				return this.AttributeType == other.AttributeType && this.PropertyName.Equals(other.PropertyName);
			}
			return false;
		}
		public override int GetHashCode()
		{
			return this.AttributeType.GetHashCode() ^ PropertyName.GetHashCode();
		}
	}



}
