/*
 * Wraps one date/time field's output in optional literal text: Format(options, dt, dv, sb) appends
 * Header, then the field text from the subclass's FormatValue, then Tail. The FormattedInfo
 * overload builds that string for a single value and attaches the colour option.
 * CombinedDateFormatter sets Header and Tail after construction from the literals around the
 * field.
 */
using System;
using System.Text;

namespace Aspose.Cells.Format
{
	internal abstract class AbstractSpecialDateFormatter : AbstractDateFormatter
	{
		private string m_Header;

		private string m_Tail;

		public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
		{
			return true;
		}

		protected AbstractSpecialDateFormatter(AbstractDateFormatter src, string header, string tail)
			: base(src)
		{
			m_Header = header;
			m_Tail = tail;
		}

		protected AbstractSpecialDateFormatter(AbstractDateFormatter src, CellsFormatterParams formatterParams, string header, string tail)
			: base(src, formatterParams)
		{
			m_Header = header;
			m_Tail = tail;
		}

		internal AbstractSpecialDateFormatter(CellsFormatterParams formatterParam, int fields, string header, string tail)
			: base(formatterParam, fields)
		{
			m_Fields = fields;
			m_Header = header;
			m_Tail = tail;
		}

		/// <summary>
		/// Negative serial values are masked only when the field needs a real DateTime; the round
		/// flag is not used here.
		/// </summary>
		internal override FormattedInfo Format(FormatOptions options, DateTime dt, double dv, bool round, NumberPatternType npt)
		{
			if (dv < 0.0 && NeedDateTime)
			{
				return FormattedInfo.CreateMaskedInstance(NumberPatternType.DateTime, m_Params.FormattedColorOption, options.CharForUndisplayable);
			}
			StringBuilder stringBuilder = new StringBuilder();
			Format(options, dt, dv, stringBuilder);
			return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, stringBuilder.ToString());
		}

		protected abstract void FormatValue(FormatOptions options, DateTime value, double dv, StringBuilder sb);

		internal string Header
		{
			get
			{
				return m_Header;
			}
			set
			{
				m_Header = value;
			}
		}

		internal string Tail
		{
			get
			{
				return m_Tail;
			}
			set
			{
				m_Tail = value;
			}
		}

		/// <summary>
		/// A null Header or Tail adds nothing, so a field with no surrounding literals yields only
		/// its FormatValue text.
		/// </summary>
		public void Format(FormatOptions options, DateTime dt, double dv, StringBuilder sb)
		{
			if (m_Header != null)
			{
				sb.Append(m_Header);
			}
			FormatValue(options, dt, dv, sb);
			if (m_Tail != null)
			{
				sb.Append(m_Tail);
			}
		}
	}
}
