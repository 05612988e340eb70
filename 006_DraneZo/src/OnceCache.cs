/*
 * Creates a value at most once per key for as long as creation succeeds, and lets concurrent
 * callers for that key share the result. The first caller for a key adds a slot under the lock and
 * then runs the factory. Later callers block on the slot's ManualResetEvent. They then return a
 * clone of the stored value, or throw InvalidOperationException wrapping the factory's exception.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class OnceCache<T0, T1> where T1 : ICopyable2<T1>
{
private sealed class ValueSlot
{
private T1 value;

private ManualResetEvent readySignal;

internal Exception failure;

internal ValueSlot()
{
SetReadySignal(new ManualResetEvent(initialState: false));
}

internal T1 GetValue()
{
return value;
}

internal void SetValue(T1 newValue)
{
value = newValue;
}

internal ManualResetEvent GetReadySignal()
{
return readySignal;
}

private void SetReadySignal(ManualResetEvent signal)
{
readySignal = signal;
}
}

private sealed class FactoryState
{
public Func<T1> factory;

public ValueSlot slot;

internal T1 Produce()
{
// If the factory throws, GetOrCreate removes the slot and releases readers waiting on it.
T1 val = factory();
// The slot keeps a clone while the first caller gets the original, and readers clone again, so no
// two callers share an instance.
slot.SetValue(val.Clone());
slot.GetReadySignal().Set();
return val;
}
}

private sealed class WaitingReader
{
public ValueSlot slot;

internal T1 Await()
{
slot.GetReadySignal().WaitOne();
if (slot.failure != null)
{
throw new InvalidOperationException("The value for this key could not be created.", slot.failure);
}
return slot.GetValue().Clone();
}
}

/// <summary>
/// Slots stay in the map after success, so later calls for the key clone the stored value without
/// running the factory.
/// </summary>
private readonly Dictionary<T0, ValueSlot> slots = new Dictionary<T0, ValueSlot>();

private readonly object sync = new();

public OnceCache()
{
}

public T1 GetOrCreate(T0 key, Func<T1> create)
{
FactoryState state = new FactoryState();
state.factory = create;
Func<T1> func;
// The lock only decides who produces; the factory and the wait run outside it, so slow creation
// for one key does not block other keys.
lock (sync)
{
if (slots.ContainsKey(key))
{
WaitingReader reader = new WaitingReader();
reader.slot = slots[key];
func = reader.Await;
}
else
{
state.slot = new ValueSlot();
slots.Add(key, state.slot);
func = state.Produce;
}
}
try
{
return func();
}
catch (Exception ex) when (state.slot != null)
{
// The filter limits this to the producer, since only the producer sets state.slot, while a
// reader's exception rethrows untouched. failure is stored before Set so readers that wake see it.
lock (sync)
{
slots.Remove(key);
}
state.slot.failure = ex;
state.slot.GetReadySignal().Set();
throw;
}
}
}
