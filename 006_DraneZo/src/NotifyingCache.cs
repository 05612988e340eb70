/*
 * Caches a typed value parsed from the node's attribute string and keeps the two in step. When the
 * value raises PropertyChanged, WriteBack formats it back into the attribute; reads of a cached
 * value reparse it from the attribute. The updating flag stops a write-back and a reparse from
 * triggering each other. Subscription state follows the cached value: the old value is detached
 * before it is replaced, and detached again on dispose.
 */
using System;
using System.ComponentModel;

internal abstract partial class NotifyingCache<T0> : FallbackNamedNode<T0>
{
	private bool updating;

	private T0 cachedValue;

	private bool subscribed;

	/// <summary>
	/// Being static in a generic class, one lock is shared by every instance of the same closed
	/// type.
	/// </summary>
	private static object syncRoot = new object();

	protected DocumentSession2 ResolveContext()
	{
		ResourceHandle handle = GetOwner().__nf0bbecdbbd61a445570dd2f4();
		if (handle != null)
		{
			return handle.GetOwner();
		}
		return (DocumentSession2)GetOwner().OwnerDocument.Context;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override T0 GetTypedValue()
	{
		// Double-checked: the first read parses under the lock, and later reads refresh the value
		// from the attribute instead.
		if (cachedValue == null)
		{
			object obj = syncRoot;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(obj, ref lockTaken);
				if (cachedValue == null)
				{
					cachedValue = __nd3a990ab951db46131d1473b(GetAttributeValue());
					Subscribe(true);
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(obj);
				}
			}
		}
		else
		{
			__n0e87162b213badbabac31660();
		}
		return cachedValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override void SetTypedValue22222222222222222222222222222222222222(T0 value)
	{
		// Detaches the old value so that its later changes no longer write back.
		if (subscribed)
		{
			Subscribe(false);
		}
		cachedValue = value;
		Subscribe(true);
		WriteBack();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetAuthor()
	{
		return FormatValue();
	}

	private void WriteBack()
	{
		if (updating)
		{
			return;
		}
		updating = true;
		TextState2 state = default(TextState2);
		// Write-back formats with the flag false, while GetAuthor formats with it true.
		state.SetFlag(false);
		SetAttributeValue(FormatValue(state));
		updating = false;
	}

	protected override void __n0e87162b213badbabac31660()
	{
		if (updating)
		{
			return;
		}
		updating = true;
		__n5fedb73cb170a0acb1d745e0(__nd3a990ab951db46131d1473b(GetAttributeValue()));
		updating = false;
	}

	protected string FormatValue()
	{
		TextState2 state = default(TextState2);
		state.SetFlag(true);
		return FormatValue(state);
	}

	protected virtual void __n5fedb73cb170a0acb1d745e0(T0 value)
	{
		if (subscribed)
		{
			Subscribe(false);
		}
		cachedValue = value;
		Subscribe(true);
	}

	protected virtual INotifyPropertyChanged[] GetNotifiers(object? value)
	{
		if (!(value is INotifyPropertyChanged notifyPropertyChanged))
		{
			// A value without change notification gets no subscription, so Subscribe returns early
			// and leaves subscribed as it was.
			return new INotifyPropertyChanged[0];
		}
		return new INotifyPropertyChanged[1] { notifyPropertyChanged };
	}

	protected void Subscribe(bool subscribe)
	{
		INotifyPropertyChanged[] array = GetNotifiers(cachedValue);
		if (array.Length == 0)
		{
			return;
		}
		foreach (INotifyPropertyChanged notifyPropertyChanged in array)
		{
			if (subscribe)
			{
				notifyPropertyChanged.PropertyChanged += new PropertyChangedEventHandler(OnValuePropertyChanged);
			}
			else
			{
				notifyPropertyChanged.PropertyChanged -= new PropertyChangedEventHandler(OnValuePropertyChanged);
			}
		}
		// Set only when there were notifiers to attach to or detach from.
		subscribed = subscribe;
	}

	protected Func<TValue, TValue> CreateConverter<TValue>()
	{
		return ConvertValue<TValue>;
	}

	protected override void Dispose5(bool disposing)
	{
		// Detaches from the cached value before the base class disposes.
		if (subscribed)
		{
			Subscribe(false);
		}
		base.Dispose5(disposing);
	}

	private void OnValuePropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		WriteBack();
	}
}
