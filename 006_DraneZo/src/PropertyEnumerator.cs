using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Turns a type's properties into Candidate objects that can read and write values by reflection.
/// GetCandidates asks BaseTypeProvider for the properties, passing includeAll through. It keeps
/// those with a readable parameterless getter and wraps each in a ReflectedProperty that shares
/// this enumerator's type resolver. A ReflectedProperty reads a value together with the type to
/// treat it as, and writes values back through the property's setter.
/// </summary>
internal sealed class PropertyEnumerator : TypeResolver3
{
    private readonly ITypeResolver typeResolver;
    private readonly bool includeAll;

    public PropertyEnumerator(ITypeResolver typeResolver, bool includeAll)
    {
        // A null resolver throws ArgumentNullException here, so every ReflectedProperty created
        // later has a resolver.
        if (typeResolver is not null)
        {
            this.typeResolver = typeResolver;
        }
        else
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579418115));
        }

        this.includeAll = includeAll;
    }

    private static bool IsReadable(PropertyInfo property)
    {
        if (!property.CanRead)
        {
            return false;
        }

        // GetGetMethod(true) also returns non-public getters, and the zero-parameter check drops
        // indexers such as an Item[int] property, whose getter takes the index.
        return property.GetGetMethod(true).GetParameters().Length == 0;
    }

    public override IEnumerable<Candidate> GetCandidates(System.Type type, object instance)
    {
        // Where and Select are deferred, so filtering and wrapping run only when the result is
        // enumerated. Each enumeration creates new ReflectedProperty objects.
        var properties = Enumerable.Where<PropertyInfo>(BaseTypeProvider.GetProperties(type, this.includeAll), IsReadable);
        return Enumerable.Select<PropertyInfo, Candidate>(properties, CreateCandidate);
    }

    private Candidate CreateCandidate(PropertyInfo property)
    {
        return new PropertyEnumerator.ReflectedProperty(property, this.typeResolver);
    }

    private sealed class ReflectedProperty : Candidate
    {
        private readonly PropertyInfo property;
        private readonly ITypeResolver typeResolver;
        /// <summary>
        /// valueType stays null until SetValueType is called, and while it is null ResolveValue
        /// asks the resolver for a type on every read.
        /// </summary>
        private System.Type valueType;
        private int order;
        private ScalarStyle access;

        [System.Runtime.CompilerServices.SpecialName]
        public string GetName()
        {
            return this.property.Name;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public System.Type GetPropertyType()
        {
            return this.property.PropertyType;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public System.Type GetValueType()
        {
            return this.valueType;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetValueType(System.Type type)
        {
            this.valueType = type;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetOrder()
        {
            return this.order;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetOrder(int value)
        {
            this.order = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool IsWritable()
        {
            return this.property.CanWrite;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public ScalarStyle GetAccess()
        {
            return this.access;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetAccess(ScalarStyle value)
        {
            this.access = value;
        }

        public void SetValue(object target, object value)
        {
            // The null index argument makes this a plain, non-indexed property write.
            this.property.SetValue(target, value, null);
        }

        public IBindingInfo ResolveValue(object target)
        {
            var obj = PropertyExtensions.GetValue(this.property, target);
            System.Type type;
            // An explicit value type wins; otherwise the resolver gets both the declared property
            // type and the value just read.
            if (this.GetValueType() is not null)
            {
                type = this.GetValueType();
            }
            else
            {
                type = this.typeResolver.ResolveType(this.GetPropertyType(), obj);
            }

            return new ServiceRegistration(obj, type, this.GetPropertyType(), this.GetAccess());
        }

        public ReflectedProperty(PropertyInfo property, ITypeResolver typeResolver)
        {
            if (property != null)
            {
                this.property = property;
            }
            else
            {
                throw new System.ArgumentNullException(StringDecoder2.GetString(1579418229));
            }

            if (typeResolver is not null)
            {
                this.typeResolver = typeResolver;
            }
            else
            {
                throw new System.ArgumentNullException(StringDecoder2.GetString(1579418126));
            }

            // New candidates start with ScalarStyle.Any access and order 0 until the setters
            // change them.
            this.SetAccess(ScalarStyle.Any);
        }
    }
}
