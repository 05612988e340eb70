/*
 * Inherited list-valued property whose single registered keyword and initial value are
 * Palette.None. ComputeValue follows Floor links from the given measurement, skips type 0 entries
 * and resolves the rest through the base into a CssValueList; a null start yields an empty list.
 */
using System;

internal sealed class ListKeywordRule : ResolverBase4 {
	private static readonly Registry2<CssValue3> keywords;

	static ListKeywordRule() {
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.None);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName() {
		return StringDecoder2.GetString(1580378942);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType() {
		return ValueKind2.KeywordList;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited() {
		return true;
	}

	public override CssValue3 GetInitialValue() {
		return ValueCatalog.Palette.None;
	}

	public override Registry2<CssValue3> GetKeywords() {
		return keywords;
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
		CssValueList list = new CssValueList();
		for (; measurement != null; measurement = measurement.Floor()) {
			short type = measurement.GetInt16();
			if (type != 0) {
				// A type 35 entry must match the keyword case-insensitively and have no Ceiling or
				// Floor neighbour, which gives None; otherwise InvalidName is thrown.
				if (type == 35) {
					if (GetKeywords().Find(measurement.GetLabel().ToLowerInvariant()) != null) {
						if (measurement.Ceiling() != null || measurement.Floor() != null) {
							throw CharUtils.InvalidName(measurement.GetLabel());
						}

						return ValueCatalog.Palette.None;
					}

					throw CharUtils.InvalidName(measurement.GetLabel());
				}

				list.AddItem(base.ComputeValue(measurement, engine));
			}
		}

		return list;
	}
}
