/*
 * Exposes FormDocument to scripts. RegisterMethods declares seven methods and a long list of
 * properties, nearly all read-write. InvokeMember compares memberName with StringTable entries in
 * turn to serve some of those names directly, reading or changing the document's text, its
 * default-key style entry, content, entries, flag or reset state. Results come back as string,
 * boolean, null or undefined script values, and names that match nothing go to base.InvokeMember.
 */
using System;

internal sealed class FormDocumentBinding : BindingProvider
{
	private static readonly Type targetType;

	static FormDocumentBinding()
	{
		targetType = typeof(FormDocument);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterMethod(StringTable.Get(64704677));
		RegisterMethod(StringTable.Get(64704695));
		RegisterMethod(StringTable.Get(64704647));
		RegisterMethod(StringTable.Get(64704660));
		RegisterMethod(StringTable.Get(64704888));
		RegisterMethod(StringTable.Get(64704840));
		RegisterMethod(StringTable.Get(64704861));
		RegisterProperty(StringTable.Get(64705462), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63721075), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63961592), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63411325), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63951636), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63951200), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63962509), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63144204), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64704800), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64704816), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64704772), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63677421), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63406090), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63411492), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63409166), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64704714), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63411505), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63411468), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63411483), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63411478), ArgumentKind.ReadWrite);
		// Two properties are read-only: this one and the last one in the list.
		RegisterProperty(StringTable.Get(64705001), ArgumentKind.Read);
		RegisterProperty(StringTable.Get(63017012), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64704513), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410188), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63936378), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63884533), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410226), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64704733), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63656511), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63679774), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63677370), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63677327), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64704513), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64705021), ArgumentKind.Read);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetObjectType()
	{
		return TypeCatalog.ObjectType;
	}

	protected override ScriptValue InvokeMember(string memberName, ScriptValue callerInstance, ScriptValue[] arguments)
	{
		// The caller's host object is cast directly, so a host that is not a FormDocument throws
		// InvalidCastException.
		FormDocument document = (FormDocument)callerInstance.GetHostObject();
		// Either of two names reads the document text. A null text becomes a script null, not an
		// empty string.
		if (memberName == StringTable.Get(64705414) || memberName == StringTable.Get(64704528))
		{
			if (document.GetText() != null)
			{
				return StringValue(document.GetText());
			}
			return NullValue();
		}
		// Either of two names sets the text, and both paths need at least one argument. If the
		// argument's host object is null, the entry under StyleKeys' default key is removed, but
		// only while text is present. Otherwise that entry is removed if FindEntry sees it, and
		// the argument's string is stored unless it equals one StringTable value.
		if (memberName == StringTable.Get(64704618) || memberName == StringTable.Get(64704743))
		{
			if (arguments[0].GetHostObject() == null)
			{
				if (document.GetText() != null)
				{
					document.GetEntries().Remove(document.GetEntries().Find(StyleKeys.GetDefaultKey()));
				}
			}
			else
			{
				if (document.FindEntry(StyleKeys.GetDefaultKey()) != null)
				{
					document.GetEntries().Remove(document.GetEntries().Find(StyleKeys.GetDefaultKey()));
				}
				if (arguments[0].ToString() != StringTable.Get(63388010))
				{
					document.SetText(arguments[0].ToString());
				}
			}
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(64704974))
		{
			// ContentSerializer.Write serializes the content into a StringBuilder. A document with
			// no content yields undefined, not an empty string.
			ContentNode content = document.GetContent();
			if (content != null)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				ContentSerializer.Write(content, stringBuilder);
				return StringValue(stringBuilder.ToString());
			}
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(64704647))
		{
			document.Reset();
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(64704677))
		{
			// With one argument, a fixed StringTable value is passed as the second. With two or
			// more, arguments[1] is used and any extra arguments are ignored.
			document.SetEntry(arguments[0].ToString(), (arguments.Length == 1) ? StringTable.Get(63689734) : arguments[1].ToString());
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(64704982))
		{
			return BooleanValue(document.GetFlag());
		}
		return base.InvokeMember(memberName, callerInstance, arguments);
	}
}
