/*
 * Applies values read from a source onto a ColorScheme. OnProcess writes one value looked up under
 * a fixed key, with the scheme's title as the default. OnEnd then walks tokens from the owner; for
 * each token text that matches one of fifteen keys, it calls a handler that reads the next value
 * from GetSource and passes it to a scheme setter. BuildCommandMenu registers the same fifteen
 * keys against handler names through MethodInvoker, so a key added to one list must also be added
 * to the other.
 */
using System;

internal sealed class CommandDispatcher : ProcessorBase
{
	private ColorScheme scheme;

	/// <summary>
	/// The scheme is dereferenced in the base constructor call, so a null scheme fails before any
	/// field is set.
	/// </summary>
	public CommandDispatcher(ColorScheme scheme, DisposableBase owner) : base(scheme.GetParent(), owner)
	{
		this.scheme = scheme;
	}

	protected override void OnProcess()
	{
		scheme.oqd(GetSource().dsr(StringTable.GetString2(-231423706), scheme.Title()));
	}

	protected override void OnEnd()
	{
		// The token starts with empty text. Each pass calls ReaderHelper.dsr with the token and
		// the owner's wom result, and the loop ends when that call returns false.
		TokenReader token = new TokenReader();
		token.ooh(string.Empty);

		while (ReaderHelper.dsr(token, GetOwner().wom()))
		{
			// Comparisons run in this order and the first match wins. A token that matches no key
			// is skipped and the loop continues.
			if (token.ooh() == StringTable.GetString2(-231423687))
			{
				ResetIdentity();
			}
			else if (token.ooh() == StringTable.GetString2(-231423736))
			{
				ApplyStringValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423742))
			{
				ApplyIntValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423724))
			{
				ApplyFloatValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423506))
			{
				ApplyUnsignedValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423520))
			{
				ApplyShortValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423498))
			{
				ApplyByteValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423548))
			{
				ApplyBoolValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423526))
			{
				ApplyDateValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423576))
			{
				ApplyListValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423554))
			{
				ApplyRectValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423604))
			{
				ApplyColorValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423616))
			{
				ApplyPointValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423593))
			{
				ApplySizeValue();
			}
			else if (token.ooh() == StringTable.GetString2(-231423893))
			{
				RunBatch();
			}
		}
	}

	protected void BuildCommandMenu()
	{
		// Each key is paired with one MethodInvoker that names a handler on this instance through
		// a looked-up string. The keys are the same fifteen that OnEnd tests.
		GetOptions().Register(StringTable.GetString2(-231423687), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423921)) });
		GetOptions().Register(StringTable.GetString2(-231423736), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423910)) });
		GetOptions().Register(StringTable.GetString2(-231423742), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423960)) });
		GetOptions().Register(StringTable.GetString2(-231423724), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423938)) });
		GetOptions().Register(StringTable.GetString2(-231423506), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423988)) });
		GetOptions().Register(StringTable.GetString2(-231423520), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423998)) });
		GetOptions().Register(StringTable.GetString2(-231423498), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423764)) });
		GetOptions().Register(StringTable.GetString2(-231423548), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423746)) });
		GetOptions().Register(StringTable.GetString2(-231423526), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423800)) });
		GetOptions().Register(StringTable.GetString2(-231423576), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423782)) });
		GetOptions().Register(StringTable.GetString2(-231423554), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423836)) });
		GetOptions().Register(StringTable.GetString2(-231423604), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423818)) });
		GetOptions().Register(StringTable.GetString2(-231423616), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423866)) });
		GetOptions().Register(StringTable.GetString2(-231423593), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423855)) });
		GetOptions().Register(StringTable.GetString2(-231423893), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231407775)) });
	}

	public void ResetIdentity()
	{
		// Reads an integer with int.MinValue as its default, then a string with an empty default,
		// which is parsed as a Guid. System.Guid throws FormatException when the text is empty or
		// not a GUID, so the second key must be present.
		scheme.oqd(GetSource().dsr(StringTable.GetString2(-231407807), int.MinValue));
		string text = GetSource().dsr(StringTable.GetString2(-231407790), string.Empty);
		scheme.oqd(new System.Guid(text));
	}

	public void RunBatch()
	{
		// Hands the batch to a TokenReader2 built over the scheme's items and the same source this
		// processor reads from.
		new TokenReader2(scheme.Items(), GetSource()).Run();
	}

	/// <summary>
	/// Each Apply handler reads one value with dtb from the source. The handlers differ only in
	/// which scheme setter receives that value.
	/// </summary>
	public void ApplyStringValue()
	{
		scheme.oqd(GetSource().dtb());
	}

	public void ApplyIntValue()
	{
		scheme.oqi(GetSource().dtb());
	}

	public void ApplyFloatValue()
	{
		scheme.oqe(GetSource().dtb());
	}

	public void ApplyUnsignedValue()
	{
		scheme.oqf(GetSource().dtb());
	}

	public void ApplyShortValue()
	{
		scheme.oqg(GetSource().dtb());
	}

	public void ApplyByteValue()
	{
		scheme.oqh(GetSource().dtb());
	}

	public void ApplyBoolValue()
	{
		scheme.oqj(GetSource().dtb());
	}

	public void ApplyDateValue()
	{
		scheme.oqk(GetSource().dtb());
	}

	public void ApplyListValue()
	{
		scheme.oql(GetSource().dtb());
	}

	public void ApplyRectValue()
	{
		scheme.oqm(GetSource().dtb());
	}

	public void ApplyColorValue()
	{
		scheme.oqn(GetSource().dtb());
	}

	public void ApplyPointValue()
	{
		scheme.oqo(GetSource().dtb());
	}

	public void ApplySizeValue()
	{
		scheme.oqp(GetSource().dtb());
	}
}
