/*
 * Declares the properties a ZIP archive package exposes, yielded anew each time the descriptors
 * are enumerated: a string comment, two integer extract-version measures and an integer
 * last-modified time, all with full access.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Archive
{
	/// <summary>
	/// Represents archive ZIP file properties.
	/// </summary>
	public sealed class ZipPackage : CustomPackage
	{
		/// <summary>
		/// Gets the implementation descriptors.
		/// </summary>
		protected internal override IEnumerable<PropertyDescriptor> ImplementationDescriptors
		{
			get
			{
				yield return new PropertyDescriptor("Comment", MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Comment);
				yield return new PropertyDescriptor("ExtractVersion", MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure);
				yield return new PropertyDescriptor("MinExtractVersion", MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure);
				// The modification time is held as an integer rather than a date type, and is
				// tagged as a modified time.
				yield return new PropertyDescriptor("LastModifiedOn", MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.Time.Modified);
			}
		}
	}
}
