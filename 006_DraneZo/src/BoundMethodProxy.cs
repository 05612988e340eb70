/*
 * Wraps a callable target together with a preset receiver and preset leading arguments, so that
 * calling the wrapper calls the target with those values. Mix and Evaluate both check the target's
 * kind and build one pooled array holding the preset arguments followed by the call's own. They
 * forward that array to the target and return it to AppHost.ValuePool once the target has
 * returned. Accepts and IsBound forward straight to the target, and the three stored values are
 * set only in the constructor.
 */
using System;

using System.Security.Cryptography;
 
// Warnings Are Disabled
#pragma warning disable  

/// <summary>
/// Function bound to a target with preset arguments.
/// </summary>
internal sealed class BoundMethodProxy : ArrayObject, IRequestResolver, IColorMixer
{
	/// <summary>
	/// Context passed to ThrowNotAllowed when the target is not the kind that a call path needs.
	/// </summary>
	private readonly ContextState context;
	private ScriptValue2 target;
	private ScriptValue2 fallback;
	private ScriptValue2[] arguments;
	public BoundMethodProxy(Context6 owner, ContextState state, ArrayObject prototype, ArrayObject boundTarget, ScriptValue2 boundThis, ScriptValue2[] boundArguments)
		: base(owner, ScriptValueType.Function, ValueKind4.Object)
	{
		context = state;
		Topic = prototype;
		SetTarget(boundTarget);
		SetFallback(boundThis);
		SetArguments(boundArguments);
	}
	internal ScriptValue2 GetTarget()
	{
		return target;
	}
	private void SetTarget(ScriptValue2 value)
	{
		target = value;
	}
	internal ScriptValue2 GetFallback()
	{
		return fallback;
	}
	private void SetFallback(ScriptValue2 value)
	{
		fallback = value;
	}
	internal ScriptValue2[] GetArguments()
	{
		return arguments;
	}
	private void SetArguments(ScriptValue2[] value)
	{
		arguments = value;
	}
	ScriptValue2 IColorMixer.Mix(ScriptValue2 value, ScriptValue2[] values)
	{
		// Mix needs the target to be a BindingResult2. The incoming value parameter is not passed
		// on; the target gets the preset receiver from GetFallback instead.
		BindingResult2 binding = GetTarget() as BindingResult2;
		if (binding == null)
		{
			ThrowHelper2.ThrowNotAllowed(context, null);
		}
		ScriptValue2[] combined = CombineArguments(values);
		ScriptValue2 result = binding.Mix(GetFallback(), combined);
		// The combined array goes back to the pool only after the target has returned, so a target
		// that kept a reference to it would later see the pool reuse it.
		AppHost.ValuePool.Return(combined);
		return result;
	}
	ArrayObject IRequestResolver.Evaluate(ScriptValue2[] values, ScriptValue2 receiver)
	{
		IRequestResolver resolver = GetTarget() as IRequestResolver;
		if (resolver == null)
		{
			ThrowHelper2.ThrowNotAllowed(context, null);
		}
		ScriptValue2[] combined = CombineArguments(values);
		// When the caller's receiver is this proxy itself, the target is passed as the receiver
		// instead, so the target never receives the wrapper.
		if (ReferenceEquals(this, receiver))
		{
			receiver = GetTarget();
		}
		ArrayObject result = resolver.Evaluate(combined, receiver);
		AppHost.ValuePool.Return(combined);
		return result;
	}
	internal override bool Accepts(ScriptValue2 value)
	{
		BindingResult2 binding = GetTarget() as BindingResult2;
		if (binding == null)
		{
			ThrowHelper2.ThrowNotAllowed(context, null);
		}
		return binding.Accepts(value);
	}
	private ScriptValue2[] CombineArguments(ScriptValue2[] values)
	{
		// Preset arguments come first, then the call's own. With presets [a, b] and call values
		// [c], the array is rented for length 3 and holds a, b, c.
		ScriptValue2[] combined = AppHost.ValuePool.Rent(GetArguments().Length + values.Length);
		Array.Copy(GetArguments(), combined, GetArguments().Length);
		Array.Copy(values, 0, combined, GetArguments().Length, values.Length);
		return combined;
	}
	internal override bool IsBound
	{
		get { return GetTarget().IsBound; }
	}
	public override string ToString()
	{
		return StringDecoder2.DecodeString(1579486661);
	}
}
