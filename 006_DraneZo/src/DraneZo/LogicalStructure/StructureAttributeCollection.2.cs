namespace DraneZo.LogicalStructure
{
	/// <summary> Attribute collection class</summary>
	/// <remarks>
	/// According the ISO specification PDF version 1.x (4.5.7 Attributes) pdf document
	/// can have attributes that describing article content. Class supports work with the attributes.
	///  </remarks>
	/// <example> 
	/// This example shows how to create the attribute and
	/// write to the attribute collection.
	/// <code>
	/// <![CDATA[
	/// Document document = new Document();
	/// if (!document.HasStructTreeRoot)
	///             document.EnableStructTreeRoot();
	///
	/// // Create and set new Document element as root element for newly created StructTreeRoot element
	/// document.StructTreeRoot.CreateChild(DivisionStandard.Document);
	///
	/// // Get root element
	/// StructureElement rootElement = (StructureElement)document.StructTreeRoot.ChildElements[0];
	///
	/// // Access to the object's attribute collection
	/// StructureAttributeCollection attributes = rootElement.Attributes;
	///
	/// // Create simple attribute
	/// if (attributes.GetAttributes(AttributeOwnerStandard.Layout) == null)
	/// {
	///     StructureAttributes attribute = attributes.CreateAttributes(AttributeOwnerStandard.Layout);
	///     attribute.IsInline = true;
	/// }
	///
	/// // Create element and set it as a child
	/// Artifact artifact = document.Pages.Add().Artifacts.Add(new Artifact());
  /// 
  /// // Add artifact to the structure element
  /// rootElement.AppendChild(artifact);
  /// 
	/// document.Save(_dataDir + "PDF_UA_tests_out.pdf");
	/// ]]>
	/// </code>
	/// </example>
	public class StructureAttributeCollection
	{
		/// <summary>
		/// Internal field for parented element.
		/// </summary>
		private StructureElement m_parentedElement;
		/// <summary>
		/// Internal field for all the attributes in the collection.
		/// </summary>
		private PdfObject m_cosObject;
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the StructureAttributeCollection class.
		/// </summary>
		/// <param name='cosObject'>Attribute object</param>
		/// <param name="instanceParentElement">Element</param>

		internal StructureAttributeCollection(PdfObject cosObject, StructureElement instanceParentElement)
		{
			// Whatever form the A entry had, the collection ends up holding an indirect array of
			// attribute dictionaries. GetAttributes only accepts that form.
			this.m_parentedElement = instanceParentElement;

			// If there are no attributes yet, create an indirect array holding a new attribute dictionary
			if (cosObject == null)
			{
				// No A entry yet: start the array with one dictionary owned by the element's
				// default owner.
				IItemList3 internalArray = new PdfArray2(instanceParentElement.GetContext());
				this.m_cosObject = PdfObjectFactory.CreateIndirectObject(instanceParentElement.GetContext(), instanceParentElement.GetContext().GetStyle().GetNextObjectNumber(), 0, (PdfObject)internalArray);
				this.m_cosObject.AsArray().Append((PdfObject)new StructureAttributes(null, instanceParentElement).GetAttributeDictionary());
			}
			else if (cosObject.AsArray() != null)
			{
				
				// An existing array is kept as it is, so entries read or added here change the
				// document's array directly.
				this.m_cosObject = cosObject;
			}
			else if (cosObject.AsDictionary() != null)
			{
				// A single attribute dictionary is wrapped in a new indirect array, and the
				// wrapper replaces it in the element.
				IItemList3 internalArray = new PdfArray2(instanceParentElement.GetContext());
				this.m_cosObject = PdfObjectFactory.CreateIndirectObject(instanceParentElement.GetContext(), instanceParentElement.GetContext().GetStyle().GetNextObjectNumber(), 0, (PdfObject)internalArray);
				// The original dictionary becomes the first entry, so its attributes and owner are
				// kept.
				internalArray.Append(cosObject);
			}
		}
		#endregion

		/// <summary>
		/// Gets collection of attributes.
		/// </summary> 
		internal PdfObject GetAttributeObject()
		{
			return this.m_cosObject;
		}


		/// <summary>
		///  Sets the object holding the attribute collection.
		/// </summary>
		/// <param name='cosObject'>Attribute object</param>

		internal void SetAttributeObject(PdfObject cosObject)
		{
			this.m_cosObject = cosObject;
		}
		/// <summary>
		/// Gets the attributes of the specified owner, or null if there are none.
		/// </summary>
		/// <param name='ownerStandard'>Attribute owner standard.</param>
		public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
		{
			return this.GetAttributes(ownerStandard, false);
		}

		/// <summary>
		/// Gets the attributes of the specified owner, creating them if there are none.
		/// </summary>
		/// <param name='ownerStandard'>Attribute owner standard.</param>
		public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
		{
			return this.GetAttributes(ownerStandard, true);
		}

		/// <summary>
		/// Gets or creates attributes object
		/// </summary>
		/// <param name='ownerStandard'>Attribute owner standard.</param>
		/// <param name='mustCreate'>If set to <c>true</c> can create a element</param>
		private StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard, bool  mustCreate)
		{
			INamedNodeCollection atrributesDictionary = null;
			// Any A value other than an array, including one passed to SetAttributeObject, is
			// reported as an invalid structure.
			IItemList3 array = this.GetAttributeObject() != null ? this.GetAttributeObject().AsArray() : null;
			if (array == null)
			{
				throw new DraneZo.Tagged.TaggedException(ErrorMessage.TaggedInvalidStructure);
			}

			// The first dictionary whose O matches the owner wins, and later duplicates for the
			// same owner are never returned. Entries that are not dictionaries are skipped.
			foreach (PdfObject attributeDictionary in array)
			{
				atrributesDictionary = attributeDictionary.AsDictionary();
				if (atrributesDictionary != null && atrributesDictionary.Contains("O") && ElementFactory.GetString(atrributesDictionary["O"], null) == ownerStandard.Owner)
					return new StructureAttributes(atrributesDictionary, this.m_parentedElement);
			}

			// Nothing was found and nothing may be created: GetAttributes reports this as null.
			if (mustCreate)
			{
				atrributesDictionary = new PdfDictionary(this.m_parentedElement.GetContext());
				atrributesDictionary.Set("O", new PdfName(ownerStandard.Owner));
				// New owners are appended at the end, so existing entries keep their order.
				array.Append((PdfObject)atrributesDictionary);
				// Each call returns a new wrapper over the same dictionary. Changes made through
				// any wrapper land in the document.
				return new StructureAttributes(atrributesDictionary, this.m_parentedElement);
			}
			else
				return null;
		}
	}
}
