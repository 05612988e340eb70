using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp.Registry;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed partial class XmpVersion : XmpComplexType
	{
		/// <summary>
		/// Gets or sets the free-format commentary.
		/// </summary>
		public string Comments
		{
			get { return GetValue2(VersionProps.Comments); }
			// Calling base.SetText skips this class's override, which only handles ModifyDate
			// anyway.
			set { base.SetText(VersionProps.Comments, value); }
		}

		/// <summary>
		/// Gets or sets the description of the type of event represented by this ResourceEvent entry.
		/// </summary>
		public XmpResourceEvent Event
		{
			get { return GetValue(VersionProps.Event).ToClass<XmpResourceEvent>(); }
			// Casting to XmpComplexType routes the value to the SetValue overload for structures.
			set { SetValue(VersionProps.Event, (XmpComplexType)value); }
		}

		/// <summary>
		/// Gets or sets the name of the person that created this version.
		/// </summary>
		public string Modifier
		{
			get { return GetValue2(VersionProps.Modifier); }
			set { base.SetText(VersionProps.Modifier, value); }
		}

		/// <summary>
		/// Gets or sets the modify date and time.
		/// </summary>
		public DateTime? ModifyDate
		{
			get { return GetDateValue(VersionProps.ModifyDate); }
			// The "O" format writes the round-trip pattern yyyy-MM-ddTHH:mm:ss.fffffffK. It keeps
			// seven fractional digits and the offset or UTC marker when the DateTimeKind carries
			// one.
			set { SetValue(VersionProps.ModifyDate, value, "O"); }
		}

		/// <summary>
		/// Gets or sets the identifier of this version that is unique within a version history.
		/// </summary>
		public string VersionNumber
		{
			get { return GetValue2(VersionProps.Version); }
			set { base.SetText(VersionProps.Version, value); }
		}

		/// <summary>
		/// Only ModifyDate text is parsed, through SetDateOrText. Comments, Modifier and Version
		/// are kept as text by the base handling.
		/// </summary>
		internal override void SetText(string name, string value)
		{
			switch (name)
			{
				case VersionProps.ModifyDate:
					SetDateOrText(name, value);
					break;

				default:
					base.SetText(name, value);
					break;
			}
		}
		/// <summary>
		/// A nested Event is built as an XmpResourceEvent, so the Event getter can convert it back
		/// to that type.
		/// </summary>
		internal override XmpComplexType CreateComplexType(string name)
		{
			switch (name)
			{
				case VersionProps.Event:
					return new XmpResourceEvent();

				default:
					return base.CreateComplexType(name);
			}
		}
		/// <summary>
		/// All five fields belong to the XmpDynamicMedia schema, and VersionNumber reads and writes
		/// VersionProps.Version.
		/// </summary>
		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			return new[]
			{
				StructPropertyDescriptor.Create(VersionProps.Comments, XmpSchema.XmpDynamicMedia),
				StructPropertyDescriptor.Create(VersionProps.Event, XmpSchema.XmpDynamicMedia),
				StructPropertyDescriptor.Create(VersionProps.Modifier, XmpSchema.XmpDynamicMedia),
				StructPropertyDescriptor.Create(VersionProps.ModifyDate, XmpSchema.XmpDynamicMedia),
				StructPropertyDescriptor.Create(VersionProps.Version, XmpSchema.XmpDynamicMedia)
			};
		}
    }
}
