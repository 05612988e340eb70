/*
 * Exposes a .NET Type to scripts as a callable object. Calling or constructing it creates an
 * instance of the type, and reading a property looks up a public static member or enum value of
 * that type. Constructor lists and member accessors sit in static dictionaries, so the reflection
 * work for a type, or for a type and name pair, is reused by every resolver. Each resolver also
 * keeps the bindings it finds in its own doqx table.
 */
using System;
using System.Collections.Concurrent;

internal sealed partial class ComponentResolver : FunctionBase, IPathCombiner, IValueHolder3 {
	private readonly Type targetType;
	private static readonly StringValue functionName = new StringValue.MutableText(StringTable2.GetString2(2121096574), 0);
	private static readonly ConcurrentDictionary<Type, InvocableMethod[]> constructorCache = new ConcurrentDictionary<Type, InvocableMethod[]>();
	/// <summary>
	/// Keyed by target type plus member name. Failed lookups are stored too, because CreateMember
	/// returns EmptyBinding.dkqz and GetOrAdd caches that like any other result.
	/// </summary>
	private static readonly ConcurrentDictionary<TypeNameKey, DynamicObjectBase> memberCache = new ConcurrentDictionary<TypeNameKey, DynamicObjectBase>();

	private ComponentResolver(EvaluationContext2 context, Type type) : base(context, context.fvnw(), functionName, Arity.Two, JsValueKind.Object) {
		this.targetType = type;
		this.doqz = context.fvnw().ezoz().GetRuntimeProfile().guhq();
		this.dgxd = ValueWrapper2.lxc.dfzs;
		this.dgxc = new ValueWrapper2(new ResultValue2(context), ValueKind2.AllForbidden);
		__n34b85ca3c9879dc9db315f68();
	}

	public Type GetTargetType() {
		return this.targetType;
	}

	public static ComponentResolver Create<T>(EvaluationContext2 context) {
		return Create(context, typeof(T));
	}

	public static ComponentResolver Create(EvaluationContext2 context, Type type) {
		return new ComponentResolver(context, type);
	}

	/// <summary>
	/// A plain call and a construct call both go through Construct; a plain call passes Undefined
	/// as the new target.
	/// </summary>
	public override ScriptValue Resolve(ScriptValue thisValue, ScriptValue[] arguments) { return Construct(arguments, ScriptValue.Undefined); }
	ResultValue2 IPathCombiner.Combine(ScriptValue[] arguments, ScriptValue newTarget) { return Construct(arguments, newTarget); }

	private static ResultValue2 CreateInstance(EvaluationContext2 context, CellReference reference, ResolveRequest request) {
		ResultValue2 result = null;
		Type type = request.GetOwner().GetTargetType();
		ScriptValue[] arguments = request.GetArguments();

		// A value type called with no arguments is built by Activator.CreateInstance instead of by
		// matching public constructors.
		if (arguments.Length == 0 && type.IsValueType) {
			result = ValueConverter.crgh(reference, ScriptValue.FromObject(context, Activator.CreateInstance(type)));
		} else {
			InvocableMethod[] constructors = constructorCache.GetOrAdd(type, x => InvocableMethod.Create(x.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)));

			// Only the first candidate that crgm yields is invoked, because the loop breaks after
			// it.
			foreach (var match in ValueConverter.crgm(context, constructors, x => arguments)) {
				match.crhe(out var method, out ScriptValue[] matchedArguments, out _);
				var instance = method.InvokeWithArguments(context, null, arguments);
				result = ValueConverter.crgh(reference, instance);
				break;
			}
		}

