/// <summary>
/// Turns a message object into a string, and when a data object is given, builds a header from
/// values read off that data and the items of an optional list carried by it. The static
/// constructor reuses ServiceSingleton.fnll, or creates and stores one when it is null, and
/// publishes that shared object as DefaultInstance.
/// </summary>
internal sealed class AbsoluteEntryFormatter : MemberAccessor
{
	static AbsoluteEntryFormatter()
	{
		ServiceSingleton instance;
		if (ServiceSingleton.fnll == null)
		{
			instance = new ServiceSingleton();
			ServiceSingleton.fnll = instance;
		}
		else
		{
			instance = ServiceSingleton.fnll;
		}
		AbsoluteEntryFormatter.DefaultInstance = instance;
	}

	public AbsoluteEntryFormatter()
	{
		AbsoluteEntryFormatter.Initialize(this);
	}

	protected static void Initialize(AbsoluteEntryFormatter formatter)
	{
	}

	public static string FormatEntry(object message, object data)
	{
		string messageValue = ObjectFormatter.ggpu(message);
		string result;
		// With no data the result is only the formatted message, e.g. FormatEntry(msg, null) does
		// no lookups on data at all.
		if (data == null)
		{
			result = messageValue;
		}
		else
		{
			string dataTypeName = ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cpzx(ValueConverter2.cpzc(data, StringTable5.Lookup(-844749187), 1648581351, true)), StringTable5.Lookup(-844756051)), ValueConverter2.cpzx((object)(int)ValueConverter2.cpzd(data, StringTable5.Lookup(-845011444), 1981972957, true)));
			if ((IAttributeMap2)ValueConverter2.cpzc(data, StringTable5.Lookup(-843927823), 1830310359, true) != null)
			{
				int i = 0;
				IAttributeMap2 itemList = (IAttributeMap2)ValueConverter2.cpzc(data, StringTable5.Lookup(-843927823), 1830310359, true);
				// The loop bound is read from the list again on every pass; each item is formatted
				// and combined, after a separator string, with messageValue before the header is
				// joined to it.
				while (i < (int)ValueConverter2.cpzd(itemList, StringTable5.Lookup(-844736312), 520590566, true))
				{
					object itemValue = itemList[i];
					i++;
					messageValue = ValueConverter2.cqab(messageValue, ValueConverter2.cqab(StringTable5.Lookup(-844758424), ObjectFormatter.ggpu(itemValue)));
				}
			}
			string datastart = ValueConverter2.cqab(ValueConverter2.cqab(dataTypeName, StringTable5.Lookup(-845016053)), messageValue);
			result = datastart;
		}
		return result;
	}

	public static ComparerBase DefaultInstance;
}
