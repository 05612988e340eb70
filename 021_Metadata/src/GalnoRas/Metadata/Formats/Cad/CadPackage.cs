/*
 * Holds CAD drawing metadata as named values in the base package's store: each public getter reads
 * its key through GetValue and converts it, and each internal setter writes the same key with
 * SetValue, so a getter and its setter must use identical key strings. The root package fills
 * these values through the setters when it reads a drawing and reads them back through the getters
 * when it writes one. The constructor creates the custom property package, and the access levels
 * passed in decide whether GetPackageProperties exposes it.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
namespace GalnoRas.Metadata.Formats.Cad
{
	// <summary>
	// Represents package of CAD file format metadata.
	// </summary>
	public sealed partial class CadPackage : CustomPackage
	{
		/// <summary>
		/// Kept after construction because GetPackageProperties tests it for the Share flag each
		/// time it is enumerated.
		/// </summary>
		private readonly PropertyAccessLevels accessLevels;

		internal CadPackage(PropertyAccessLevels accessLevels)
			: base(MetadataType.Cad)
		{
			this.accessLevels = accessLevels;
			// Stored under the CustomProperties key at construction, so the CustomProperties
			// getter finds a package before any drawing values are set; it receives the same
			// access levels as this package.
			SetCustomProperties(new CadCustomPropertyPackage(accessLevels));
		}

		#region Properties
		public CadAcadVersion AcadVersion
		{
			// The version is stored as an int and cast back to the enum, with 0 passed as the
			// fallback to ToStruct.
			get { return (CadAcadVersion)GetValue("AcadVersion").ToStruct<int>(0); }
		}
		internal void SetAcadVersion(CadAcadVersion value)
		{
			// Cast to int so the stored form matches what the getter converts back with
			// ToStruct<int>.
			SetValue("AcadVersion", (int)value);
		}

		public int Height
		{
			get { return GetValue("Height").ToStruct<int>(0); }
		}
		internal void SetHeight(int value)
		{
			SetValue("Height", value);
		}

		public int Width
		{
			get { return GetValue("Width").ToStruct<int>(0); }
		}
		internal void SetWidth(int value)
		{
			SetValue("Width", value);
		}

		public String Author
		{
			get { return GetValue("Author").ToClass<string>(); }
		}
		internal void SetAuthor(string value)
		{
			SetValue("Author", value);
		}
		public String Comments
		{
			get { return GetValue("Comments").ToClass<string>(); }
		}
		internal void SetComments(string value)
		{
			SetValue("Comments", value);
		}
		public String HyperlinkBase
		{
			get { return GetValue("HyperlinkBase").ToClass<string>(); }
		}
		internal void SetHyperlinkBase(string value)
		{
			SetValue("HyperlinkBase", value);
		}
		public String Keywords
		{
			get { return GetValue("Keywords").ToClass<string>(); }
		}
		internal void SetKeywords(string value)
		{
			SetValue("Keywords", value);
		}
		public String LastSavedBy
		{
			get { return GetValue("LastSavedBy").ToClass<string>(); }
		}
		internal void SetLastSavedBy(string value)
		{
			SetValue("LastSavedBy", value);
		}
		public String RevisionNumber
		{
			get { return GetValue("RevisionNumber").ToClass<string>(); }
		}
		internal void SetRevisionNumber(string value)
		{
			SetValue("RevisionNumber", value);
		}
		public String Subject
		{
			get { return GetValue("Subject").ToClass<string>(); }
		}
		internal void SetSubject(string value)
		{
			SetValue("Subject", value);
		}
		public String Title
		{
			get { return GetValue("Title").ToClass<string>(); }
		}
		internal void SetTitle(string value)
		{
			SetValue("Title", value);
		}

		/// <summary>
		/// Gets date and time when the document was created at.
		/// Returns a null value if the property is not set.
		/// </summary>
		public DateTime? CreatedDateTime
		{
			get { return GetValue("CreatedDateTime").ToStruct<DateTime>(); }
		}
		internal void SetCreatedDateTime(DateTime? value)
		{
			// Takes a nullable value so null can be stored; the root package's writer turns a null
			// here into DateTime.MinValue.
			SetValue("CreatedDateTime", value);
		}
		public DateTime? ModifiedDateTime
		{
			get { return GetValue("ModifiedDateTime").ToStruct<DateTime>(); }
		}
		internal void SetModifiedDateTime(DateTime? value)
		{
			SetValue("ModifiedDateTime", value);
		}

		public CadCustomPropertyPackage CustomProperties
		{
			get { return GetValue("CustomProperties").ToClass<CadCustomPropertyPackage>(); }
		}
		/// <summary>
		/// Private because the constructor is the only place that sets this key.
		/// </summary>
		private void SetCustomProperties(CadCustomPropertyPackage value)
		{
			SetValue("CustomProperties", value);
		}
		#endregion

		/// @cond
		/// <summary>
		/// Gets all metadata properties of package.
		/// </summary>
		/// <returns>An iterator, that returns package properties one by one.</returns>
		internal override IEnumerable<PropertyDescriptor> GetPackageProperties()
		{
			// Each yield reads the current stored value only when the iterator reaches it, and the
			// order differs from the declaration order above.
			yield return new PropertyDescriptor("AcadVersion", AcadVersion);
			yield return new PropertyDescriptor("Author", Author);
			yield return new PropertyDescriptor("CreatedDateTime", CreatedDateTime);
			yield return new PropertyDescriptor("HyperlinkBase", HyperlinkBase);
			yield return new PropertyDescriptor("Height", Height);
			yield return new PropertyDescriptor("Width", Width);
			yield return new PropertyDescriptor("Keywords", Keywords);
			yield return new PropertyDescriptor("LastSavedBy", LastSavedBy);
			yield return new PropertyDescriptor("ModifiedDateTime", ModifiedDateTime);
			yield return new PropertyDescriptor("Comments", Comments);
			yield return new PropertyDescriptor("RevisionNumber", RevisionNumber);
			yield return new PropertyDescriptor("Subject", Subject);
			yield return new PropertyDescriptor("Title", Title);
			// CustomProperties is reported only when the access levels given at construction
			// include Share; otherwise enumeration ends after Title with 13 descriptors.
			if (accessLevels.HasFlag(PropertyAccessLevels.Share))
			{
				yield return new PropertyDescriptor("CustomProperties", CustomProperties);
			}
		}
		/// @endcond
	}
}
