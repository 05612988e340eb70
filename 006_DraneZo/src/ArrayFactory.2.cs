/*
 * Chooses an ICodec2 for a filter kind given as an enum value, a string or a PdfObject. Strings
 * are converted through EncodingConverter.csgt, and PdfObjects are reduced to the enum switch
 * through their list or tag. ResolveDefault picks a node collection stored under one key of a
 * collection and falls back to one built by PdfObjectFactory.fpxw.
 */
using System;

internal sealed class ArrayFactory {
	public static ICodec2 Create(FilterKind A_0) {
		switch (A_0) {
		// Kinds without a case still get a PassthroughCopier, which receives the requested kind
		// rather than kind 0.
		default:
			return new PassthroughCopier(A_0);
		case (FilterKind)0:
			return new PassthroughCopier((FilterKind)0);
		case (FilterKind)2:
			return new ByteCompressor();
		case (FilterKind)3:
			return new HexStreamDecoder();
		case (FilterKind)4:
			return new oso();
		case (FilterKind)1:
			return new StreamCopier4();
		case (FilterKind)7:
			return new mjm();
		case (FilterKind)5:
			return new las();
		case (FilterKind)9:
			return new kuq();
		case (FilterKind)8:
			return new jdp();
		case (FilterKind)6:
			return new StreamCodec();
		}
	}

	internal static ICodec2 Create(string A_0) {
		try {
			return Create(EncodingConverter.csgt(A_0));
		} catch (Exception ex) {
			throw new CipherSettingsException(ex);
		}
	}

	public static ICodec2 Create(PdfObject A_0) {
		try {
			if (A_0 == null || A_0.__n73d699f51704213fd51a78ae()) {
				return Create((FilterKind)0);
			}
			// A list yields a ContentGroup with one codec per element, built recursively in list
			// order, so nested lists produce nested groups.
			if (A_0.__n11a3872c28fcfe6b207b95d2() != null) {
				IItemList3 list = A_0.__n11a3872c28fcfe6b207b95d2();
				ICodec2[] array = new ICodec2[list.Count()];
				int num = 0;
				while (num < list.Count()) {
					array[num] = Create(list[num]);
					num++;
				}
				return new ContentGroup(array);
			}
			return Create(A_0.__n487f7410cdcd3a7db89440b4().GetTag());
		} catch (NullReferenceException ex) {
			throw new CipherSettingsException(ex);
		}
	}

	public static INamedNodeCollection ResolveDefault(INamedNodeCollection A_0, int A_1) {
		INamedNodeCollection result = null;
		if (A_0.Contains(StringTable5.Lookup(-844159857))) {
			PdfObject value = A_0.Get(StringTable5.Lookup(-844159857));
			if (value.__na9ba3e4f7fefeb85a82d1be0()) {
				value = value.__nbad25f458777881a9093bb20().__n2306dbe0df3a4cbd1df2ae22();
			}
			if (value.__nc2b89bead005e8517b410044()) {
				result = A_0.Get(StringTable5.Lookup(-844159857)).__n60ce7a6f460d0f6727ed136b();
			} else if (value.__n5a785295b18b9d9dc573f12f()) {
				IItemList3 items = value.__n11a3872c28fcfe6b207b95d2();
				if (items.Count() > 0) {
					// A_1 selects the element of a non-empty array. An empty array, or an element
					// that fails the check, leaves result null and falls through to fpxw.
					PdfObject value2 = items[A_1];
					if (value2.__na9ba3e4f7fefeb85a82d1be0()) {
						value2 = value2.__nbad25f458777881a9093bb20().__n2306dbe0df3a4cbd1df2ae22();
					}
					if (value2.__nc2b89bead005e8517b410044()) {
						result = value2.__n60ce7a6f460d0f6727ed136b();
					}
				}
			}
		}
		if (result == null) {
			result = PdfObjectFactory.fpxw((INodeContainer)A_0, default(bool?));
		}
		return result;
	}
}
