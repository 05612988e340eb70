/*
 * Builds the static functions of a script-engine promise constructor, plus a few host-object
 * bindings and a gradient stop node. PromiseConstructor puts seven callbacks into a property list,
 * and each combinator starts in PrepareIteration. That step creates a fresh capability (a new
 * promise with its resolve and reject functions) through CreateCapability, fetches the receiver's
 * resolve function and opens an iterator, turning a failure at any of those steps into a rejection
 * of the new promise. The combinators then pass every iterated item through that resolve function
 * and attach per-item callbacks, which share a per-call list and a finished flag through closures
 * so the aggregate settles only after iteration has ended. The binding classes tie a component
 * type to a parent kind and a set of property names, and GradientStop holds a paint and an offset
 * that can be loaded from XML and copied shallowly or deeply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Xml;

internal sealed class PromiseConstructor : FunctionBase2
{
	private static readonly InternedText functionName;

	/// <summary>
	/// Built in the constructor around objectPrototype with this constructor as owner; it is also
	/// the value stored in the rootValue descriptor.
	/// </summary>
	private ExpressionBuilder3 context;

	/// <summary>
	/// Sets realm to the function prototype and builds the context, then fills two inherited
	/// descriptors: zeroValue holds the number 1 as configurable, and rootValue holds the context
	/// with AllForbidden. SetContext must run before rootValue is built, because rootValue reads
	/// GetContext.
	/// </summary>
	internal PromiseConstructor(Context6 host, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
		: base(host, state, functionName)
	{
		realm = functionPrototype;
		SetContext(new ExpressionBuilder3(host, state, this, objectPrototype));
		zeroValue = new ValueDescriptor((ScriptValue2)1, BindingFlags2.Configurable);
		rootValue = new ValueDescriptor((ScriptValue2)GetContext(), BindingFlags2.AllForbidden);
	}

	static PromiseConstructor()
	{
		functionName = new InternedText(StringDecoder2.GetString(1579485577));
	}

	internal ExpressionBuilder3 GetContext()
	{
		return context;
	}

	internal void SetContext(ExpressionBuilder3 value)
	{
		context = value;
	}

	/// <summary>
	/// Each callback is wrapped in two ValueDescriptor layers and flagged NonEnumerable. The number
	/// after the delegate is its declared argument count, which is 1 for every function except
	/// CreateResolverObject, which has 0.
	/// </summary>
	protected override void RegisterMethods()
	{
		ArgumentList properties = new ArgumentList(6, false);
		properties[(CachedString)StringDecoder2.GetString(1580467970)] = new ValueDescriptor(new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1580467970), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(HandleAll), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
		properties[(CachedString)StringDecoder2.GetString(1579507843)] = new ValueDescriptor(new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1579507843), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(HandleRace), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
		properties[(CachedString)StringDecoder2.GetString(1580680687)] = new ValueDescriptor(new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1580680687), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(HandleAllSettled), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
		properties[(CachedString)StringDecoder2.GetString(1579507858)] = new ValueDescriptor(new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1579507858), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(HandleEach), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
		properties[(CachedString)StringDecoder2.GetString(1579507879)] = new ValueDescriptor(new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1579507879), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(RejectWith), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
		properties[(CachedString)StringDecoder2.GetString(1579507898)] = new ValueDescriptor(new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1579507898), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ResolveWith), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
		properties[(CachedString)StringDecoder2.GetString(1579508552)] = new ValueDescriptor(new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1579508552), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(CreateResolverObject), 0, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
		fkmv(properties);
		ExportTable symbols = new ExportTable(1);
		// The symbol-keyed entry is an accessor whose getter returns the receiver unchanged, so
		// reading it from any object yields that same object; it is stored together with dpwy.
		Func<ScriptValue2, ScriptValue2[], ScriptValue2> speciesGetter = (callbackThis, callbackArguments) => callbackThis;
		symbols[NameRegistry3.Builtin09] = new LinkedShape(new CallbackFunction(AppHost, StringDecoder2.GetString(1579498648), speciesGetter, 0, BindingFlags2.Configurable), ScriptValue2.dpwy, BindingFlags2.Configurable);
		fkmw(symbols);
	}

	private static ArrayObject GetDefaultContext(ServiceFactory4 services)
	{
		return services.GetStorageService().GetContext();
	}

	/// <summary>
	/// Requires the receiver to pass exag and to implement IRequestResolver, throwing otherwise,
	/// then hands the first argument to ResolvePromise with the receiver as the constructor.
	/// </summary>
	internal ScriptValue2 ResolveWith(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		if (!BigNumberHelper.exag(thisObject))
		{
			ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508514));
		}
		if (!(thisObject is IRequestResolver))
		{
			ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508692));
		}
		ScriptValue2 value = MfnArrayExtensions.ElementAt(arguments, 0);
		return ResolvePromise(thisObject, value);
	}

	/// <summary>
	/// Creates a fresh capability from the receiver and returns a new object with three properties:
	/// the promise, and the raw resolve and reject values. The last two are stored under the same
	/// names that ResolveWith and RejectWith are registered under.
	/// </summary>
	private ScriptObjectMap CreateResolverObject(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		LayoutParts capability = CreateCapability(AppHost, thisObject);
		ScriptObjectMap result = ArrayObject.fknt(AppHost, AppHost.fiuc().GetConfig().CoreContextGetter()
			.bglp());
		result.fknr((ScriptValue2)StringDecoder2.GetString(1579508639), capability.GetFirst());
		result.fknr((ScriptValue2)StringDecoder2.GetString(1579507898), capability.GetFourth());
		result.fknr((ScriptValue2)StringDecoder2.GetString(1579507879), capability.GetFifth());
		return result;
	}

	/// <summary>
	/// If value passes exad and its property read through BindFlags.elnq equals the given
	/// constructor according to dpxo, the value is returned as is and no new promise is made.
	/// Otherwise a new capability is created, its resolve function is called with the value, and
	/// the new promise is returned.
	/// </summary>
	private ScriptValue2 ResolvePromise(ScriptValue2 constructor, ScriptValue2 value)
	{
		if (BigNumberHelper.exad(value) && ScriptValue2.dpxo(value.dpxl((ScriptValue2)BindFlags.elnq), constructor))
		{
			return value;
		}
		LayoutParts capability = CreateCapability(AppHost, constructor);
		capability.GetSecond().Mix(ScriptValue2.dpwy, new ScriptValue2[] { value });
		return capability.GetFirst();
	}

	/// <summary>
	/// Uses the same receiver checks as ResolveWith, but it has no shortcut for values that are
	/// already promises: it always creates a new capability, calls its reject function with the
	/// first argument and returns the new promise.
	/// </summary>
	private ScriptValue2 RejectWith(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		if (!BigNumberHelper.exag(thisObject))
		{
			ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508653));
		}
		if (!(thisObject is IRequestResolver))
		{
			ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508295));
		}
		ScriptValue2 reason = MfnArrayExtensions.ElementAt(arguments, 0);
		LayoutParts capability = CreateCapability(AppHost, thisObject);
		capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { reason });
		return capability.GetFirst();
	}

	/// <summary>
	/// On a false result, the capability's reject function has already been called. The capability
	/// is still set, so callers can return its promise, while resolve and iterator are null. The
	/// receiver check sits outside both try blocks, so an error it raises reaches the caller
	/// directly instead of becoming a rejection. The missing-argument check runs inside the second
	/// try, so an empty argument list also ends as a rejection.
	/// </summary>
	private bool PrepareIteration(ScriptValue2 thisObject, ScriptValue2[] arguments, string methodName, out LayoutParts capability, out IColorMixer resolve, out ResolvedSymbol iterator)
	{
		if (!BigNumberHelper.exag(thisObject))
		{
			ThrowHelper2.ThrowNotAllowed(esxu, string.Format(StringDecoder2.GetString(1579508239), methodName));
		}
		capability = CreateCapability(AppHost, thisObject);
		IColorMixer reject = capability.GetThird();
		try
		{
			resolve = GetResolveFunction(thisObject);
		}
		catch (WrappedException2 ex)
		{
			reject.Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
			resolve = null;
			iterator = null;
			return false;
		}
		try
		{
			if (arguments.Length == 0)
			{
				ThrowHelper2.ThrowNotAllowed(esxu, string.Format(StringDecoder2.GetString(1579508268), methodName));
			}
			ScriptValue2 iterable = MfnArrayExtensions.ElementAt(arguments, 0);
			iterator = iterable.dpxd(esxu, EvalFlags.Default, null);
		}
		catch (WrappedException2 ex)
		{
			reject.Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
			iterator = null;
			return false;
		}
		return true;
	}

	private static bool IsNotNull(ScriptValue2 value)
	{
		return value != (ScriptValue2)null;
	}

	/// <summary>
	/// Each item gets a null slot in values, and its fulfilment callback writes the value into that
	/// slot. Any rejection goes straight to the capability's raw reject value, so the first
	/// rejected item rejects the whole result. Example: for items a, b, c where c settles first,
	/// values goes from [null,null,c'] to [a',null,c'] to [a',b',c'] and resolves in iteration
	/// order, not settlement order.
	/// </summary>
	private ScriptValue2 HandleAll(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		if (!PrepareIteration(thisObject, arguments, StringDecoder2.GetString(1579508426), out LayoutParts capability, out IColorMixer resolve, out ResolvedSymbol iterator))
		{
			return capability.GetFirst();
		}
		List<ScriptValue2> values = new List<ScriptValue2>();
		bool finished = false;
		Action resolveIfDone = () =>
		{
			// The check runs after every fulfilment and once when iteration ends. The finished
			// flag keeps the result from resolving while more items may still be added. For an
			// empty iterable, TrueForAll on the empty list is true, so the promise resolves at
			// once with an empty array.
			if (values.TrueForAll(IsNotNull) & finished)
			{
				ObjectSet result = esxu.GetConfig().GetAccountService().bzlv(values);
				capability.GetSecond().Mix(ScriptValue2.dpwy, new ScriptValue2[] { result });
			}
		};
		try
		{
			int index = 0;
			while (true)
			{
				ScriptValue2 item;
				// Errors from advancing the iterator or reading the item's value reject directly
				// and leave the iterator unclosed, unlike errors handled by the outer catch.
				try
				{
					if (!iterator.__n283e79648df7f6abffb7c979(out ArrayObject next))
					{
						finished = true;
						resolveIfDone();
						break;
					}
					item = next.dpxl((ScriptValue2)BindFlags.eloh);
				}
				catch (WrappedException2 ex)
				{
					capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
					return capability.GetFirst();
				}
				// The placeholder is added before resolve and then are called, so values[position]
				// already exists whenever this item's callback writes to it.
				values.Add(null);
				ScriptValue2 nextPromise = resolve.Mix(thisObject, new ScriptValue2[] { item });
				IColorMixer then = nextPromise.dpxl((ScriptValue2)StringDecoder2.GetString(1579488000)) as IColorMixer;
				if (then != null)
				{
					// position copies index so the closure keeps this item's slot; a closure over
					// index itself would see its later values. alreadyCalled turns repeated calls
					// of the callback into no-ops.
					int position = index;
					bool alreadyCalled = false;
					Func<ScriptValue2, ScriptValue2[], ScriptValue2> captureItem = (callbackThis, callbackArguments) =>
					{
						if (!alreadyCalled)
						{
							alreadyCalled = true;
							values[position] = MfnArrayExtensions.ElementAt(callbackArguments, 0);
							resolveIfDone();
						}
						return ScriptValue2.dpwy;
					};
					CallbackFunction onFulfilled = new CallbackFunction(AppHost, string.Empty, captureItem, 1, BindingFlags2.Configurable);
					then.Mix(nextPromise, new ScriptValue2[] { onFulfilled, capability.GetFifth() });
				}
				else
				{
					// A resolved value without a callable under the looked-up name is an error.
					// The outer catch handles it by closing the iterator and rejecting.
					ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508436));
				}
				index++;
			}
		}
		catch (WrappedException2 ex)
		{
			// Errors raised while resolving an item or attaching callbacks close the iterator with
			// ResultKind2.Throw before rejecting, because the iterator itself did not fail here.
			iterator.__nd7e435e8ab07035f6ae380b3(ResultKind2.Throw);
			capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
			return capability.GetFirst();
		}
		return capability.GetFirst();
	}

	/// <summary>
	/// Runs the same loop as HandleAll, but no item can reject the result. Both callbacks write a
	/// two-property record into the item's slot, tagged with one of two fixed status strings and
	/// holding either the fulfilment value or the rejection reason under different keys. Example:
	/// if item 0 fulfils with 5 and item 1 rejects with e, the result resolves with two records in
	/// that order once iteration has ended.
	/// </summary>
	private ScriptValue2 HandleRace(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		if (!PrepareIteration(thisObject, arguments, StringDecoder2.GetString(1579508464), out LayoutParts capability, out IColorMixer resolve, out ResolvedSymbol iterator))
		{
			return capability.GetFirst();
		}
		List<ScriptValue2> values = new List<ScriptValue2>();
		bool finished = false;
		Action resolveIfDone = () =>
		{
			if (values.TrueForAll(IsPresent) & finished)
			{
				ObjectSet result = esxu.GetConfig().GetAccountService().bzlv(values);
				capability.GetSecond().Mix(ScriptValue2.dpwy, new ScriptValue2[] { result });
			}
		};
		try
		{
			int index = 0;
			while (true)
			{
				ScriptValue2 item;
				try
				{
					if (!iterator.__n283e79648df7f6abffb7c979(out ArrayObject next))
					{
						finished = true;
						resolveIfDone();
						break;
					}
					item = next.dpxl((ScriptValue2)BindFlags.eloh);
				}
				catch (WrappedException2 ex)
				{
					capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
					return capability.GetFirst();
				}
				values.Add(null);
				ScriptValue2 nextPromise = resolve.Mix(thisObject, new ScriptValue2[] { item });
				IColorMixer then = nextPromise.dpxl((ScriptValue2)StringDecoder2.GetString(1579488000)) as IColorMixer;
				if (then != null)
				{
					int position = index;
					bool alreadyCalled = false;
					// Both callbacks share one alreadyCalled flag, so only the first of fulfilment
					// or rejection is recorded for this item.
					Func<ScriptValue2, ScriptValue2[], ScriptValue2> resolveFulfilled = (callbackThis, callbackArguments) =>
					{
						if (!alreadyCalled)
						{
							alreadyCalled = true;
							// Each record is a new two-entry object from the host's core context,
							// and the slot only counts as filled once the record is stored.
							ArrayObject entry = fkmm().fiuc().GetConfig().CoreContextGetter().bglv(2);
							entry.fkoe(StringDecoder2.GetString(1580452400), (ScriptValue2)StringDecoder2.GetString(1579507768));
							entry.fkoe(StringDecoder2.GetString(1580704460), MfnArrayExtensions.ElementAt(callbackArguments, 0));
							values[position] = (ScriptValue2)entry;
							resolveIfDone();
						}
						return ScriptValue2.dpwy;
					};
					Func<ScriptValue2, ScriptValue2[], ScriptValue2> resolveRejected = (callbackThis, callbackArguments) =>
					{
						if (!alreadyCalled)
						{
							alreadyCalled = true;
							ArrayObject entry = fkmm().fiuc().GetConfig().CoreContextGetter().bglv(2);
							entry.fkoe(StringDecoder2.GetString(1580452400), (ScriptValue2)StringDecoder2.GetString(1579507912));
							entry.fkoe(StringDecoder2.GetString(1580921916), MfnArrayExtensions.ElementAt(callbackArguments, 0));
							values[position] = (ScriptValue2)entry;
							resolveIfDone();
						}
						return ScriptValue2.dpwy;
					};
					CallbackFunction onFulfilled = new CallbackFunction(AppHost, string.Empty, resolveFulfilled, 1, BindingFlags2.Configurable);
					CallbackFunction onRejected = new CallbackFunction(AppHost, string.Empty, resolveRejected, 1, BindingFlags2.Configurable);
					then.Mix(nextPromise, new ScriptValue2[] { onFulfilled, onRejected });
				}
				else
				{
					ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508436));
				}
				index++;
			}
		}
		catch (WrappedException2 ex)
		{
			iterator.__nd7e435e8ab07035f6ae380b3(ResultKind2.Throw);
			capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
			return capability.GetFirst();
		}
		return capability.GetFirst();
	}

	/// <summary>
	/// Applies the same test as IsNotNull. HandleRace and HandleAllSettled use it to decide whether
	/// a slot has settled.
	/// </summary>
	internal static bool IsPresent(ScriptValue2 value)
	{
		return value != (ScriptValue2)null;
	}

	/// <summary>
	/// Works as the inverse of HandleAll. The first fulfilment resolves the result directly through
	/// the capability's raw resolve value, while rejection reasons collect in errors by position.
	/// Once every slot holds a reason and iteration has finished, the result rejects with an object
	/// built by fkmt from the pipeline factory and the list of reasons. An empty iterable therefore
	/// rejects at once with an empty list inside that object.
	/// </summary>
	private ScriptValue2 HandleAllSettled(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		if (!PrepareIteration(thisObject, arguments, StringDecoder2.GetString(1579508379), out LayoutParts capability, out IColorMixer resolve, out ResolvedSymbol iterator))
		{
			return capability.GetFirst();
		}
		List<ScriptValue2> errors = new List<ScriptValue2>();
		bool finished = false;
		Action rejectIfDone = () =>
		{
			if (errors.TrueForAll(IsPresent) & finished)
			{
				ObjectSet errorList = esxu.GetConfig().GetAccountService().bzlv(errors);
				capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ArrayObject.fkmt(esxu.GetConfig().GetPipelineFactory(), new ScriptValue2[] { errorList }, null) });
			}
		};
		try
		{
			int index = 0;
			while (true)
			{
				ArrayObject next = null;
				ScriptValue2 item;
				try
				{
					if (!iterator.__n283e79648df7f6abffb7c979(out next))
					{
						finished = true;
						rejectIfDone();
						break;
					}
					item = next.dpxl((ScriptValue2)BindFlags.eloh);
				}
				catch (WrappedException2 ex)
				{
					// The catch rethrows when next is set, its property under a fixed name is
					// non-null, and that property fails exau; the rethrow reaches the outer catch,
					// which closes the iterator and rejects. Otherwise the error record fills this
					// position as a non-null entry, index advances and the loop continues.
					if ((ScriptValue2)next != (ScriptValue2)null && next.dpxl((ScriptValue2)StringDecoder2.GetString(1579576914)) != (ScriptValue2)null && !BigNumberHelper.exau(next.dpxl((ScriptValue2)StringDecoder2.GetString(1579576914))))
					{
						throw;
					}
					errors.Add(ex.GetRecord());
					index++;
					continue;
				}
				errors.Add(null);
				ScriptValue2 nextPromise = resolve.Mix(thisObject, new ScriptValue2[] { item });
				IColorMixer then = nextPromise.dpxl((ScriptValue2)StringDecoder2.GetString(1579488000)) as IColorMixer;
				if (then != null)
				{
					int position = index;
					bool alreadyCalled = false;
					Func<ScriptValue2, ScriptValue2[], ScriptValue2> captureResult = (callbackThis, callbackArguments) =>
					{
						if (!alreadyCalled)
						{
							alreadyCalled = true;
							errors[position] = MfnArrayExtensions.ElementAt(callbackArguments, 0);
							rejectIfDone();
						}
						return ScriptValue2.dpwy;
					};
					CallbackFunction onRejected = new CallbackFunction(AppHost, string.Empty, captureResult, 1, BindingFlags2.Configurable);
					// The capability's raw resolve value serves as the fulfilment handler, so
					// success needs no per-item state; only the rejection callback records by
					// position.
					then.Mix(nextPromise, new ScriptValue2[] { capability.GetFourth(), onRejected });
				}
				else
				{
					ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508436));
				}
				index++;
			}
		}
		catch (WrappedException2 ex)
		{
			iterator.__nd7e435e8ab07035f6ae380b3(ResultKind2.Throw);
			capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
			return capability.GetFirst();
		}
		return capability.GetFirst();
	}

	/// <summary>
	/// Attaches the capability's own resolve and reject to every item, so whichever item settles
	/// first settles the result. There is no list or finished flag. With an empty iterable, nothing
	/// calls resolve or reject, and the returned promise stays unsettled.
	/// </summary>
	private ScriptValue2 HandleEach(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		if (!PrepareIteration(thisObject, arguments, StringDecoder2.GetString(1579508389), out LayoutParts capability, out IColorMixer resolve, out ResolvedSymbol iterator))
		{
			return capability.GetFirst();
		}
		try
		{
			while (true)
			{
				ScriptValue2 item;
				try
				{
					if (!iterator.__n283e79648df7f6abffb7c979(out ArrayObject next))
					{
						break;
					}
					item = next.dpxl((ScriptValue2)BindFlags.eloh);
				}
				catch (WrappedException2 ex)
				{
					capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
					return capability.GetFirst();
				}
				ScriptValue2 nextPromise = resolve.Mix(thisObject, new ScriptValue2[] { item });
				// The resolve function is cast through object to ScriptValue2 so it fits the
				// argument array. The property lookup and call are done by fivh here, instead of
				// the explicit callable check used by the other combinators.
				AppHost.fivh(nextPromise, (ScriptValue2)StringDecoder2.GetString(1579488000), new ScriptValue2[] { (ScriptValue2)(object)capability.GetSecond(), capability.GetFifth() });
			}
		}
		catch (WrappedException2 ex)
		{
			iterator.__nd7e435e8ab07035f6ae380b3(ResultKind2.Throw);
			capability.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { ex.GetRecord() });
			return capability.GetFirst();
		}
		return capability.GetFirst();
	}

	/// <summary>
	/// Passes the receiver through dpxp and discards the result. It then reads the property under
	/// ResolveWith's registered name and requires it to be callable, throwing otherwise;
	/// PrepareIteration turns that throw into a rejection.
	/// </summary>
	private IColorMixer GetResolveFunction(ScriptValue2 constructor)
	{
		ScriptValue2.dpxp(AppHost, constructor);
		IColorMixer resolve = constructor.dpxl((ScriptValue2)StringDecoder2.GetString(1579507898)) as IColorMixer;
		if (resolve == null)
		{
			ThrowHelper2.ThrowNotAllowed(esxu, StringDecoder2.GetString(1579508406));
		}
		return resolve;
	}

	/// <summary>
	/// Builds an executor that records its first two arguments, then constructs a new object
	/// through the resolver, passing that executor and the constructor. Afterwards both captured
	/// values must be callable. The executor throws only if a captured value is already set to
	/// something other than null or dpwy, so a repeat call after placeholder values is still
	/// accepted. Callers use GetSecond and GetThird to call resolve and reject, and GetFourth and
	/// GetFifth where a plain value is needed.
	/// </summary>
	internal static LayoutParts CreateCapability(Context6 host, ScriptValue2 constructor)
	{
		IRequestResolver resolver = ScriptValue2.dpxp(host, constructor);
		ScriptValue2 resolveValue = null;
		ScriptValue2 rejectValue = null;
		Func<ScriptValue2, ScriptValue2[], ScriptValue2> captureResolvers = (executorThis, executorArguments) =>
		{
			if (resolveValue != (ScriptValue2)null && resolveValue != ScriptValue2.dpwy || rejectValue != (ScriptValue2)null && rejectValue != ScriptValue2.dpwy)
			{
				ThrowHelper2.ThrowNotAllowed(host.fiuc(), StringDecoder2.GetString(1579507929));
			}
			resolveValue = MfnArrayExtensions.ElementAt(executorArguments, 0);
			rejectValue = MfnArrayExtensions.ElementAt(executorArguments, 1);
			return ScriptValue2.dpwy;
		};
		CallbackFunction executor = new CallbackFunction(host, string.Empty, captureResolvers, 2, BindingFlags2.Configurable);
		ArrayObject promise = resolver.Evaluate(new ScriptValue2[] { executor }, constructor);
		IColorMixer resolve = resolveValue as IColorMixer;
		if (resolve == null)
		{
			ThrowHelper2.ThrowNotAllowed(host.fiuc(), StringDecoder2.GetString(1579508406));
		}
		IColorMixer reject = rejectValue as IColorMixer;
		if (reject == null)
		{
			ThrowHelper2.ThrowNotAllowed(host.fiuc(), StringDecoder2.GetString(1579511126));
		}
		return new LayoutParts(promise, resolve, reject, resolveValue, rejectValue);
	}
}
/// <summary>
/// Binds DefaultTask under parent kind ehwt and registers no properties.
/// </summary>
internal sealed class TypeBinding2 : FieldCollector2
{
	private static readonly Type componentType;

	static TypeBinding2()
	{
		componentType = typeof(DefaultTask);
	}

	public override void Register()
	{
	}

	[SpecialName]
	public override Type ComponentType()
	{
		return componentType;
	}

	[SpecialName]
	protected override Type ParentType()
	{
		return FieldKindRegistry.ehwt;
	}
}
/// <summary>
/// Binds XmlElementHandler under parent kind ehwt and exposes two read-write properties.
/// </summary>
internal sealed class ConstructorBinding : PropertyBindingBase
{
	private static readonly Type componentType;

	static ConstructorBinding()
	{
		componentType = typeof(XmlElementHandler);
	}

	public override void Register()
	{
		amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	[SpecialName]
	public override Type ComponentType()
	{
		return componentType;
	}

	[SpecialName]
	protected override Type ParentType()
	{
		return FieldKindRegistry.ehwt;
	}
}
/// <summary>
/// Binds ChoiceFieldBase, exposing four read-write properties plus two method name pairs handled in
/// Create.
/// </summary>
internal sealed class ElementBinding : PropertyBindingBase
{
	private static readonly Type componentType;

	static ElementBinding()
	{
		componentType = typeof(ChoiceFieldBase);
	}

	public override void Register()
	{
		amip(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580704460), AccessFlags.ReadWrite);
	}

	[SpecialName]
	public override Type ComponentType()
	{
		return componentType;
	}

	[SpecialName]
	protected override Type ParentType()
	{
		return FieldKindRegistry.ehwt;
	}

	/// <summary>
	/// target must hold a ChoiceFieldBase, or the cast throws InvalidCastException. Either name of
	/// the first pair returns the option text. Either name of the second pair sets it from
	/// arguments[0].ToString() and returns ekvj(); it needs at least one argument, because an empty
	/// array throws IndexOutOfRangeException. All other names go to the base class.
	/// </summary>
	protected override Operand Create(string name, Operand target, Operand[] arguments)
	{
		ChoiceFieldBase field = (ChoiceFieldBase)target.GetValue();
		if (name == StringDecoder2.GetString(1579561184) || name == StringDecoder2.GetString(1581204329))
		{
			return ekvo(field.GetOptionText());
		}
		if (name == StringDecoder2.GetString(1579561100) || name == StringDecoder2.GetString(1581204345))
		{
			field.SetOptionText(arguments[0].ToString());
			return ekvj();
		}
		return base.Create(name, target, arguments);
	}
}
internal sealed class DocumentBinding : PropertyBindingBase
{
	private static readonly Type componentType;

	static DocumentBinding()
	{
		componentType = typeof(DrawingElement);
	}

	/// <summary>
	/// Four names are registered through amio, and the rest through amip: every one read-write
	/// except the final one, which is read-only.
	/// </summary>
	public override void Register()
	{
		amio(StringDecoder2.GetString(1579561970));
		amio(StringDecoder2.GetString(1579561886));
		amio(StringDecoder2.GetString(1579561902));
		amio(StringDecoder2.GetString(1579561909));
		amip(StringDecoder2.GetString(1580922024), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917150), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580460464), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580922726), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580719636), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580922254), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580919257), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917577), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917596), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917585), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917610), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917631), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580449164), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580674922), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580719115), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580719855), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580719866), AccessFlags.ReadWrite);
		amip(StringDecoder2.GetString(1580718927), AccessFlags.Read);
	}

	[SpecialName]
	public override Type ComponentType()
	{
		return componentType;
	}

	[SpecialName]
	protected override Type ParentType()
	{
		return FieldKindRegistry.ehwt;
	}

	/// <summary>
	/// Adds one read-write property per named child, named as a fixed prefix plus the child's name.
	/// Unnamed children, names already in the element's items and names already in fields are
	/// skipped. The fields dictionary is passed on to the base call, so no name is registered
	/// twice. Example: children named "a", "" and "a" give one entry, prefix plus "a".
	/// </summary>
	protected override void CollectFields(ElementBase8 element, Dictionary<string, bool> fields)
	{
		foreach (ElementBase8 child in element.ansu().gfqj())
		{
			if (string.IsNullOrEmpty(child.ansq()))
			{
				continue;
			}
			string fieldName = StringDecoder2.GetString(1580711826) + child.ansq();
			if (element.GetItems().ContainsKey(fieldName))
			{
				continue;
			}
			if (!fields.ContainsKey(fieldName))
			{
				amip(fieldName, AccessFlags.ReadWrite);
				fields.Add(fieldName, true);
			}
		}
		base.CollectFields(element, fields);
	}

	/// <summary>
	/// One fixed name returns a wrapper around ComputeSpan. For names starting with another fixed
	/// prefix, the text after the first five characters is looked up as a child, and a found child
	/// is wrapped with its runtime type through ekvn. Names that match neither, or whose child is
	/// not found, fall through to the base class.
	/// </summary>
	protected override Operand Create(string name, Operand target, Operand[] arguments)
	{
		DrawingElement drawing = (DrawingElement)target.GetValue();
		if (name == StringDecoder2.GetString(1579564237))
		{
			return ekvq(drawing.ComputeSpan());
		}
		if (name.StartsWith(StringDecoder2.GetString(1579564253)))
		{
			string childName = name.Substring(5);
			ElementBase8 child = drawing.ansg(childName);
			if (child != null)
			{
				return ekvn(child, child.GetType());
			}
		}
		return base.Create(name, target, arguments);
	}
}
internal sealed partial class GradientStop : TreeNode4
{
	/// <summary>
	/// Stays unset for stops built with the registry-only constructor until LoadFromXml or AddChild
	/// assigns it. GetColor needs it set.
	/// </summary>
	private Paint paint;

	private float offset;

	/// <summary>
	/// Stores the result of blnb(source) rather than source itself.
	/// </summary>
	internal GradientStop(ResourceRegistry4 registry, Paint source, float position)
		: base(registry)
	{
		offset = 0f;
		paint = blnb(source);
		offset = position;
	}

	/// <summary>
	/// Has no registry because it passes null to the base, and wraps the colour in a new
	/// ColorValue4.
	/// </summary>
	internal GradientStop(Color color, float position)
		: base(null)
	{
		offset = 0f;
		paint = new ColorValue4(color);
		offset = position;
	}

	internal GradientStop(ResourceRegistry4 registry)
		: base(registry)
	{
		offset = 0f;
	}

	internal GradientStop(XmlElement element, ResourceRegistry4 registry)
		: base(registry)
	{
		offset = 0f;
		LoadFromXml(element);
	}

	/// <summary>
	/// Parses the paint from one string attribute and the offset from a float attribute, using 0
	/// when the offset is absent. Both reads pass true as their last flag.
	/// </summary>
	internal override void LoadFromXml(XmlElement element)
	{
		paint = Paint.Parse(context3, SvgParser.GetStringAttribute(element, StringDecoder2.GetString(1580723133), true));
		offset = SvgParser.GetFloatAttribute(element, StringDecoder2.GetString(1580251422), 0f, true);
	}

	internal override void __n8434553e4cedd6c23429b2a2(ContentVisitorBase visitor)
	{
		visitor.OnXObject(this);
	}

	/// <summary>
	/// Checks node validity and that the paint is not disposed, then returns the stored instance
	/// itself.
	/// </summary>
	public Paint GetColor()
	{
		EnsureValid();
		paint.ThrowIfDisposed();
		return paint;
	}

	public float GetOffset()
	{
		return offset;
	}

	public GradientStop CloneTyped()
	{
		return (GradientStop)CreateChild(true, context3);
	}

	/// <summary>
	/// AddChild copies both fields, so a shallow copy shares the Paint instance with this stop. For
	/// a deep copy, OnChildRemoved then replaces only the paint, leaving the already copied offset.
	/// The order matters: reversing it would let AddChild overwrite the new paint with the shared
	/// one.
	/// </summary>
	internal override TreeNode4 CloneWith(bool deep, ResourceRegistry4 registry)
	{
		EnsureValid();
		GradientStop copy = new GradientStop(registry);
		copy.AddChild(this);
		if (deep)
		{
			copy.OnChildRemoved(this);
		}
		return copy;
	}

	internal override void AddChild(TreeNode4 source)
	{
		GradientStop other = (GradientStop)source;
		paint = other.paint;
		offset = other.offset;
	}

	/// <summary>
	/// A paint that is not a ColorSource is replaced by its Clone; a ColorSource goes through blnb
	/// instead.
	/// </summary>
	internal override void OnChildRemoved(TreeNode4 source)
	{
		GradientStop other = (GradientStop)source;
		bool flag = !(other.paint is ColorSource);
		if (flag)
		{
			paint = other.paint.Clone();
		}
		else
		{
			paint = blnb(other.paint);
		}
	}

	/// <summary>
	/// Disposes the paint before the base reset runs.
	/// </summary>
	internal override void Reset()
	{
		paint.Dispose();
		base.Reset();
	}
}
