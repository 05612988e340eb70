/*
 * Gathers small helpers that share no state with one another. A DOM-exposed meta element stores
 * its four string attributes under property keys and reads them back with an empty-string default.
 * A resource provider turns an array of shorts into element objects, numbers them and reports them
 * as fonts. File helpers wrap FileStreams and release each reader or writer in a finally block. An
 * operator table maps BinaryOperator values to resource strings, and an extension links a
 * destination structure element into a source element's child array.
 */
using System;
using System.Runtime.InteropServices;

using ag = System.Collections.Generic;

[ComVisible(true)]
[Exposed]
[DomName("HTMLMetaElement")]
[ComType(ExposureLevel.Public)]
internal sealed class HtmlMetaElement : HtmlElement {
	[DomName("content")]
	public string Content {
		get {
			// Each getter passes "" as the default, so an unset attribute reads as an empty string
			// rather than null. Each setter writes to the same key its getter reads.
			return efpk(PropertyKeys.CoreKeys.fqvr, "");
		}
		set {
			efpm(PropertyKeys.CoreKeys.fqvr, value);
		}
	}

	[DomName("httpEquiv")]
	public string HttpEquiv {
		get {
			return efpk(PropertyKeys.CoreKeys.fqvs, "");
		}
		set {
			efpm(PropertyKeys.CoreKeys.fqvs, value);
		}
	}

	[DomName("name")]
	public string Name {
		get {
			return efpk(PropertyKeys.CoreKeys.fqtl, "");
		}
		set {
			efpm(PropertyKeys.CoreKeys.fqtl, value);
		}
	}

	[DomName("scheme")]
	public string Scheme {
		get {
			return efpk(PropertyKeys.CoreKeys.fqvt, "");
		}
		set {
			efpm(PropertyKeys.CoreKeys.fqvt, value);
		}
	}
}


internal sealed class ElementList : ag::List<xqb> {
	internal xqb GetLast() {
		// Indexes Count - 1, so on an empty list this throws ArgumentOutOfRangeException instead
		// of returning a value.
		return this[this.Count - 1];
	}
}


internal sealed class ShortElementSet : IResourceProvider3 {
	private vzi[] elements;

	/// <summary>
	/// Builds one element per short, keeping their order. Each short is cast to uint first, so in
	/// an unchecked context a negative value wraps; for example, -1 becomes 4294967295.
	/// </summary>
	internal ShortElementSet(short[] delta) {
		elements = new vzi[delta.Length];

		for (int i = 0; i < delta.Length; i++) {
			elements[i] = new vzi();
			elements[i].flsm(new aasb((uint)(delta[i])));
		}
	}

	public vzi[] GetElements() {
		// Returns the stored array itself, so a caller that changes it changes this provider's
		// elements.
		return elements;
	}

	public void SetElements(vzi[] value) {
		// Replaces the array reference. Later calls to GetFonts and SetOrdinals use the new array.
		elements = value;
	}

	public qlp[] __n2872fbadda07bc05b2c463dc() {
		return new qlp[0];
	}

	public dys[] GetFonts() {
		ag::List<dys> values = new ag::List<dys>();
		foreach (vzi val in elements) {
			// Pairs every element with the same resource string, so the result has exactly as many
			// entries as elements.
			values.Add(new dys(ResourceStrings.dsku(8971802), val));
		}
		return values.ToArray();
	}

	internal void SetOrdinals(wgq a1) {
		for (int i = 0; i < elements.Length; i++) {
			// Numbering is 1-based: the element at index 0 gets 1, and the element at index 2 gets
			// 3.
			elements[i].flsn(a1, i + 1);
		}
	}
}


internal sealed class NameProvider2 : vcu {
	public override string __n4cc40238f06a8b057305a5fa() {
		return ResourceStrings.dsku(10306493);
	}
}


internal sealed class FileHelper : hti {
  public FileHelper() {
		Initialize(this);
    }

  protected static void Initialize(FileHelper other) {
    }

	public static string ReadText(string filePath) {
		var reader = OpenRead(filePath, new sva<bool>(false, true));
		try {
			// The finally block runs the reader's release call even when the read or the
			// conversion throws.
			return reader.__n3addaf39d53dd75d24bc7215(default(sva<int>)).__n850fbc7e44d6d7c38f8f0f0b();
		} finally {
			reader.__n5cddcc3d423ed845f8212317();
		}
	}

	public static void WriteText(string filePath, string value) {
		var writer = OpenWrite(filePath, new sva<bool>(false, true));
		try {
			writer.__ncd127e0aecd6252441edaf67(value, null);
		} finally {
			writer.__n5cddcc3d423ed845f8212317();
		}
	}

	public static sdl ReadObject(string filePath) {
		var reader = OpenRead(filePath, new sva<bool>(true, true));
		try {
			return reader.__n3addaf39d53dd75d24bc7215(default(sva<int>));
		} finally {
			reader.__n5cddcc3d423ed845f8212317();
		}
	}

	public static void WriteObject(string filePath, sdl value) {
		var writer = OpenWrite(filePath, new sva<bool>(true, true));
		try {
			// Passes offset 0 together with the object's own epgm value.
			writer.__na77b11504b29b985280f3308(value, 0, value.epgm);
		} finally {
			writer.__n5cddcc3d423ed845f8212317();
		}
	}

