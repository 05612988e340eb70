/*
 * Converts a value to a requested Type, trying cases in a fixed order: null handling, values
 * already of the type, Nullable unwrapping, enums via int, delegate adaptation, element-wise
 * arrays, member-by-member object mapping, then Convert.ChangeType with a search for static
 * conversion methods. Format recurses into itself for array elements and mapped members.
 * CreateTranslationDelegate compiles expression trees that wrap a HandleBase-based Func as a typed
 * delegate. TryFormat and IsConversionSupported turn exceptions into false, and results per type
 * pair are kept in two static caches shared by all instances.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

internal sealed class ObjectConverter : IFormatProvider2
{
    /// <summary>
    /// Embedded as a constant in every compiled delegate, and asked for the error policy when
    /// Convert.ChangeType fails.
    /// </summary>
    private readonly ConversionOwner owner;

    public ObjectConverter(ConversionOwner owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Keyed by source and target type only, so the outcome of the first value probed for a pair is
    /// reused for every later value of that pair.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<TypePair, bool> ConversionSupportCache = new();
    /// <summary>
    /// Also stores null for pairs that have no conversion method, so the search runs once per pair,
    /// apart from concurrent first calls where GetOrAdd may run its factory more than once.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<TypePair, MethodInfo> ConversionMethodCache = new();
    private static readonly Type IntType = typeof(int);
    private static readonly Type HandleFuncType = typeof(Func<HandleBase, HandleBase[], HandleBase>);
    private static readonly Type HandleBaseType = typeof(HandleBase);
    private static readonly Type ObjectType = typeof(object);
    private static readonly Type OwnerType = typeof(ConversionOwner);
    private static readonly Type TypeType = typeof(Type);
    /// <summary>
    /// Looked up on System.Convert with an (object, Type, IFormatProvider) signature;
    /// CreateTranslationDelegate calls it with a handle's string form, the return type and the
    /// invariant culture.
    /// </summary>
    private static readonly MethodInfo ConvertType = typeof(Convert).GetMethod(StringTable.gqox(-1694570448), new[] { ObjectType, TypeType, typeof(IFormatProvider) });
    /// <summary>
    /// Called with a null instance in compiled expressions, so it has to resolve to a static
    /// HandleBase method that takes the owner and one object argument.
    /// </summary>
    private static readonly MethodInfo CreatePropertyListIndependentValueMethod = HandleBaseType.GetMethod(StringTable.gqox(-1694570463));
    private static readonly MethodInfo ToStringMethod = HandleBaseType.GetMethod(StringTable.gqox(-1694570478));

    public object Format(object value, Type targetType, IFormatProvider provider)
    {
        // Null is returned only when TypeChecks.gcpq accepts the target type; otherwise the error
        // is reported through ConversionErrors.cxdg with the target's full name in the message.
        if (value == null)
        {
            if (TypeChecks.gcpq(targetType))
            {
                return null;
            }

            ConversionErrors.cxdg(
                StringTable.gqox(-1694570495) + targetType.FullName + StringTable.gqox(-1695769760));
        }

        if (targetType.IsInstanceOfType(value))
        {
            return value;
        }

        // Covers generic targets that IsInstanceOfType rejects but TypeChecks.gcpn matches against
        // the value's runtime type; the value is returned unchanged, not rebuilt.
        if (targetType.IsGenericType && TypeChecks.gcpn(value.GetType(), targetType).gcql())
        {
            return value;
        }

        // Unwraps Nullable<T>, so a target of int? is handled as int by the enum, array and
        // ChangeType steps below.
        if (TypeExtensions.fsfi(targetType))
        {
            targetType = Nullable.GetUnderlyingType(targetType);
        }

        // Enums go through int. For example, a string "2" or a long 2 becomes int 2 under the
        // given provider, and Enum.ToObject then yields the member with value 2. A value outside
        // int range makes ChangeType throw OverflowException, and Enum.ToObject does not check
        // that the number is a defined member.
        if (targetType.IsEnum)
        {
            object tv = Convert.ChangeType(value, IntType, provider);
            if (tv == null)
            {
                ConversionErrors.cxdd();
            }

            return Enum.ToObject(targetType, tv);
        }

        Type valueType = value.GetType();
        // Only an exact Func<HandleBase, HandleBase[], HandleBase> is adapted, and only to a
        // non-abstract delegate type; any other target falls through to the later steps.
        if (valueType == HandleFuncType)
        {
            if (typeof(Delegate).IsAssignableFrom(targetType) && !targetType.IsAbstract)
            {
                // The key joins a string-table prefix with the target type's GUID, and entries are
                // stored on the func's DelegateTarget, so each target object holds one compiled
                // delegate per delegate type. A func whose Target is not a DelegateTarget gets a
                // newly compiled delegate on every call.
                string key = StringTable.gqox(-1694570397) + targetType.GUID.ToString();
                var func = (Func<HandleBase, HandleBase[], HandleBase>)value;
                var cache = func.Target as DelegateTarget;
                object cachedValue = cache == null ? null : DelegateCache.ggsg(cache, key);
                Delegate result = cachedValue as Delegate;
                if (result == null)
                {
                    result = CreateTranslationDelegate(targetType, func);
                    if (cache != null)
                    {
                        DelegateCache.ggsh(cache, key, result);
                    }
                }

                return result;
            }
        }

        // Arrays must arrive as object[], and each element is converted recursively to the element
        // type: object[] { 1L, 2L } converted to int[] yields { 1, 2 }, and an empty source gives
        // an empty array.
        if (targetType.IsArray)
        {
            object[] sourceArray = value as object[];
            if (sourceArray == null)
            {
                ConversionErrors.cxcv(string.Format(
                    StringTable.gqox(-1694570422), value.GetType()));
            }

            Type elementType = targetType.GetElementType();
            object[] targetValues = new object[sourceArray.Length];
            for (int index = 0; index < sourceArray.Length; index++)
            {
                targetValues[index] = Format(
                    sourceArray[index], elementType, provider);
            }

            // Array.CreateInstance builds the typed array, such as int[] rather than object[], and
            // CopyTo then unboxes each converted element into it.
            Array array = Array.CreateInstance(elementType, sourceArray.Length);
            targetValues.CopyTo(array, 0);

            return array;
        }

        // Object mapping needs a public parameterless constructor on reference types. Value types
        // are accepted only when they declare no public constructor, and then start from the
        // default value Activator.CreateInstance gives them.
        ObjectInspector inspector = ObjectInspector.aqxx(valueType);
        if (inspector.aqxt())
        {
            ConstructorInfo[] constructors = targetType.GetConstructors();
            if (targetType.IsValueType && constructors.Length > 0)
            {
                ConversionErrors.cxcv(StringTable.gqox(-1694570108));
            }

            if (!targetType.IsValueType)
            {
                bool hasDefaultConstructor = false;
                foreach (ConstructorInfo constructor in constructors)
                {
                    if (constructor.GetParameters().Length == 0 && constructor.IsPublic)
                    {
                        hasDefaultConstructor = true;
                        break;
                    }
                }

                if (!hasDefaultConstructor)
                {
                    ConversionErrors.cxcv(StringTable.gqox(-1694570108));
                }
            }

            object result = Activator.CreateInstance(targetType);
            // Every public property and field of the target is considered. Its name is mapped
            // through NameMapper.aqhb before the inspector is asked, and each value found is
            // converted recursively to the member's type. Members the source lacks keep the values
            // set at construction.
            foreach (MemberInfo targetMember in targetType.GetMembers())
            {
                if (targetMember.MemberType == MemberTypes.Property ||
                    targetMember.MemberType == MemberTypes.Field)
                {
                    string name = NameMapper.aqhb(targetMember.Name);
                    if (inspector.aqxz(value, name, out object propertyValue))
                    {
                        object convertedValue = Format(propertyValue, TypeExtensions.fsfe(targetMember), provider);
                        TypeExtensions.fsfd(targetMember, result, convertedValue);
                    }
                }
            }

            return result;
        }

        try
        {
            // This is the last general step; the provider decides culture-sensitive cases, such as
            // parsing a string into a double.
            return Convert.ChangeType(value, targetType, provider);
        }
        catch (Exception error)
        {
            // The static-method fallback is tried before the owner's policy. Only if it fails does
            // the policy choose between rethrowing the original exception with its stack intact
            // and reporting the message and returning null.
            if (TryFallbackConversion(value, targetType, valueType, out object fallbackValue))
            {
                return fallbackValue;
            }

            if (!this.owner.cpbr().cxsq().dxnc().Invoke(error))
            {
                throw;
            }

            ConversionErrors.cxdn(this.owner, error.Message);
            return null;
        }
    }

    /// <summary>
    /// Builds a lambda with the parameter list of the method found on methodType. Each argument is
    /// boxed if it is a value type, then wrapped into a HandleBase by the static method together
    /// with the owner, and all of them are collected into an array. The func's method is then
    /// called on its Target with HandleBase.ddja first and that array second.
    /// </summary>
    private Delegate CreateTranslationDelegate(Type methodType, Func<HandleBase, HandleBase[], HandleBase> func)
    {
        ParameterExpression[] parameterExpressions;
        int index;
        MethodInfo conversionMethodInfo = methodType.GetMethod(StringTable.gqox(-1695769630));
        ParameterInfo[] parameterInfos = conversionMethodInfo.GetParameters();
        parameterExpressions = new ParameterExpression[parameterInfos.Length];
        MethodCallExpression[] methodCallExpressions = new MethodCallExpression[parameterExpressions.Length];
        for (index = 0; index < parameterExpressions.Length; index++)
        {
            parameterExpressions[index] = Expression.Parameter(
                parameterInfos[index].ParameterType, parameterInfos[index].Name);
        }

        for (index = 0; index < parameterExpressions.Length; index++)
        {
            ParameterExpression parameterExpression = parameterExpressions[index];
            if (parameterExpression.Type.IsValueType)
            {
                UnaryExpression convertExpression = Expression.Convert(parameterExpression, ObjectType);
                methodCallExpressions[index] = Expression.Call(
                    null, CreatePropertyListIndependentValueMethod, Expression.Constant(this.owner, OwnerType), convertExpression);
            }
            else
            {
                methodCallExpressions[index] = Expression.Call(
                    null, CreatePropertyListIndependentValueMethod, Expression.Constant(
                        this.owner, OwnerType), parameterExpression);
            }
        }

        NewArrayExpression arguments = Expression.NewArrayInit(
            HandleBaseType, methodCallExpressions);
        // A null Target becomes a null instance expression, which Expression.Call accepts only
        // when func.Method is static.
        MethodCallExpression callExpression = Expression.Call(func.Target == null ? null : Expression.Constant(
            func.Target), func.Method, Expression.Constant(
            HandleBase.ddja, HandleBaseType), arguments);
        // Non-void results go through the returned handle's ToString. For an int return type, a
        // handle printing "42" is converted with the invariant culture and then cast to int 42.
        // Void methods just return after the call.
        if (conversionMethodInfo.ReturnType != typeof(void))
        {
            Expression convertTypeExpression = Expression.Call(
                null, ConvertType, Expression.Call(
                    callExpression, ToStringMethod), Expression.Constant(
                    conversionMethodInfo.ReturnType), Expression.Constant(
                    System.Globalization.CultureInfo.InvariantCulture, typeof(IFormatProvider)));
            UnaryExpression returnValueExpression = Expression.Convert(
                convertTypeExpression, conversionMethodInfo.ReturnType);
            return Expression.Lambda(methodType, returnValueExpression,
                new System.Collections.ObjectModel.ReadOnlyCollection<ParameterExpression>(
                    parameterExpressions)).Compile();
        }

        return Expression.Lambda(methodType, callExpression,
            new System.Collections.ObjectModel.ReadOnlyCollection<ParameterExpression>(
                parameterExpressions)).Compile();
    }

    /// <summary>
    /// Looks for a one-parameter method whose name is one of two string-table names, checking
    /// TypeExtensions.fsfg of the source type first and then of the target type. The method must
    /// return something assignable to the target and accept the source type. It is invoked with a
    /// null instance, and any exception it throws yields false rather than propagating.
    /// </summary>
    private static bool TryFallbackConversion(object value, Type targetType, Type valueType, out object convertedValue)
    {
        bool __retVal;
        var key = new TypePair(valueType, targetType);
        MethodInfo converter = ConversionMethodCache.GetOrAdd(key, delegate (TypePair current)
        {
            Type sourceType = current.GetSourceType();
            Type destinationType = current.GetTargetType();
            foreach (MethodInfo current2 in System.Linq.Enumerable.Concat(TypeExtensions.fsfg(sourceType), TypeExtensions.fsfg(destinationType)))
            {
                if (destinationType.IsAssignableFrom(current2.ReturnType) && (current2.Name == StringTable.gqox(-1694570010) || current2.Name == StringTable.gqox(-1694570032)))
                {
                    ParameterInfo[] parameters = current2.GetParameters();
                    if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(sourceType))
                    {
                        return current2;
                    }
                }
            }

            return null;
        });
        if (converter != null)
        {
            try
            {
                convertedValue = converter.Invoke(null, new object[] { value });
                __retVal = true;
            }
            catch
            {
                convertedValue = null;
                __retVal = false;
            }
        }
        else
        {
            convertedValue = null;
            __retVal = false;
        }

        return __retVal;
    }

    public bool TryFormat(object value, Type targetType, IFormatProvider provider, out object result)
    {
        bool __retVal;
        // A null value is keyed with typeof(void), so every null shares one cache entry per target
        // type.
        var key = new TypePair(value?.GetType() ?? typeof(void), targetType);
        // Strings always go straight to Format. On a cache miss, IsConversionSupported runs Format
        // once as a probe and Format then runs again for the result, so the first conversion of
        // each pair costs two passes.
        if (value is string || ConversionSupportCache.GetOrAdd(key, pair => this.IsConversionSupported(value, targetType, provider)))
        {
            try
            {
                result = this.Format(value, targetType, provider);
                __retVal = true;
            }
            catch
            {
                result = null;
                __retVal = false;
            }
        }
        else
        {
            result = null;
            __retVal = false;
        }

        return __retVal;
    }

    /// <summary>
    /// Probe only: the converted result is discarded, and any exception counts as unsupported.
    /// </summary>
    private bool IsConversionSupported(object value, Type targetType, IFormatProvider provider)
    {
        bool __retVal;
        try
        {
            this.Format(value, targetType, provider);
            __retVal = true;
        }
        catch
        {
            __retVal = false;
        }

        return __retVal;
    }

    /// <summary>
    /// Pairs a source and a target type as a dictionary key; equality and hashing use default
    /// struct behaviour over the two Type fields.
    /// </summary>
    private struct TypePair
    {
        private readonly Type sourceType;
        private readonly Type targetType;

        public TypePair(Type sourceType, Type targetType)
        {
            this.sourceType = sourceType;
            this.targetType = targetType;
        }

        public Type GetSourceType()
        {
            return this.sourceType;
        }

        public Type GetTargetType()
        {
            return this.targetType;
        }

        /// <summary>
        /// Allows var (source, target) = pair and returns the same values as the two getters.
        /// </summary>
        public void Deconstruct(out Type sourceType, out Type targetType)
        {
            sourceType = this.GetSourceType();
            targetType = this.GetTargetType();
        }
    }
}