		// If no constructor matched, result is still null here and bvpl is called with the
		// reference.
		if (result == null) ErrorReporter.bvpl(reference, StringTable2.GetString2(2121096099));
		result.__n1fe0e6d7fb76517ca0dfcd67(request.GetOwner());
		return result;
	}

	internal override bool IsInPrototypeChain(ScriptValue value) {
		// The held value's runtime type must equal the target type exactly, so an instance of a
		// derived type does not count. Values that are not IValueHolder3 go to the base check.
		return value is IValueHolder3 holder ? holder.GetValue().GetType() == GetTargetType() : base.IsInPrototypeChain(value);
	}
	public override bool CanResolveWith(ScriptValue property, ValueWrapper2 descriptor) { return false; }
	public override bool IsShared(ScriptValue property) { return false; }

	public override bool TrySetProperty(ScriptValue property, ScriptValue value, ScriptValue receiver) {
		// If dorw rejects the property, nothing is written and false is returned. Otherwise the
		// write goes through the binding from GetBinding, so writes use the same member lookup as
		// reads.
		if (!dorw(property)) return false;
		GetBinding(property).dfzj(value);
		return true;
	}

	public override ValueWrapper2 GetBinding(ScriptValue property) {
		// Only string keys can name a member; any other key gets dfyt.
		if (!(property is StringValue stringValue)) return ValueWrapper2.dfyt;
		var key = stringValue.text;
		var descriptor = ValueWrapper2.dfyt;
		// Only a fresh find from FindMember is stored in doqx (created on first use) and returned
		// directly. A key already in doqx, or a name with no member, falls through to
		// base.GetBinding.
		if (doqx?.gjao((SymbolKey)key, out descriptor) != true) {
			descriptor = FindMember(key);
			if (descriptor != ValueWrapper2.dfyt) {
				doqx = doqx ?? new FunctionTable();
				doqx[(SymbolKey)key] = descriptor;
				return descriptor;
			}
		}
		return base.GetBinding(property);
	}

	/// <summary>
	/// The shared cached accessor is adapted to this resolver by passing its dora and target type.
	/// </summary>
	private ValueWrapper2 FindMember(string memberName) { return memberCache.GetOrAdd(new TypeNameKey(GetTargetType(), memberName), CreateAccessor).__n38fd5c4640eed164c361a41a(dora, GetTargetType(), true); }

	private static DynamicObjectBase CreateMember(EvaluationContext2 context, Type type, string memberName) {
		var mode = context.fvoa().gjpf().cfxj();

		if (type.IsEnum) {
			var comparer = mode.dxtu();
			var namesOf = mode.dxtr();
			var values = Enum.GetValues(type);
			var names = Enum.GetNames(type);
			// A field can answer to several names from namesOf. The first field with a name that
			// the comparer treats as equal to memberName wins, and its numeric value is returned.
			for (var i = 0; i < values.Length; i++) {
				var enumName = names.GetValue(i).ToString();
				var member = type.GetMember(enumName)[0];
				foreach (var candidate in namesOf(member)) {
					if (comparer.Equals(memberName, candidate))
						return new EmptyBinding(NumberValue.chey(values.GetValue(i)));
				}
			}
			// Static members of an enum type are never searched, so an unmatched name yields dkqz.
			return EmptyBinding.dkqz;
		}

		return mode.dxty(context, type, memberName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy, null, out var accessor) ? accessor : EmptyBinding.dkqz;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object GetValue() { return this.GetTargetType(); }

	/// <summary>
	/// This runs inside memberCache.GetOrAdd with this resolver's dora, so a cached entry is built
	/// with the context of whichever resolver first asked for that key.
	/// </summary>
	private DynamicObjectBase CreateAccessor(TypeNameKey key) { return CreateMember(dora, key.GetKeyType(), key.GetKeyName()); }

	/// <summary>
	/// Default struct equality compares both fields, so equal type and name reach the same cache
	/// entry.
	/// </summary>
	private struct TypeNameKey {
		private readonly Type keyType;
		private readonly string keyName;

		public TypeNameKey(Type type, string name) {
			keyType = type;
			keyName = name;
		}

		public Type GetKeyType() { return keyType; }
		public string GetKeyName() { return keyName; }

		public void Deconstruct(out Type type, out string name) {
			type = GetKeyType();
			name = GetKeyName();
		}
	}

	private struct ResolveRequest {
		private readonly ComponentResolver owner;
		private readonly ScriptValue[] arguments;

		public ResolveRequest(ComponentResolver owner, ScriptValue[] arguments) {
			this.owner = owner;
			this.arguments = arguments;
		}

		public ComponentResolver GetOwner() { return owner; }
		public ScriptValue[] GetArguments() { return arguments; }

		public void Deconstruct(out ComponentResolver resolver, out ScriptValue[] values) {
			resolver = GetOwner();
			values = GetArguments();
		}
	}
}
