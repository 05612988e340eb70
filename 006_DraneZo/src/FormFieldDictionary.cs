/*
 * Dictionary node for an annotation entry. Its constructor stores two name entries, one fixed and
 * one formatted from the annotation kind. Each getter checks whether its key is present, converts
 * the stored child to the value type it needs, and otherwise returns a fixed default, so an absent
 * entry yields a default rather than a failed lookup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class FormFieldDictionary : DictionaryNode, IResourceCollection, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	internal FormFieldDictionary(DocumentContext context, AnnotationKind kind)
		: base(context)
	{
		// This is the key GetDescriptor reads, so it is present right after construction.
		SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580232095)));
		// Stored as a name formatted from kind, which GetTextValue parses back through
		// ParseAnnotationKind.
		SetChild(StringDecoder2.GetString(1580566002), (IStreamObject)PdfObjectFactory.CreateName(PdfUtility.FormatAnnotationKind(kind)));
	}

	[SpecialName]
	public INamedValue GetDescriptor()
	{
		if (ContainsKey(StringDecoder2.GetString(1580725613)))
		{
			return GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
		}
		return null;
	}

	[SpecialName]
	public AnnotationKind GetTextValue()
	{
		if (ContainsKey(StringDecoder2.GetString(1580566002)))
		{
			return PdfUtility.ParseAnnotationKind(GetChild(StringDecoder2.GetString(1580566002)).GetYuv().GetValue());
		}
		return AnnotationKind.dejo;
	}

	[SpecialName]
	public INumericValue GetFlag()
	{
		if (ContainsKey(StringDecoder2.GetString(1580717241)))
		{
			return GetChild(StringDecoder2.GetString(1580717241)).GetSm();
		}
		// An absent entry defaults to the number 1; GetFlagValue uses the same default for its own
		// key.
		return PdfObjectFactory.CreateNumber(1);
	}

	[SpecialName]
	public FieldRef GetRefValue()
	{
		if (ContainsKey(StringDecoder2.GetString(1581182575)))
		{
			return PdfUtility.ParseMarkupMode(GetChild(StringDecoder2.GetString(1581182575)).GetYuv().GetValue());
		}
		return FieldRef.efpm;
	}

	[SpecialName]
	public AlignmentMode2 GetColorValue()
	{
		if (ContainsKey(StringDecoder2.GetString(1580565970)))
		{
			return PdfUtility.ParseAlignMode(GetChild(StringDecoder2.GetString(1580565970)).GetYuv().GetValue());
		}
		return AlignmentMode2.dwbd;
	}

	[SpecialName]
	public FieldName GetNameValue()
	{
		if (ContainsKey(StringDecoder2.GetString(1581182566)))
		{
			// Unlike the other getters, this one parses the child's string form rather than a
			// value taken from it.
			return PdfUtility.ParseRotationAngle(GetChild(StringDecoder2.GetString(1581182566)).ToString());
		}
		return default(FieldName);
	}

	[SpecialName]
	public INumericValue GetFlagValue()
	{
		if (ContainsKey(StringDecoder2.GetString(1581196872)))
		{
			return GetChild(StringDecoder2.GetString(1581196872)).GetSm();
		}
		return PdfObjectFactory.CreateNumber(1);
	}

	[SpecialName]
	public IFlagValue GetChoice()
	{
		if (ContainsKey(StringDecoder2.GetString(1580727562)))
		{
			return GetChild(StringDecoder2.GetString(1580727562)).GetFwk();
		}
		return PdfObjectFactory.CreateBoolean(false);
	}
}
