using DraneZo.LogicalStructure;
using System;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents collection of attributes <see cref="StructureElement"/> attachment element data.
    /// <para>See The ISO 32000 document: "14.8.5.5 Attributes", "14.8.5.6 Attribute owners" to get the information about standard attribute collection items.</para>
    /// <para>Also, see The ISO 32000 document: "14.8.5.5.2 Layout attributes", "14.9.2 Standard structure attribute owners" and "14.8.5.5.3 Other standard attribute owners"
    /// to get the information about all standard owners and attributes that can be added to the attribute collection.</para>
    /// </summary>
    public partial class StructureAttributeCollection
	{
		private StructureElement owner;

		private IDocumentNode obj;

		/// <summary>Initialize new StructureAttributeCollection.</summary>
		internal StructureAttributeCollection(IDocumentNode attr, StructureElement owner)
		{
			this.owner = owner;
			// Without an attribute object, a new array is created holding one attribute dictionary
			// for the element's default owner.
			if (attr == null)
			{
				PdfArray array = new PdfArray(owner.hgdd());
				obj = FontLoader.aprb(owner.hgdd(), owner.hgdd().GetStyle().__n4d9f124d8b18286f22507775(), 0, array);
				obj.GetMetadata().Put(new StructureAttributes(null, owner).GetAttributeMap());
			}
			else if (attr.GetMetadata() != null)
			{
				obj = attr;
			}
			else if (attr.GetOwner2() != null)
			{
				// A single attribute dictionary is wrapped in a new array, so the lookups below
				// always iterate an array.
				PdfArray array2 = new PdfArray(owner.hgdd());
				obj = FontLoader.aprb(owner.hgdd(), owner.hgdd().GetStyle().__n4d9f124d8b18286f22507775(), 0, array2);
				array2.Put(attr);
			}
		}

		internal IDocumentNode GetAttributeDictionary()
		{
			return obj;
		}

		internal void SetAttributeDictionary(IDocumentNode attributeObject)
		{
			obj = attributeObject;
		}

		/// <summary>Get the attributes of the specified owner serving attribute.</summary>
		/// <param name="ownerStandard">The standard owner of required attributes.</param>
		/// <returns>The attributes of the specified owner that is added to the current attribute collection.</returns>
		public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
		{
			return FindAttributes(ownerStandard, createOwnerIfNotExists: false);
		}

		/// <summary>Create new attributes with a specified owner standard serving attribute.</summary>
		/// <param name="ownerStandard">The standard owner of new attributes.</param>
		/// <returns>The new <see cref="T:DraneZo.LogicalStructure.StructureAttributes" /> serving attribute.</returns>
		public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
		{
			return FindAttributes(ownerStandard, createOwnerIfNotExists: true);
		}

		/// <summary>
		/// Returns the first dictionary whose owner entry equals ownerStandard.Owner. If none
		/// matches, it appends a new dictionary for that owner when createOwnerIfNotExists is true,
		/// and otherwise returns null.
		/// </summary>
		private StructureAttributes FindAttributes(AttributeOwnerStandard ownerStandard, bool createOwnerIfNotExists)
		{
			INamedNodeCollection result = null;
			IPdfArray attributeArray = GetAttributeDictionary() != null ? GetAttributeDictionary().GetMetadata() : null;
			if (attributeArray == null)
			{
				// Thrown when the stored attribute object is not an array.
				throw new TaggedException(vjt.fsxr);
			}
			foreach (IDocumentNode item in attributeArray)
			{
				INamedNodeCollection courdict = item.GetOwner2();
				if (courdict != null && courdict.Contains(StringTable.bcuv(516134128)) && (string)akg.aows(courdict[StringTable.bcuv(516134128)], null) == ownerStandard.Owner)
				{
					return new StructureAttributes(courdict, owner);
				}
				result = courdict;
			}
			// Reached only when no dictionary matched, so CreateAttributes returns an existing
			// entry for the same owner instead of adding a duplicate.
			if (createOwnerIfNotExists)
			{
				result = new ExtGStateDictionary(owner.hgdd());
				result.Set(StringTable.bcuv(516134128), new PdfName(ownerStandard.Owner));
				attributeArray.Put(result);
				return new StructureAttributes(result, owner);
			}
			return null;
		}
	}

}
