/*
 * Base class for objects that raise INotifyPropertyChanged, with a descriptor for their runtime
 * type built on first use. Handlers are added and removed through a lock-free compare-exchange
 * loop on the delegate field. SetField assigns only changed values and then raises the event. The
 * nested static helpers forward to these members.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
[ComVisible(true)]
[Config((ElementFlags)3)]
internal class NotifyingObject : INotifyPropertyChanged
{
	private sip typeDescriptor;
	private PropertyChangedEventHandler propertyChanged;
	public virtual Type GetRuntimeType()
	{
		return GetType();
	}
	internal sip GetTypeDescriptor()
	{
		// The descriptor is created on first use without a lock, so concurrent first calls may
		// each build one, and the last write is kept.
		sip descriptor = typeDescriptor;
		if (descriptor == null)
		{
			descriptor = new sip(Descriptor.doym().cjve(GetRuntimeType()));
			typeDescriptor = descriptor;
		}
		return descriptor;
	}
	private void AddPropertyChangedHandler(PropertyChangedEventHandler handler)
	{
		PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
		PropertyChangedEventHandler propertyChangedEventHandler2;
		// Combines the handler onto a snapshot and publishes the result only if the field still
		// holds that snapshot. If another thread changed the field meanwhile, the loop retries
		// with the newer value, so no handler is lost.
		do
		{
			propertyChangedEventHandler2 = propertyChangedEventHandler;
			PropertyChangedEventHandler value = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, handler);
			propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChanged, value, propertyChangedEventHandler2);
		}
		while (propertyChangedEventHandler != propertyChangedEventHandler2);
	}
	private void RemovePropertyChangedHandler(PropertyChangedEventHandler handler)
	{
		PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
		PropertyChangedEventHandler propertyChangedEventHandler2;
		do
		{
			propertyChangedEventHandler2 = propertyChangedEventHandler;
			PropertyChangedEventHandler value = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, handler);
			propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChanged, value, propertyChangedEventHandler2);
		}
		while (propertyChangedEventHandler != propertyChangedEventHandler2);
	}
	event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
	{
		add
		{
			AddPropertyChangedHandler(value);
		}
		remove
		{
			RemovePropertyChangedHandler(value);
		}
	}
	internal void OnPropertyChanged(string propertyName)
	{
		// Copies the field to a local first, so a concurrent removal between the null check and
		// the call cannot make the call on null.
		PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
		if(propertyChangedEventHandler != null)
		{
			propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
	internal bool SetField<T>(ref T field, T value, string propertyName)
	{
		// When the type's default comparer finds the values equal, the field is left alone, no
		// event is raised and false is returned.
		if(EqualityComparer<T>.Default.Equals(field, value))
		{
			return false;
		}
		field = value;
		OnPropertyChanged(propertyName);
		return true;
	}
	internal static class NotifyExtensions
	{
		public static void NotifyChanged(NotifyingObject target, string propertyName)
		{
			target.OnPropertyChanged(propertyName);
		}
		public static bool SetProperty<T>(NotifyingObject target, ref T field, T value, string propertyName)
		{
			return target.SetField(ref field, value, propertyName);
		}
	}
}
