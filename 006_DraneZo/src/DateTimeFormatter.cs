/*
 * Converts DateTime values only: each value is shifted to local or UTC time and emitted as a
 * single scalar, using the first configured format and the given provider.
 */
using System;
using System.Globalization;
using System.Linq;

internal sealed class DateTimeFormatter : IConverterContext
{
	private readonly DateTimeKind kind;

	private readonly IFormatProvider provider;

	private readonly string[] formats;

	public DateTimeFormatter(DateTimeKind kind, IFormatProvider provider, params string[] formats)
	{
		// Unspecified is mapped to UTC here, so only Local yields local output.
		this.kind = kind == DateTimeKind.Unspecified ? DateTimeKind.Utc : kind;
		this.provider = provider ?? CultureInfo.InvariantCulture;
		// With no formats passed, one default format is used, so formats.First() always has an
		// element.
		this.formats = formats.DefaultIfEmpty(StringDecoder2.GetString(1580565818)).ToArray();
	}

	public bool CanConvert(Type type)
	{
		return type == typeof(DateTime);
	}

	public void ApplyValue(IVisitorHost emitter, object value, Type type)
	{
		DateTime dateTime = (DateTime)value;
		// Any kind other than Local reaching this point is UTC, because the constructor maps
		// Unspecified to UTC.
		DateTime adjusted = kind == DateTimeKind.Local ? dateTime.ToLocalTime() : dateTime.ToUniversalTime();
		string text = adjusted.ToString(formats.First(), provider);
		emitter.Host(new FieldDescriptor3(AnchorValue.Empty, PathPattern.Empty, text, ScalarStyle.Any, true, false));
	}

	private static DateTime EnsureKind(DateTime value, DateTimeKind kind)
	{
		if (value.Kind == DateTimeKind.Local && kind == DateTimeKind.Utc)
		{
			return value.ToUniversalTime();
		}
		if (value.Kind == DateTimeKind.Utc && kind == DateTimeKind.Local)
		{
			return value.ToLocalTime();
		}
		return value;
	}
}
