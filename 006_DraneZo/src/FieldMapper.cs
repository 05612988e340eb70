/*
 * Lists every public and non-public field of a type as a candidate member. Each candidate reads
 * and writes its field by reflection. When the value is read, the type of that value comes from a
 * type set earlier on the candidate, or else from the resolver given to the mapper.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using static System.Linq.Enumerable;

internal sealed class FieldMapper : TypeResolver3
{
    private readonly ITypeResolver resolver;

    public FieldMapper(ITypeResolver resolver)
    {
        // A null resolver throws before any field is assigned.
        if (resolver != null)
        {
            this.resolver = resolver;
            return;
        }
        throw new ArgumentNullException(StringDecoder2.GetString(1579418208));
    }

    public override IEnumerable<Candidate> GetFinderProps(Type genericType, object genericValue)
    {
        // The value argument plays no part; candidates depend only on the type's fields.
        IEnumerable<FieldInfo> holderInfo = BaseTypeProvider.GetPublicAndNonPublicFields(genericType);
        // Select is lazy, so each enumeration of the result builds new FieldMapping objects.
        return holderInfo.Select(x => (Candidate)new FieldMapping(x, resolver));
    }

    private sealed class FieldMapping : Candidate
    {
        private readonly FieldInfo _propfinfo;

        private readonly ITypeResolver propResolver;

        private Type m_propType;

        private int m_propUsage;

        private ScalarStyle m_access;

        public FieldMapping(FieldInfo propfinfo, ITypeResolver resolver)
        {
            _propfinfo = propfinfo;
            propResolver = resolver;
            // Every mapping starts with ScalarStyle.Any until SetAccess changes it.
            SetAccess(ScalarStyle.Any);
        }

        public string GetName() => _propfinfo.Name;

        public Type GetPropertyType() => _propfinfo.FieldType;

        public Type GetValueType() => m_propType;

        public void SetValueType(Type value) => m_propType = value;

        public int GetOrder() => m_propUsage;

        public void SetOrder(int value) => m_propUsage = value;

        /// <summary>
        /// Readonly fields report themselves as not writable.
        /// </summary>
        public bool IsWritable() => !_propfinfo.IsInitOnly;

        public ScalarStyle GetAccess() => m_access;

        public void SetAccess(ScalarStyle value) => m_access = value;

        public void SetValue(object vistorObject, object value) => _propfinfo.SetValue(vistorObject, value);

        public IBindingInfo ResolveValue(object vistorObject)
        {
            object obj = _propfinfo.GetValue(vistorObject);
            // A value type set through SetValueType overrides the resolver; otherwise the resolver
            // decides from the declared field type and the value actually read.
            Type typeOfObjectToHaveAnId = GetValueType() != null ? GetValueType() : propResolver.ResolveType(GetPropertyType(), obj);
            return new ServiceRegistration(obj, typeOfObjectToHaveAnId, GetPropertyType(), GetAccess());
        }
    }
}
