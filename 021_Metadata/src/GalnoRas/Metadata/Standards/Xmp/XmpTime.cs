/*
 * Holds a time value as a rational scale paired with an integer count. The two are stored as named
 * fields of a complex XMP structure in the dynamic-media schema.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Standards.Xmp.Registry;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed partial class XmpTime : XmpComplexType
	{
		public XmpTime(XmpRational scale, int value)
			: this()
		{
			Scale = scale;
			Value = value;
		}

		public XmpRational Scale
		{
			get { return GetRationalValue(TimeProps.Scale); }
			set { SetValue(TimeProps.Scale, value); }
		}

		public int? Value
		{
			get { return GetIntValue(TimeProps.Value); }
			set { SetValue(TimeProps.Value, value); }
		}

		/// <summary>
		/// Text for Scale goes through SetRationalOrText and text for Value through
		/// SetIntegerOrText, so each is handled by its typed conversion. Any other name falls
		/// through to the base handling.
		/// </summary>
		internal override void SetText(string name, string value)
		{
			switch (name)
			{
				case TimeProps.Scale:
					SetRationalOrText(name, value);
					break;

				case TimeProps.Value:
					SetIntegerOrText(name, value);
					break;

				default:
					base.SetText(name, value);
					break;
			}
		}
		internal override IEnumerable<Common.PropertyDescriptor> GetPropertyDescriptors()
		{
			return new[]
			{
				StructPropertyDescriptor.Create(TimeProps.Scale, XmpSchema.XmpDynamicMedia),
				StructPropertyDescriptor.Create(TimeProps.Value, XmpSchema.XmpDynamicMedia)
			};
		}
    }
}
