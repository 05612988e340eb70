/*
 * Accepts values for exactly four fixed keys and routes each one to one of four provider setters
 * on the context's style settings. ContainsKey tests a key against the same four decoded strings
 * that SetValue branches on, so a key it reports as supported never reaches the final throw in
 * SetValue.
 */
using System;

internal sealed class ActionDispatcher2 : IKeyValueStore2
{
	private Context5 context;

	public ActionDispatcher2(Context5 a)
	{
		context = a;
	}

	private static readonly string[] supportedKeys = new string[4]
	{
		StringDecoder2.GetString(1579450716),
		StringDecoder2.GetString(1579450734),
		StringDecoder2.GetString(1579450747),
		StringDecoder2.GetString(1579450631)
	};

	public bool ContainsKey(string a)
	{
		string[] array = supportedKeys;
		foreach (string text in array)
		{
			if (text.Equals(a))
			{
				return true;
			}
		}
		return false;
	}

	public void SetValue(string a, object b)
	{
		if (!(b is ParseResult))
		{
			throw new ArgumentException(StringDecoder2.GetString(1579452105) + ((b != null) ? b.ToString() : null));
		}
		// The label comes from the first BoxLayout found in the parse result's children or the
		// result itself. It is read before the key is checked, so even an unknown key needs a
		// usable ParseResult before its exception is thrown.
		string param = ((BoxLayout)LayoutUtils.FindFirstOfType(LayoutUtils.GetChildrenOrSelf((ParseResult)b), typeof(BoxLayout))).GetLabel();
		IEventDispatcher dispatcher = context.styleSettings;
		if (a == StringDecoder2.GetString(1579450716))
		{
			dispatcher.SetFirstProvider(new ValueHolder(param));
		}
		else if (a == StringDecoder2.GetString(1579450734))
		{
			dispatcher.SetSecondProvider(new ValueHolder(param));
		}
		else if (a == StringDecoder2.GetString(1579450747))
		{
			dispatcher.SetThirdProvider(new ValueHolder(param));
		}
		else if (a == StringDecoder2.GetString(1579450631))
		{
			dispatcher.SetFourthProvider(new ValueHolder(param));
		}
		else
		{
			throw new ArgumentException(StringDecoder2.GetString(1579452073) + a);
		}
	}

	/// <summary>
	/// Formatter that returns the captured label whatever argument it is given; asking it for
	/// format info throws.
	/// </summary>
	private sealed class ValueHolder : IStringFormatter
	{
		private readonly string value;

		public ValueHolder(string a)
		{
			value = a;
		}

		public string Format(object a)
		{
			return value;
		}

		public OperandKind3 GetFormatInfo()
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1579452405));
		}
	}
}
