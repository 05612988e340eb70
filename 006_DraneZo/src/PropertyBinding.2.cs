using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Binds one single-parameter indexer of a .NET type to a fixed index taken from script text. When
/// the type has a matching contains method, reads and references yield undefined for indexes it
/// does not report as present.
/// </summary>
internal sealed class PropertyBinding : DynamicObjectBase
{
    private readonly object index;
    private readonly PropertyInfo property;
    private readonly MethodInfo getter;
    private readonly MethodInfo setter;
    private readonly MethodInfo containsMethod;

    private PropertyBinding(PropertyInfo property, MethodInfo containsMethod, object index)
        : base(property.PropertyType, index, null)
    {
        this.property = property;
        this.containsMethod = containsMethod;
        this.index = index;
        getter = property.GetGetMethod();
        setter = property.GetSetMethod();
    }

    /// <summary>
    /// Looked up once on IList and reused for every list type, so list targets never depend on
    /// which indexers the concrete type declares.
    /// </summary>
    private static readonly PropertyInfo ListIndexer = typeof(IList).GetProperty(StringTable2.GetString2(2121730995));

    /// <summary>
    /// Tries the IList indexer first for list types, then each public property in GetProperties
    /// order. The first visible candidate whose index text converts wins. On failure returns false
    /// with both outputs null.
    /// </summary>
    internal static bool TryCreate(EvaluationContext2 context, Type type, string text, out PropertyBinding binding, out PropertyInfo foundProperty)
    {
        BindingSearch search = new BindingSearch();
        search.Text = text;
        search.Context = context;
        search.TargetType = type;
        // A one-slot array that TryBuild reuses to look up a contains method for each candidate's
        // index type.
        search.ArgumentTypes = new Type[1];
        Func<MemberInfo, bool> matches = new Func<MemberInfo, bool>(search.Matches);
        if (typeof(IList).IsAssignableFrom(search.TargetType))
        {
            if (matches(ListIndexer))
            {
                // The list index type is always int, so this path only succeeds when the text
                // parses as an integer.
                binding = search.TryBuild(ListIndexer, typeof(int));
                if (binding != null)
                {
                    foundProperty = ListIndexer;
                    return true;
                }
            }
        }
        foreach (PropertyInfo candidate in search.TargetType.GetProperties())
        {
            if (matches(candidate))
            {
                ParameterInfo[] parameters = candidate.GetIndexParameters();
                // Only indexers with exactly one index parameter qualify; plain properties have
                // zero and are skipped.
                if (parameters.Length == 1)
                {
                    if (candidate.GetGetMethod() != null || candidate.GetSetMethod() != null)
                    {
                        Type indexType = parameters[0].ParameterType;
                        binding = search.TryBuild(candidate, indexType);
                        if (binding != null)
                        {
                            foundProperty = candidate;
                            return true;
                        }
                    }
                }
            }
        }
        binding = null;
        foundProperty = null;
        return false;
    }

    public override bool IsWritable()
    {
        return property.CanWrite;
    }

    protected override object GetValue(object target)
    {
        if ((object)getter == null)
        {
            ErrorReporter.Report(StringTable2.GetString2(2121095925), null);
            return null;
        }
        // One array serves both the contains check and the getter, since both take only the index.
        object[] arguments = new object[] { index };
        if (containsMethod != null)
        {
            bool? contains = containsMethod.Invoke(target, arguments) as bool?;
            // A null or non-bool result counts as absent and yields undefined rather than an
            // exception.
            if (!(contains.GetValueOrDefault() == true & contains.HasValue))
            {
                return ScriptValue.Undefined;
            }
        }
        return getter.Invoke(target, arguments);
    }

    protected override void Set(object target, object value)
    {
        if ((object)setter == null)
        {
            ErrorReporter.Report(StringTable2.GetString2(2121095897), null);
            return;
        }
        // Indexer setters take the index parameters first and the value last.
        object[] arguments = new object[] { index, value };
        setter.Invoke(target, arguments);
    }

    public override ValueWrapper2 CreateReference(EvaluationContext2 context, object target, bool flag = true)
    {
        // Same presence check as GetValue, so an absent index never produces a live binding.
        if (containsMethod != null)
        {
            bool? contains = containsMethod.Invoke(target, new object[] { index }) as bool?;
            if (!(contains.GetValueOrDefault() == true & contains.HasValue))
            {
                return ValueWrapper2.Undefined;
            }
        }
        return new ContextBinding(context, this, target, false);
    }

    private sealed class BindingSearch
    {
        public string Text;
        public EvaluationContext2 Context;
        public Type[] ArgumentTypes;
        public Type TargetType;

        internal PropertyBinding TryBuild(PropertyInfo candidate, Type indexType)
        {
            MethodInfo contains = null;
            object value = null;
            // Int indexes go through int.TryParse; other types go through the context converter
            // with the invariant culture. A null value means the candidate is rejected.
            if (indexType == typeof(int))
            {
                int number;
                if (int.TryParse(Text, out number))
                {
                    value = number;
                }
            }
            else
            {
                Context.GetConverter().TryConvert(Text, indexType, CultureInfo.InvariantCulture, out value);
            }
            if (value != null)
            {
                ArgumentTypes[0] = indexType;
                contains = TargetType.GetMethod(StringTable2.GetString2(2121095811), ArgumentTypes);
                // When no method takes the index type, a second name is tried with an object
                // parameter.
                if ((object)contains == null && TargetType.IsAssignableFrom(typeof(IDictionary)))
                {
                    ArgumentTypes[0] = typeof(object);
                    contains = TargetType.GetMethod(StringTable2.GetString2(2121740122), ArgumentTypes);
                }
                return new PropertyBinding(candidate, contains, value);
            }
            return null;
        }

        internal bool Matches(MemberInfo member)
        {
            // Visibility comes from the runtime's current default mode, so the same type can bind
            // differently under other settings.
            DefaultMode mode = Context.GetRuntime().GetSettings().GetDefaultMode();
            return mode.IsMemberVisible(Context, member);
        }
    }
}
