/*
 * Lists a type's settable properties as Candidate entries. GetCandidates filters the properties
 * from BaseTypeProvider through IsWritableProperty and wraps each one in a PropertyEntry. Every
 * entry shares the constructor's ITypeResolver, which later picks the runtime type of the
 * property's value when ResolveValue is called.
 */
using System;
using System.Collections.Generic;

internal sealed class WritablePropertyProvider : TypeResolver3
{
        private readonly ITypeResolver customActivator;
        /// <summary>
        /// Passed unchanged to BaseTypeProvider.GetAllProperties, which decides its effect.
        /// </summary>
        private readonly bool ignorePrivateData;

        public WritablePropertyProvider(ITypeResolver customActivator, bool ignorePrivateData)
        {
            if (customActivator != null)
                this.customActivator = customActivator;
            else
                throw new ArgumentNullException(StringDecoder2.GetString(1579420969));
            this.ignorePrivateData = ignorePrivateData;
        }

        /// <summary>
        /// Requires a setter, public or not, that takes exactly one parameter; this excludes
        /// indexers, whose setters also take the index arguments.
        /// </summary>
        private static bool IsWritableProperty(System.Reflection.PropertyInfo p)
        {
            return p.CanWrite && p.GetSetMethod(true).GetParameters().Length == 1;
        }

        public override IEnumerable<Candidate> GetCandidates(Type type, object instance)
        {
            // Materialized to an array, so each call reads the properties again and creates fresh
            // entries.
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(BaseTypeProvider.GetAllProperties(type, this.ignorePrivateData), IsWritableProperty), this.CreateEntry));
        }

        private Candidate CreateEntry(System.Reflection.PropertyInfo info)
        {
            return new PropertyEntry(info, this.customActivator);
        }

        private sealed class PropertyEntry : Candidate
        {
            private readonly System.Reflection.PropertyInfo property;
            private readonly ITypeResolver resolver;

            public PropertyEntry(System.Reflection.PropertyInfo info, ITypeResolver customActivator)
            {
                if (info != null)
                    this.property = info;
                else
                    throw new ArgumentNullException(StringDecoder2.GetString(1579420931));
                if (customActivator != null)
                    this.resolver = customActivator;
                else
                    throw new ArgumentNullException(StringDecoder2.GetString(1579420948));

                // Access starts as ScalarStyle.Any until a caller changes it.
                this.SetAccess(ScalarStyle.Any);
            }

            public string GetName()
            {
                return this.property.Name;
            }

            public Type GetPropertyType()
            {
                return this.property.PropertyType;
            }
            
            /// <summary>
            /// Optional override; while it is null, ResolveValue asks the resolver for the type.
            /// </summary>
            private Type valueType;
            public Type GetValueType() { return this.valueType; }
            public void SetValueType(Type value) { this.valueType = value; }

            private int order;
            public int GetOrder() { return this.order; }
            public void SetOrder(int value) { this.order = value; }

            public bool CanWrite()
            {
                return this.property.CanWrite;
            }

            private ScalarStyle access;
            public ScalarStyle GetAccess() { return this.access; }
            public void SetAccess(ScalarStyle value) { this.access = value; }

            public void SetValue(object target, object value)
            {
                // Passes null index arguments, which fits the non-indexed properties that the
                // filter lets through.
                this.property.SetValue(target, value, null);
            }

            public IBindingInfo ResolveValue(object target)
            {
                // Example: a property declared as object that holds a string takes its type from
                // ResolveType(typeof(object), that string) unless SetValueType was called first.
                // The ServiceRegistration carries the value, the resolved type, the declared type
                // and the access.
                var propertyValue = PropertyExtensions.GetValue(this.property, target);
                System.Type type = this.GetValueType();
                if (type == null)
                    type = this.resolver.ResolveType(this.GetPropertyType(), propertyValue);

                var v = new ServiceRegistration(propertyValue, type, this.GetPropertyType(), this.GetAccess());

                return v;
            }
        }
}
