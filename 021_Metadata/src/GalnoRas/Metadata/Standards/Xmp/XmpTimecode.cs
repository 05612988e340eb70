/*
 * Holds a timecode as a format string plus a time value string, both dynamic-media fields of a
 * complex XMP structure. The constructor sets the format from the enum through SetTimeFormat, then
 * stores the value.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp.Registry;
using GalnoRas.Metadata.Standards.Xmp.Schemes;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed partial class XmpTimecode : XmpComplexType
	{
		public XmpTimecode(XmpTimeFormat format, string timeValue)
			: this()
		{
			SetTimeFormat(format);
			TimeValue = timeValue;
		}

		public string TimeFormat
		{
			get { return GetValue2(TimecodeProps.TimeFormat); }
			set { SetText(TimecodeProps.TimeFormat, value); }
		}

		public string TimeValue
		{
			get { return GetValue2(TimecodeProps.TimeValue); }
			set { SetText(TimecodeProps.TimeValue, value); }
		}

		/// <summary>
		/// Stores the string returned by GetValue, so TimeFormat reads back that text rather than
		/// the enum.
		/// </summary>
		public void SetTimeFormat(XmpTimeFormat timeFormat)
		{
			TimeFormat = timeFormat.GetValue();
		}

		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			return new[]
			{
				StructPropertyDescriptor.Create(TimecodeProps.TimeFormat, XmpSchema.XmpDynamicMedia),
				StructPropertyDescriptor.Create(TimecodeProps.TimeValue, XmpSchema.XmpDynamicMedia)
			};
		}
    }
}
