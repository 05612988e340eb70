using DraneZo.Operators;
using DraneZo.Tagged;
using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Root class for all structure elements.
	/// </summary>
	/// <remarks>
	/// According the ISO specification PDF version 1.x (4.5.7 Attributes) pdf document
	/// content can have attributes. Elements represents markup tag used for markup PDF content and
	/// has the tag name, tag description (text) and applicability to logical structure.
	/// This class can be used for one of the purpose only - construction PDF tag tree or
	/// representation PDF tag tree.
	///  </remarks>
	public abstract class StructureElement : Element
	{
		#region Fields
		/// <summary>
		/// Structure type standard
		/// </summary>
		private readonly StructureTypeStandard m_structureTypeStandarnard;
		/// <summary>
		/// Container for attributes
		/// </summary>
		private readonly StructureAttributeCollection m_attributesCollection;
		/// <summary>
		/// Standard owner attributes
		/// </summary>
		private AttributeOwnerStandard m_defaultAttributeOwner;
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new standard instance of the Element class.
		/// </summary>
		internal  StructureElement(ElementContext context, StructureTypeStandard cellStandard, PdfObject newCOSDictionary, AttributeOwnerStandard defaultAttributeOwner = null): base(context, new PdfName("StructElem"), newCOSDictionary)
		{
			// With no owner given, new attribute dictionaries belong to Layout.
			this.m_defaultAttributeOwner = defaultAttributeOwner ?? AttributeOwnerStandard.Layout;
			this.m_structureTypeStandarnard = cellStandard;
 
			// Set a value of a tag name
			this.SetTagValue(new PdfName(m_structureTypeStandarnard.Tag));
			// Attributes exist only when the element dictionary has entries. Otherwise the
			// Attributes property returns null.
			if(this.GetElementDictionary().GetEntries() !=null)
			{
				if(this.GetElementDictionary().GetEntries().Contains("A"))
				{
					// If atributes exists create a StructureAttributeCollection
					this.m_attributesCollection = new StructureAttributeCollection(this.GetElementDictionary().GetEntries()["A"], this);
				}
				else
				{
					this.m_attributesCollection = new StructureAttributeCollection(null, this);
				}
				// Writes A back because the collection may have created a new array or wrapped a
				// dictionary. Afterwards A always refers to the collection's array.
				this.GetElementDictionary().GetEntries().Set("A", m_attributesCollection.GetAttributeObject());
			}
			else
			{
				this.m_attributesCollection = null;
			}
			
		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns default owner of attributes.
		/// </summary>
		public AttributeOwnerStandard  DefaultAttributeOwner
		{
			get
			{	return this.m_defaultAttributeOwner;}
		}

 

		/// <summary>
		/// Gets attributes.
		/// </summary>   
		public StructureAttributeCollection Attributes
		{
			get
			{	return this.m_attributesCollection;}
		}

		/// <summary>
		/// Gets element standard
		/// </summary>
		public StructureTypeStandard StructureType
		{
			get { return this.m_structureTypeStandarnard; }
		}

		/// <summary>
		/// Gets the tag value of the element.
		/// </summary>
		internal INamedValue GetTagValue()
		{
			return this.GetElementDictionary().GetName(StringTable5.Lookup(-844883875));
		}

		/// <summary>
		/// Sets the tag value of the element.
		/// </summary>
		internal void SetTagValue(INamedValue tag)
		{
			this.GetElementDictionary().SetName(StringTable5.Lookup(-844883875), tag);
		}

		/// <summary>
		/// Gets ID element. ID is unique for this Structure element string, which used for references on this element and for creating a
		/// group of PdfElements.For example group of PfdElements used for Accessibility support.
		/// </summary>
		public string ID
		{
			get { return this.GetElementDictionary().GetString("ID"); }
		}

		/// <summary>
		/// Gets or sets title. String whose value can be used to identify the element.
		/// </summary>
		public string Title
		{
			get { return this.GetElementDictionary().GetString("T"); }
			set { this.GetElementDictionary().SetString("T", value); }
		}

		/// <summary>
		/// Gets or sets Language. Language used for words in PDF content.
		/// For example for English Language is a "Lang" element have a value "en"
		/// </summary>
		public string Language
		{
			get { return this.GetElementDictionary().GetString("Lang"); }
			set { this.GetElementDictionary().SetString("Lang", value); }
		}

		/// <summary>
		/// Gets or sets alternative text. This text used for pictures and illustrations as a text describing the content.
		/// This text must be visible on the opened PDF for example for visually impaired users.
		/// </summary>
		public string AlternativeText
		{
			get { return this.GetElementDictionary().GetString("Alt"); }
			set { this.GetElementDictionary().SetString("Alt", value); }
		}

		/// <summary>
		/// Gets or sets expansion text. Expansion text used to describe content and has a meaning of a 'shortcut phrase'.
		/// </summary>
		/// 
		public string ExpansionText
		{
			get { return this.GetElementDictionary().GetString("E"); }
			set { this.GetElementDictionary().SetString("E", value); }
		}

		/// <summary>
		///  Sets the actual text is similar to the unicode values of the MCID
		/// </summary>  
		public string ActualText
		{
			get { return this.GetElementDictionary().GetString("ActualText"); }
			set { this.GetElementDictionary().SetString("ActualText", value); }
		}

		/// <summary>
		/// Gets the reference to the page of this structure element.
		/// </summary>
		internal IFlowNode GetPageReference()
		{
			return this.GetElementDictionary().GetNode("Pg");
		}

		/// <summary>
		/// Sets the reference to the page of this structure element.
		/// </summary>
		internal void SetPageReference(IFlowNode page)
		{
			this.GetElementDictionary().SetNode("Pg", page);
		}

		/// <summary>
		/// Gets the page referenced to in this structure element
		/// </summary>
		public Page Page {
			get {
				// Without a context or a document the page cannot be resolved, and null is
				// returned.
				if (this.GetElementDictionary().GetContext() != null && this.GetElementDictionary().GetContext().GetDocument() != null)
				{
					return this.GetElementDictionary().GetContext().GetDocument().Pages.GetPageByNode(this.GetPageReference());
				}
				return null;
			}
		}

		#endregion
		/// <summary>
		/// Sets the parent element and updates the reference to it.
		/// </summary>
		internal override void SetParent(Element parent)
		{
			base.SetParent(parent);
			if(parent != null)
			{

				// Change P reference
				this.GetElementDictionary().GetEntries().Set("P", (PdfObject)parent.GetElementDictionary().GetNode());
			}
			else
			{
				// A detached element keeps no P entry, so it never points to a former parent.
				this.GetElementDictionary().GetEntries().Remove("P");
			}

		}




		/// <summary>
		/// Changes parent element on the specified new value. 
		/// </summary>
		/// <param name="newParentElement">The new parent element.</param>
		/// <param name="checkIfParentCanBeChanged">If set to <c>true</c> method  will check if the new parent element can  be changed. Otherwise, method can throw TaggedException.</param>
		public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
		{
			// When the check is turned off, the structure type rules are not applied and the move
			// happens anyway.
			if (checkIfParentCanBeChanged && !newParentElement.CanBeParentOf(this))
				throw new TaggedException(ErrorMessage.TaggedCannotChangeTag.Format(this.ToString(), newParentElement.ToString()));
			// The old parent loses the child first. Then P is cleared and set to the new parent,
			// and only then is the child added to the new parent's children.
			if (this.ParentElement != null) 
				this.ParentElement.ChildElements.Remove(this, true);
			this.SetParent(null);
			this.SetParent(newParentElement);
			newParentElement.ChildElements.Add(this, true);

		}


		/// <summary>
		/// Removes this instance. If current structure element has links on child elements they will be removed too.
		/// </summary>
		public void Remove()
		{
			this.Remove(false, true);
		}

		/// <summary>
		/// Removes this instance and moves child elements to parent.
		/// </summary>
		/// <param name="checkIfChildObjectsCanBeMovedToParent"> method  will check if the child elements can  be moved to new parent elements. Otherwise, method can throw TaggedException </param>
		public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
		{
			this.Remove(true, checkIfChildObjectsCanBeMovedToParent);
		}

		/// <summary>
		/// All checks run before anything changes, so a failed check leaves the tree untouched.
		/// </summary>
		private void Remove(bool moveChildObjectsToParent, bool checkIfChildObjectsCanBeMovedToParent)
		{
			if (moveChildObjectsToParent)
			{
				if (this.ParentElement == null)
					throw new ArgumentException(StringTable5.Lookup(-844460422));
				if (this.ParentElement.ChildElements == null)
					throw new ArgumentException(StringTable5.Lookup(-844460515));
			}
			if (moveChildObjectsToParent && checkIfChildObjectsCanBeMovedToParent)
			{
				if (this.ChildElements == null)
					throw new ArgumentException(StringTable5.Lookup(-844460350));
				// Only structure elements are tested by CanBeParentOf. Marked content and object
				// references always pass.
				foreach (Element child in this.ChildElements)
					if (!this.ParentElement.CanBeParentOf(child))
					{
						throw new TaggedException(ErrorMessage.TaggedCannotChangeTag.Format(child.ToString(), this.ToString()));
					}
			}
			{
				// Cache PdfElement completion index in the parent. This index is used for inserting child PdfStructureElement
				// in the same place, where it has been
				var structureElementParentIndex = -1;
				if (this.ParentElement != null)
				{
					if (this.ParentElement.ChildElements != null)
					{
						// The removed element's index among its siblings is kept so its children
						// take its place.
						structureElementParentIndex = this.ParentElement.ChildElements.Remove(this, true);
					}
				}
				if (this.ChildElements != null)
					for (var i = this.ChildElements.Count - 1; i >= 0; --i)
					{
						var childStructureElement = this.ChildElements[i];
						// Without moving, a child is only detached: its P entry is removed.
						childStructureElement.SetParent(null);

						if (moveChildObjectsToParent)
						{

							this.ParentElement.InsertChild(childStructureElement, structureElementParentIndex, checkIfChildObjectsCanBeMovedToParent);
							// P is set after the insert, so the child ends up pointing at the new
							// parent.
							childStructureElement.SetParent(this.ParentElement);

						}
					}
				// Remove the element object itself from the document
				{
					IFlowNode structTreeRootCosObject = this.GetElementDictionary().GetNode();
					// Drops the element's own object from the document's object store. Its
					// dictionary must no longer be referenced.
					structTreeRootCosObject.GetStyle().RemoveObject(structTreeRootCosObject);
				}
			}
		}
		#region Public Methods for handle with Element ID

		/// <summary>
		/// Generates unique Id for Element.
		/// </summary>
		public void GenerateId()
		{
			// A new GUID string such as "3f2b...-..." is 36 characters and unique in practice.
			string str = System.Guid.NewGuid().ToString();
			this.SetId(str);
		}
		/// <summary>
		/// Gives Element the identifier.
		/// </summary>
		/// <param name="id">Element identifier</param>
		public void SetId(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				throw new DraneZo.Tagged.TaggedException(ErrorMessage.IDEmptyOrNull);
			}
			// Perform a check to determine whether an element identifier has been applied before,
			// and exception is excluded if this element is set as the identifier.
			StringAdapter structTreeRootCosObject = this.GetDocument().StructTreeRootElement.GetIdTree();
			// Setting the ID the element already has skips the duplicate check, so the call does
			// not fail on the element's own entry.
			if (this.ID != id)
			{
				List<NamedValue4> objsList = structTreeRootCosObject.GetNodes()[0].FindByName(new PdfName(id));
				if (objsList != null)
				{
					if (objsList.Count > 0)
					{
						throw new DraneZo.Tagged.TaggedException(ErrorMessage.IDInvalidValue, id);
					}
				}
			}
			// The old ID is removed from the ID tree first, so the tree holds at most one entry
			// per element.
			ClearId();
			// The ID tree maps the ID string to this element's reference, and the same string is
			// stored under ID.
			structTreeRootCosObject.GetNodes()[0].Insert(new PdfString(this.GetContext(), id), this.GetElementDictionary().GetReference());
			this.GetElementDictionary().SetString("ID", id);
		}
		/// <summary>
		/// Removes Element identifier.
		/// </summary>
		public void ClearId()
		{
			string currId = this.ID;
			// An element without an ID has nothing to remove.
			if (string.IsNullOrEmpty(currId))
			{
				return;
			}
			this.GetDocument().StructTreeRootElement.GetIdTree().GetNodes()[0].RemoveByName(new PdfName(currId));
			this.GetElementDictionary().GetEntries().Remove("ID");
		}
		#endregion
		/// <summary>
		/// Sets the tag name.
		/// </summary>
		/// <param name='newTag'>New tag.</param>

		public void SetTag(string newTag)
		{
			// A name that converts to a standard structure type is rejected with a
			// TaggedException, which this catch does not catch. Only an invalid cast, meaning a
			// custom name, continues.
			try
			{
				var standard = (StructureTypeStandard) newTag;
				throw new TaggedException(
					ErrorMessage.TagNameUsedNotForAddTagType.Format(standard.ToString()));
			}
			catch (System.InvalidCastException)
			{
			}

			INamedNodeCollection roleMap = this.GetElementDictionary().GetContext().GetStructTreeRoot().GetRoleMap();
			// The role map sends a custom tag to a standard type. A custom name already mapped to
			// another standard type cannot be reused.
			if (roleMap.Contains(newTag))
			{
				if (ElementFactory.GetString(roleMap[newTag], null) != this.m_structureTypeStandarnard.Tag)
					throw new TaggedException(
						ErrorMessage.TagValueAlreadyExists.Format(newTag, ElementFactory.GetString(roleMap[newTag], null)));
			}
			roleMap.Add(newTag, new PdfName(this.m_structureTypeStandarnard.Tag));
            this.SetTagValue(new PdfName(newTag));
		}

		/// <summary>
		/// Determines whether this element instance can become the parent of the specified element.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance can become the parent of the specified element; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='element'>Element.</param>
		internal override bool CanBeParentOf(Element element)
		{
			// Only structure elements are checked against the type's containment rules. Any other
			// element is accepted.
			if (element is StructureElement)
				return this.m_structureTypeStandarnard.CanContain((element as StructureElement).StructureType);
			return true;
		}

		/// <summary>
		/// Adds tag-based marked content.
		/// </summary>
		/// <param name='bdc'>Operator.</param>
		public override MCRElement Tag(BDC bdc)
		{
			ElementContext context = this.GetElementDictionary().GetContext();
			int mcid = 0;
			MCRElement tagElement = null;
			OperatorCollection content = null;
			Page page = bdc.ParentCollection.owner as Page;
			if (page != null)
			{
				int nextFreeMcId;
				// An MCID already on the operator is kept. Otherwise the page's next free MCID is
				// used.
				if ((bdc.Properties != null) && (bdc.Properties.MCID != null))
				{
					nextFreeMcId = (int) bdc.Properties.MCID;
				}
				else
				{
					nextFreeMcId = context.GetNextMcid(page);
				}

				mcid = nextFreeMcId;

				tagElement = TaggedContent.CreatePageMcrElement(context, mcid, page);
				content = page.Contents;
			}
			XForm form = bdc.ParentCollection.owner as XForm;
			if (form != null)
			{
				// In a form the MCID must be above both the context counter and every MCID in the
				// form. For example, counter 3 and form maximum 7 give 8.
				mcid = (bdc.Properties?.MCID == null)
					? Math.Max(context.GetNextMcid(), TaggedContentHelper.GetMaxMcid(bdc.ParentCollection) + 1)
					: (int) bdc.Properties.MCID;
				tagElement = TaggedContent.CreateXFormMcrElement(context, mcid, form);
				content = form.Contents;
			}
			if (tagElement != null)
			{
				// Only operators that had no MCID are rewritten. An existing MCID already matches
				// the reference.
				if (bdc.Properties?.MCID == null)
				{
					this.UpdateMarkedContent(content, bdc, mcid);
				}
				this.AppendChild(tagElement, true);
			}
			return tagElement;
		}

		/// <summary>
		/// Writes the marked content identifier and tag into the marked content operator.
		/// </summary>
		private void UpdateMarkedContent(OperatorCollection content, BDC bdc, int mcid)
		{
			// If the operator cannot be changed in place, a copy takes its position. UpdateAll
			// then rebuilds the content.
			if (bdc.CanModifyInPlace())
			{
				bdc.Properties.SetMcid(mcid);
				bdc.Tag = this.m_structureTypeStandarnard.Tag;
				return;
			}
			BDC newBdc = (BDC)bdc.CreateCopy();
			newBdc.Properties.SetMcid(mcid);
			newBdc.Tag = this.m_structureTypeStandarnard.Tag;
			content.Remove(bdc);
			((BaseOperatorCollection)content).Insert(bdc.Index, newBdc);
			content.UpdateAll();
		}

		/// <summary>
		/// Tags the form.
		/// </summary>
		/// <param name="form">XForm</param>
		/// <returns>OBJRElement</returns>
		public override OBJRElement Tag(XForm form)
		{
			ElementContext context = this.GetElementDictionary().GetContext();
			StructTreeRootElement structTreeRootCosObject = context.GetStructTreeRoot();

			// A form that is not on a page cannot be referenced, so nothing is changed and null is
			// returned.
			if (form.GetCollection() == null || form.GetCollection().parent == null ||
				form.GetCollection().parent.GetPageObject() == null)
				return null;

			IFlowNode pCosDictionary1 = form.GetCollection().parent.GetPageObject();
			// StructParents is assigned only once, so the form keeps its existing parent tree key.
			if (!form.GetStructParents().HasValue)
				form.SetStructParents(
					structTreeRootCosObject.GetParentTreeElementIDByObject(form.streamObject));
			OBJRElement tagElement = TaggedContent.CreateObjrElement(context, null);
			tagElement.GetElementDictionary().GetEntries().Set(StringTable5.Lookup(-844463102), (PdfObject)form.streamObject);
			tagElement.GetElementDictionary().GetEntries().Set("Pg", (PdfObject)pCosDictionary1);
			this.AppendChild(tagElement, true);
			return tagElement;
		}

		/// <summary>
		/// Tag image
		/// </summary>
		/// <param name="image">XImage</param>
		/// <returns>OBJRElement</returns>
		public override OBJRElement Tag(XImage image)
		{
			ElementContext context = this.GetElementDictionary().GetContext();
			INamedNodeCollection dictionary;
			StructTreeRootElement structTreeRootCosObject = context.GetStructTreeRoot();

			if (image.GetCollection() == null || image.GetCollection().GetParent() == null ||
				image.GetCollection().GetParent().GetPageObject() == null)
				return null;

			IFlowNode pCosDictionary1 = image.GetCollection().GetParent().GetPageObject();
			dictionary = image.GetStreamObject().AsDictionary();
			// StructParent is assigned only once, so the image keeps its existing parent tree key.
			if (!dictionary.Contains("StructParent"))
			{
				int number = structTreeRootCosObject.GetParentTreeElementIDByObject(image.GetStreamObject());
				dictionary.Set("StructParent", new PdfNumber(number));
			}

			OBJRElement tagElement = TaggedContent.CreateObjrElement(context, null);
			tagElement.GetElementDictionary().GetEntries().Set(StringTable5.Lookup(-844463102), (PdfObject)image.GetStreamObject());
			tagElement.GetElementDictionary().GetEntries().Set("Pg", (PdfObject)pCosDictionary1);
			this.AppendChild(tagElement, true);
			return tagElement;
		}

		/// <summary>
		/// Adds tag to Artifact
		/// </summary>
		/// <param name="artifact">The artifact</param>
		public override MCRElement Tag(Artifact artifact)
		{
			ElementContext context = this.GetElementDictionary().GetContext();
			Page artifactFormParent = artifact.GetCollection().GetPage();
			if (artifactFormParent != null)
			{
				// The artifact gets one more than the highest MCID in the page content, replacing
				// any MCID it had. For example, a maximum of 4 gives 5.
				var mcid = TaggedContentHelper.GetMaxMcid(artifactFormParent.Contents) + 1;
				artifact.GetProperties().Set("MCID", (PdfObject)PdfObjectFactory.CreateNumber(mcid));
				MCRElement markedContentReference =
					TaggedContent.CreatePageMcrElement(context, mcid, artifactFormParent);
				this.AppendChild(markedContentReference, true);
				return markedContentReference;
			}

			// An artifact that is not on a page is not tagged.
			return null;
		}

		/// <summary>
		/// Adds a tag for the annotation.
		/// </summary>
		/// <param name="annotation">The annotation</param>
		public override OBJRElement Tag(DraneZo.Annotations.Annotation annotation)
		{
			ElementContext context = this.GetElementDictionary().GetContext();
			StructTreeRootElement nodeStructTreeRoot1 = context.GetStructTreeRoot();
			Page pdfPage = annotation.GetPage();
			// The parent tree key is taken for this element's node and written to the annotation
			// as StructParent.
			int number = nodeStructTreeRoot1.GetParentTreeElementIDByObject(this.GetElementDictionary().GetNode());
			annotation.GetDictionary().Set("StructParent", new PdfNumber(number));
			OBJRElement tagElement = TaggedContent.CreateObjrElement(context, null);
			tagElement.GetElementDictionary().GetEntries().Set("Pg", (PdfObject)pdfPage.pageObject);
			tagElement.GetElementDictionary().GetEntries().Set(StringTable5.Lookup(-844463102), (PdfObject)annotation.GetPdfObject());
			this.AppendChild(tagElement, true);
			return tagElement;
		}
		/// <summary>
		/// Shows structural element as line
		/// </summary>
		public override String ToString()
		{
			// Gives, for example, "StructureType: ... tag: ... " followed by the base text.
			return string.Format("StructureType: {0} tag: {1} {2} ", this.StructureType, this.GetTagValue(), base.ToString());
		}
	}
}
