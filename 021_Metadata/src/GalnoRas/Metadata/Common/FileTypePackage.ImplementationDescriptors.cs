/*
 * Declares, as a lazily yielded sequence, the descriptors a file-type package exposes: a file
 * format and a file extension, both under the file-format content tag.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Common
{
	/// <summary>
	/// Represents general file properties.
	/// </summary>
	public partial class FileTypePackage : CustomPackage
	{
		/// <summary>
		/// Gets the implementation descriptors.
		/// </summary>
		protected internal override IEnumerable<PropertyDescriptor> ImplementationDescriptors
		{
			get
			{
				// Read-only integer whose raw value is interpreted against the FileFormat
				// enumeration.
				yield return new PropertyDescriptor("FileFormat", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(FileFormat)), Tags.Content.FileFormat);
				yield return new PropertyDescriptor("FileExtension", Tags.Content.FileFormat);
			}
		}
	}
}
