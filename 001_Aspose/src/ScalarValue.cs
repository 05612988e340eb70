internal sealed partial class ScalarValue : WritableContent
{
	/// <summary>
	/// Holds PublicKeyInfo2.uph or upg: the bool constructor maps true to uph, and the int
	/// constructor always uses uph.
	/// </summary>
	private readonly PublicKeyInfo2 enabled;

	/// <summary>
	/// Null when built from a bool; GetNumber and ToString both handle that case.
	/// </summary>
	private readonly Asn1Integer number;

	public ScalarValue(bool value)
	{
		enabled = value ? PublicKeyInfo2.uph : PublicKeyInfo2.upg;
		number = null;
	}

	public ScalarValue(int value)
	{
		enabled = PublicKeyInfo2.uph;
		number = Asn1Integer.axft(value);
	}

	/// <summary>
	/// Null gives null, and an existing ScalarValue is returned unchanged; a CertificateRecord is
	/// unwrapped with KeyOf and converted again, and any other object is wrapped through
	/// Asn1Collection.FromObject.
	/// </summary>
	public static ScalarValue FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		ScalarValue scalarValue = value as ScalarValue;
		if (scalarValue != null)
		{
			return scalarValue;
		}
		CertificateRecord record = value as CertificateRecord;
		if (record != null)
		{
			return FromObject((object)CertificateRecord.KeyOf(record));
		}
		return new ScalarValue(Asn1Collection.FromObject(value));
	}

	public static ScalarValue FromDataWithFlag(CellRangeExpression source, bool explicitTag)
	{
		return new ScalarValue(Asn1Collection.FromStream(source, explicitTag));
	}

	public static ScalarValue FromDataWithFlagStrict(CellRangeExpression source, bool explicitTag)
	{
		return new ScalarValue(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public static ScalarValue FromEncodedBytes(OrderedKeyMap map)
	{
		// The looked-up value goes through FromObject, so a null lookup result gives a null
		// ScalarValue.
		return FromObject((object)OrderedKeyMap.FindTextValue(map, OrderedKeyMap.ConstantKey07));
	}

	public bool IsEnabled()
	{
		return enabled.upk();
	}

	public Org.BouncyCastle.Math.BigInteger GetNumber()
	{
		return number?.axfv();
	}

	public Asn1Integer GetNumberObject()
	{
		return number;
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(2);
		// enabled goes into the vector only when upk() is true, and number is then added through
		// agux, which receives null for bool-built values.
		if (enabled.upk())
		{
			vector.aguv((WritableContent)enabled);
		}
		vector.agux((WritableContent)number);
		return new DerSequence(vector);
	}

	public override string ToString()
	{
		if (number == null)
		{
			// Without a number the text ends after the enabled flag; the other branch appends the
			// number's value.
			return StringTable.xjd(-301728584) + IsEnabled().ToString() + StringTable.xjd(-301355198);
		}
		return StringTable.xjd(-301728584) + IsEnabled().ToString() + StringTable.xjd(-301728614) + number.axfv()?.ToString();
	}
}
