/// <summary>
/// Turns a named value's text into a CollectionFieldSubtype, and maps a subtype either to a
/// FieldValueType or back to text. FromCollectionField reads the value's text and passes it to
/// ParseFieldSubtype. ParseFieldSubtype compares that text with nine looked-up strings in a fixed
/// order, using exact, case-sensitive string equality, and returns the first match. Null or
/// unmatched text gives None. FormatSubtype prints None as an empty string and any other subtype as
/// its enum name. MapValueType sorts subtypes into Text (S, D, F, Desc), Number (N, Size,
/// CompressedSize) or Date (the two dates), with None or any other value giving None.
/// </summary>
internal sealed class CollectionFieldMapper {
    public static DraneZo.CollectionFieldSubtype FromCollectionField(INamedValue a) {
        return ParseFieldSubtype(a.GetText());
    }

	public static DraneZo.CollectionFieldSubtype ParseFieldSubtype(string a) {
		if (a == null) {
			return DraneZo.CollectionFieldSubtype.None;
		}

		if (a == StringTable5.Lookup(-844172256)) {
			return DraneZo.CollectionFieldSubtype.S;
		}

		if (a == StringTable5.Lookup(-844172095)) {
			return DraneZo.CollectionFieldSubtype.D;
		}

		if (a == StringTable5.Lookup(-844172062)) {
			return DraneZo.CollectionFieldSubtype.N;
		}

		if (a == StringTable5.Lookup(-844172157)) {
			return DraneZo.CollectionFieldSubtype.F;
		}

		if (a == StringTable5.Lookup(-844172124)) {
			return DraneZo.CollectionFieldSubtype.Desc;
		}

		if (a == StringTable5.Lookup(-844171936)) {
			return DraneZo.CollectionFieldSubtype.ModDate;
		}

		if (a == StringTable5.Lookup(-844172021)) {
			return DraneZo.CollectionFieldSubtype.CreationDate;
		}

		if (a == StringTable5.Lookup(-844171966)) {
			return DraneZo.CollectionFieldSubtype.Size;
		}

		if (a == StringTable5.Lookup(-844171983)) {
			return DraneZo.CollectionFieldSubtype.CompressedSize;
		}

		return DraneZo.CollectionFieldSubtype.None;
	}

    public static string FormatSubtype(DraneZo.CollectionFieldSubtype a) {
        if (a == DraneZo.CollectionFieldSubtype.None) {
            return string.Empty;
        }

        return a.ToString();
    }

	public static DraneZo.FieldValueType MapValueType(DraneZo.CollectionFieldSubtype a) {
		switch (a) {
		case DraneZo.CollectionFieldSubtype.None:
			return DraneZo.FieldValueType.None;
		case DraneZo.CollectionFieldSubtype.S:
		case DraneZo.CollectionFieldSubtype.D:
		case DraneZo.CollectionFieldSubtype.F:
		case DraneZo.CollectionFieldSubtype.Desc:
			return DraneZo.FieldValueType.Text;
		case DraneZo.CollectionFieldSubtype.N:
		case DraneZo.CollectionFieldSubtype.Size:
		case DraneZo.CollectionFieldSubtype.CompressedSize:
			return DraneZo.FieldValueType.Number;
		case DraneZo.CollectionFieldSubtype.ModDate:
		case DraneZo.CollectionFieldSubtype.CreationDate:
			return DraneZo.FieldValueType.Date;
		default:
			return DraneZo.FieldValueType.None;
		}
	}
}