	public static vji OpenRead(string filePath, sva<bool> b) {
		// FileMode.Open throws if the file does not exist. FileShare.ReadWrite lets other handles
		// read and write the file while it is open.
		return new vji(new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
	}

	public static xgu OpenWrite(string filePath, sva<bool> b) {
		// FileMode.Create truncates an existing file or creates a new one.
		return new xgu(new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite));
	}

	public static void CopyFile(string sourcePath, string destinationPath) {
		// Passing true overwrites an existing destination instead of throwing.
		System.IO.File.Copy(sourcePath, destinationPath, true);
	}
}

internal sealed class OperatorNames : jmd {
	public override string __n7eba5c91db5dc3f608cd0242(Enum value) {
		switch ((BinaryOperator)value) {
			case BinaryOperator.And: return ResourceStrings.dsku(8761934);
			case BinaryOperator.Or: return ResourceStrings.dsku(8761924);
			case BinaryOperator.NotEqual: return ResourceStrings.dsku(8761907);
			case BinaryOperator.LesserOrEqual: return ResourceStrings.dsku(8761900);
			case BinaryOperator.GreaterOrEqual: return ResourceStrings.dsku(8761872);
			case BinaryOperator.Lesser: return ResourceStrings.dsku(8762107);
			case BinaryOperator.Greater: return ResourceStrings.dsku(8762102);
			case BinaryOperator.Equal: return ResourceStrings.dsku(8762080);
			case BinaryOperator.Minus: return ResourceStrings.dsku(8762076);
			case BinaryOperator.Plus: return ResourceStrings.dsku(8762056);
			case BinaryOperator.Modulo: return ResourceStrings.dsku(8762053);
			case BinaryOperator.Div: return ResourceStrings.dsku(8919977);
			case BinaryOperator.Times: return ResourceStrings.dsku(9410835);
			case BinaryOperator.Pow: return ResourceStrings.dsku(8762032);
			case BinaryOperator.BitwiseAnd: return ResourceStrings.dsku(8762030);
			case BinaryOperator.BitwiseOr: return ResourceStrings.dsku(8762013);
			case BinaryOperator.BitwiseXOr: return ResourceStrings.dsku(8761997);
			case BinaryOperator.Same: return ResourceStrings.dsku(8761724);
			case BinaryOperator.NotSame: return ResourceStrings.dsku(8761705);
			case BinaryOperator.LeftShift: return ResourceStrings.dsku(8761691);
			case BinaryOperator.RightShift: return ResourceStrings.dsku(8761675);
			case BinaryOperator.UnsignedRightShift: return ResourceStrings.dsku(8761658);
			case BinaryOperator.InstanceOf: return ResourceStrings.dsku(8761633);
			case BinaryOperator.In: return ResourceStrings.dsku(8761616);
			case BinaryOperator.Unknown: return ResourceStrings.dsku(9301476);
			// Any value not listed above, including one not defined in BinaryOperator, throws
			// ArgumentException.
			default: throw new System.ArgumentException();
		}
	}
}


internal static class StructureExtensions {
	internal static void AttachStructureElement(this IStructureElementProvider transformer, DraneZo.LogicalStructure.StructureElement destStructElement)
	{
		var sourceStructElement = transformer.__nabc5413a98535fe8eaa52794();
		IVisualElement destObject = destStructElement.hgax().bvjz();

        INodeList2 kidsArray;
        int numId = -1;
		// Looks up the source element's existing entry under a fixed resource key; null means none
		// exists yet.
		var numItem = sourceStructElement.hgax().bvkc(ResourceStrings.dsku(8481689));
		if (numItem != null)
		{
			kidsArray = numItem.__n61778989a5dccb0a2de1a27e();
			bool alreadyPresent = false;
			foreach (PdfObject kid in kidsArray)
			{
				// Compares identifiers, so calling this twice with the same destination leaves a
				// single entry in the array.
				if (kid.__nd963eb93f6b70420ccb8d5bb().__n8aa9fcec6099feeeadd6ebd3() == destObject.__n8aa9fcec6099feeeadd6ebd3())
				{
					alreadyPresent = true;
					break;
				}
			}
			if (!alreadyPresent)
			{
				kidsArray.Add((PdfObject)destObject);
			}
			// Reuses the existing entry's id, so the reference stored below keeps the same id.
			numId = numItem.__n8aa9fcec6099feeeadd6ebd3();
		}
		else
		{
			// With no entry, creates an empty array on the source's owner and takes a fresh id
			// from its sequence.
			kidsArray = new PdfArray(sourceStructElement.hgay(), new PdfObject[0]);
			kidsArray.Add((PdfObject)destObject);
			numId = sourceStructElement.hgay().GetSequence().__nef2440aa2bac8786f18bb920();
		}

        // Wraps the array in a reference built with numId and 0. It is stored under the same key,
        // replacing any earlier entry.
        IVisualElement mcidMapping = new ResourceReference(sourceStructElement.hgay(), numId, 0, (PdfObject)kidsArray);
		sourceStructElement.hgax().bvkd(ResourceStrings.dsku(8481689), mcidMapping);
	}
}
