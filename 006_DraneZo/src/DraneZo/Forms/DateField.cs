/*
 * Wraps a text field so its text holds a date: most constructors seed today's date, Value converts
 * the text to and from DateTime through the format, Init attaches a JavaScript press action, and
 * export and import carry the field type and format.
 */
using System;
using System.Globalization;

namespace DraneZo.Forms
{
	public class DateField : TextBoxField
	{
		private string dateFormat = MessageLookup.GetString(1581038821);

		public DateField()
		{
			base.Value = DateTime.Today.ToString(DateFormat);
		}

		public DateField(Document doc)
			: base(doc)
		{
			sourceDocument = doc;
			// Unlike the other constructors, this one leaves the text to InitFromDocument instead
			// of setting today's date.
			InitFromDocument(doc);
		}

		public DateField(Page page, Rectangle rect)
			: base(page, rect)
		{
			base.Value = DateTime.Today.ToString(DateFormat);
		}

		public DateField(Document doc, Rectangle rect)
			: base(doc, rect)
		{
			base.Value = DateTime.Today.ToString(DateFormat);
		}

		public DateTime Value
		{
			get
			{
				// The exact parse uses the configured format first, so text written under an
				// earlier format falls back to DateTime.Parse, which throws FormatException if
				// nothing matches.
				if (DateTime.TryParseExact(base.Value, dateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime parsed))
				{
					return parsed;
				}
				return DateTime.Parse(base.Value);
			}
			set
			{
				base.Value = value.ToString(dateFormat);
			}
		}

		public string DateFormat
		{
			get
			{
				return dateFormat;
			}
			set
			{
				dateFormat = value;
			}
		}

		public void Init(Page page)
		{
			// The name keys both the document script entry and the action text, so it must be set
			// before calling.
			if (string.IsNullOrEmpty(PartialName))
			{
				throw new EmptyValueException(MessageLookup.GetString(1581038836));
			}
			if (page == null)
			{
				throw new NullReferenceException(MessageLookup.GetString(1581157848));
			}
			page.ParentDocument.JavaScript.Keys.Add(PartialName + MessageLookup.GetString(1581038783));
			page.ParentDocument.JavaScript[PartialName + MessageLookup.GetString(1581038783)] = MessageLookup.GetString(1581039433);
			// The action text joins the field name, this widget's annotation number and the format
			// with one substring replaced.
			Actions.OnPressMouseBtn = new DraneZo.Annotations.JavascriptAction(MessageLookup.GetString(1581026882) + PartialName + MessageLookup.GetString(1581026921) + GetAnnotationObject().Number + MessageLookup.GetString(1581026921) + dateFormat.Replace(MessageLookup.GetString(1580394843), MessageLookup.GetString(1580723045)) + MessageLookup.GetString(1581026914));
		}

		public void AddImage(Image image)
		{
			throw new InvalidOperationException();
		}

		internal override FieldExportData ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
		{
			FieldExportData data = base.ExportField(out result, options);
			// The type is always Date, and the format is copied only when it is non-null.
			data.FieldType = DraneZo.Forms.FieldType.Date;
			if (DateFormat != null)
			{
				data.DateFormat = DateFormat;
			}
			return data;
		}

		internal override FieldSerializationResult ImportField(FieldExportData data, ImportFieldsOptions options)
		{
			FieldSerializationResult result = base.ImportField(data, options);
			// A null format in the data keeps the current format.
			if (data.DateFormat != null)
			{
				DateFormat = data.DateFormat;
			}
			return result;
		}
	}
}
