/*
 * Wraps an exception or any other value together with a captured stack trace, an integer code and
 * a link to a previous wrapper, and exposes these through a member accessor keyed by numeric id.
 * GetFlags reads fields or returns method bindings, SetValue writes fields, and Invoke calls
 * methods. Ids none of them recognise fall through to GetValueOrDefault, GetNumber, GetObject or
 * GetDouble, which return a default or throw MemberAccessException. Wrap and Unwrap convert
 * between raw values and wrappers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

internal class WrappedException : Exception, IPropertyAccessor
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public StackTrace Trace;

	[EditorBrowsable(EditorBrowsableState.Never)]
	public bool OwnsTrace;

	[EditorBrowsable(EditorBrowsableState.Never)]
	public int ErrorCode;

	[EditorBrowsable(EditorBrowsableState.Never)]
	public Exception WrappedError;

	[EditorBrowsable(EditorBrowsableState.Never)]
	public WrappedException Previous;

	public WrappedException(string message, WrappedException previous, object source) : base(message, previous)
	{
		ErrorCode = 0;
		Previous = previous;
		// An exception that was never thrown has no StackTrace, so the trace is captured here,
		// skipping this constructor's frame, and marked as owned. A thrown exception keeps its own
		// trace instead.
		if (source is Exception)
		{
			WrappedError = (Exception)source;
			if (WrappedError.StackTrace == null)
			{
				Trace = new StackTrace(1, true);
				OwnsTrace = true;
				return;
			}
			Trace = new StackTrace(WrappedError, true);
			OwnsTrace = false;
			return;
		}
		// For a source that is not an exception, the wrapper stands in as its own error.
		WrappedError = this;
		Trace = new StackTrace(1, true);
		OwnsTrace = true;
	}

	public static WrappedException Wrap(object value)
	{
		if (value is WrappedException)
		{
			return (WrappedException)value;
		}
		if (value is Exception)
		{
			return new WrappedException(((Exception)value).Message, null, value);
		}
		// Values that are not exceptions become a ValueNode3 that carries the value.
		return new ValueNode3(value, null, value);
	}

	public static object Unwrap(object value)
	{
		if (value is WrappedException)
		{
			return ((WrappedException)value).GetWrappedObject();
		}
		if (value is Exception)
		{
			return value;
		}
		ValueNode3 node = new ValueNode3(value, null, null);
		if (node.OwnsTrace)
		{
			node.ErrorCode++;
		}
		return node;
	}

	public virtual object GetWrappedError()
	{
		return WrappedError;
	}

	public virtual string GetMessageText()
	{
		return ReadMessage();
	}

	public virtual string ReadMessage()
	{
		return Message;
	}

	public object GetWrappedObject()
	{
		return WrappedError;
	}

	public virtual object GetValueOrDefault(string name, int id, bool throwOnMissing, bool undefinedIfMissing)
	{
		// undefinedIfMissing takes precedence over throwOnMissing, and null is returned only when
		// both are false.
		if (undefinedIfMissing)
		{
			return StringOps.ahgf;
		}
		if (!throwOnMissing)
		{
			return null;
		}
		throw new MemberAccessException(StringDecoder2.GetString(1579381102));
	}

	public virtual double GetNumber(string name, int id, bool throwOnMissing)
	{
		if (throwOnMissing)
		{
			throw new MemberAccessException(StringDecoder2.GetString(1579381111));
		}
		return 0.0;
	}

	public virtual object GetObject(string name, int id, object value)
	{
		throw new MemberAccessException(StringDecoder2.GetString(1579381025));
	}

	public virtual double GetDouble(string name, int id, double value)
	{
		throw new MemberAccessException(StringDecoder2.GetString(1579381214));
	}

	public virtual double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		// Only the ErrorCode id accepts a numeric write. The cast truncates toward zero, so a
		// value of 3.9 stores 3 while 3.9 is returned.
		if (id == 1177754921)
		{
			ErrorCode = (int)value;
			return value;
		}
		return GetDouble(name, id, value);
	}

	public virtual object SetValue(string name, int id, object value, bool flag)
	{
		switch (id)
		{
		case 78945784:
		{
			// Writes use the same ids that GetFlags reads. A value of the wrong type makes the
			// cast throw InvalidCastException, and unknown ids reach GetObject, which always
			// throws.
			Previous = (WrappedException)value;
			return value;
		}
		case 221637784:
		{
			WrappedError = (Exception)value;
			return value;
		}
		case 1177754921:
		{
			ErrorCode = StringOps.ahgp(value);
			return value;
		}
		case 1460447810:
		{
			OwnsTrace = StringOps.ahhg(value);
			return value;
		}
		case 863972113:
		{
			Trace = (StackTrace)value;
			return value;
		}
		default:
		{
			return GetObject(name, id, value);
		}
		}
	}

	public virtual object GetFlags(string name, int id, bool throwOnMissing, bool undefinedIfMissing, bool flag)
	{
		// The nested ranges split the ids like a binary search. Field ids return the field, method
		// ids return a TargetMethodBinding to this instance, and anything unmatched falls through
		// to GetValueOrDefault.
		if (id <= 537630174)
		{
			if (id <= 221637784)
			{
				switch (id)
				{
				case 78945784:
				{
					return Previous;
				}
				case 221637784:
				{
					return WrappedError;
				}
				}
			}
			else
			{
				switch (id)
				{
				case 312752480:
				{
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579381122), 312752480);
				}
				case 437335495:
				{
					return ReadMessage();
				}
				case 537630174:
				{
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579381165), 537630174);
				}
				}
			}
		}
		else if (id <= 863972113)
		{
			if (id != 572311959)
			{
				if (id == 863972113)
				{
					return Trace;
				}
			}
			else
			{
				return GetWrappedObject();
			}
		}
		else
		{
			switch (id)
			{
			case 946786476:
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), 946786476);
			}
			case 1177754921:
			{
				return ErrorCode;
			}
			case 1460447810:
			{
				return OwnsTrace;
			}
			case 1825849507:
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579381183), 1825849507);
			}
			}
		}
		return GetValueOrDefault(name, id, throwOnMissing, undefinedIfMissing);
	}

	public virtual double GetNumberWithFlags(string name, int id, bool throwOnMissing, bool flag)
	{
		if (id != 572311959)
		{
			if (id != 1177754921)
			{
				return GetNumber(name, id, throwOnMissing);
			}
			return ErrorCode;
		}
		else
		{
			// The wrapped object's numeric value comes from StringOps.ahgo. Other unknown ids go
			// to GetNumber, which returns 0.0 unless throwOnMissing is set.
			return StringOps.ahgo(GetWrappedObject());
		}
	}

	public virtual object Invoke(string name, int id, object[] args)
	{
		if (id <= 537630174)
		{
			if (id != 312752480)
			{
				if (id == 537630174)
				{
					return ReadMessage();
				}
			}
			else
			{
				return GetWrappedObject();
			}
		}
		else
		{
			switch (id)
			{
			case 946786476:
			{
				return GetMessageText();
			}
			case 1825849507:
			{
				return GetWrappedError();
			}
			}
		}
		// Ids not handled directly are resolved with throwOnMissing set to true, so an unknown id
		// throws MemberAccessException before the cast to ArgumentDispatcher.
		return ((ArgumentDispatcher)GetFlags(name, id, true, false, false)).Invoke(args);
	}

	public virtual void SetHandler(DynamicArray<string> names)
	{
		// Adds seven decoded member names to the supplied list.
		names.Add(StringDecoder2.GetString(1579381170));
		names.Add(StringDecoder2.GetString(1579380820));
		names.Add(StringDecoder2.GetString(1579380860));
		names.Add(StringDecoder2.GetString(1579380750));
		names.Add(StringDecoder2.GetString(1579380761));
		names.Add(StringDecoder2.GetString(1580880620));
		names.Add(StringDecoder2.GetString(1580488351));
	}

	public override string ToString()
	{
		// Goes through the virtual GetMessageText and ReadMessage chain, so a subclass that
		// overrides either one changes the text shown.
		return GetMessageText();
	}
}
