using System;
using System.Collections.Generic;
using DraneZo.LogicalStructure.Attributes;
using DraneZo.Operators;
using DraneZo.Structure;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents a structure element.
	/// <para>Standard structure is defined in the following classes: <see cref="T:DraneZo.LogicalStructure.Paragraph" />, <see cref="T:DraneZo.LogicalStructure.Division" />,
	/// <see cref="T:DraneZo.LogicalStructure.Inline" />, <see cref="T:DraneZo.LogicalStructure.BlockQuotation" />, <see cref="T:DraneZo.LogicalStructure.List" />, <see cref="T:DraneZo.LogicalStructure.ListItem" />, <see cref="T:DraneZo.LogicalStructure.ListLabel" />, <see cref="T:DraneZo.LogicalStructure.ListBody" />,
	/// <see cref="T:DraneZo.LogicalStructure.Table" />, <see cref="T:DraneZo.LogicalStructure.TableCell" />, <see cref="T:DraneZo.LogicalStructure.TableRow" />, <see cref="T:DraneZo.LogicalStructure.TableHeader" />, <see cref="T:DraneZo.LogicalStructure.TableFooter" />,
	/// <see cref="T:DraneZo.LogicalStructure.TableBody" />, <see cref="T:DraneZo.LogicalStructure.NoteSection" />, <see cref="T:DraneZo.LogicalStructure.Caption" />, <see cref="T:DraneZo.LogicalStructure.Heading" />, <see cref="T:DraneZo.LogicalStructure.Heading" />,
	/// <see cref="T:DraneZo.LogicalStructure.Heading1" />, <see cref="T:DraneZo.LogicalStructure.Heading2" />, <see cref="T:DraneZo.LogicalStructure.Heading3" />, <see cref="T:DraneZo.LogicalStructure.Heading4" />, <see cref="T:DraneZo.LogicalStructure.Heading5" />, <see cref="T:DraneZo.LogicalStructure.Heading6" />,
	/// <see cref="T:DraneZo.LogicalStructure.GraphicsElement" />.</para></summary>
	public abstract class StructureElement : Element
	{
		private readonly StructureTypeStandard structureType;
		private readonly StructureAttributeCollection attributes;
		private AttributeOwnerStandard defaultAttributeOwner;

		/// <summary>
		/// The base always receives the same fixed type name, and the tag name always comes from
		/// structureType. When the element dictionary has no underlying dictionary, Attributes
		/// stays null and the dictionary is left untouched.
		/// </summary>
		internal StructureElement(ElementContext context, StructureTypeStandard structureType, ElementSource source, AttributeOwnerStandard defaultAttributeOwner = null)
			: base(context, new NameValue(StringDecoder.GetString(391951528)), source)
		{
			// A null owner falls back to Layout, so DefaultAttributeOwner is never null after
			// construction.
			this.defaultAttributeOwner = ((defaultAttributeOwner == null) ? AttributeOwnerStandard.Layout : defaultAttributeOwner);
			this.structureType = structureType;
			SetTagName(new NameValue(this.structureType.Tag));
			if (GetElementDictionary().GetDictionary() != null)
			{
				// Existing attribute data is wrapped rather than replaced, so attributes read from
				// a loaded file are kept.
				if (GetElementDictionary().GetDictionary().ContainsKey(StringDecoder.GetString(391535147)))
				{
					attributes = new StructureAttributeCollection(GetElementDictionary().GetDictionary()[StringDecoder.GetString(391535147)], this);
				}
				else
				{
					attributes = new StructureAttributeCollection(this);
				}
				// Written back in both branches so that the dictionary holds the object the
				// collection exposes. A newly created collection reaches the dictionary only
				// through this line.
				GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391535147), attributes.GetAttributesObject());
			}
			else
			{
				// Callers of Attributes must expect null in this case.
				attributes = null;
			}
		}

		/// <summary>
		/// Gets the default attribute owner. Attributes with non-standard owners in bold table below
		/// would not be output in the PDF file on saving of the <see cref="P:DraneZo.LogicalStructure.StructureElement.Document" />.
		/// Use the properties from <see cref="T:DraneZo.LogicalStructure.Attributes.AttributeOwnerStandard" /> to get
		/// the instance of the <see cref="T:DraneZo.LogicalStructure.Attributes.AttributeOwnerStandard" /> with the <see cref="P:DraneZo.LogicalStructure.StructureElement.DefaultAttributeOwner" /> name.</summary>
		/// <seealso cref="P:DraneZo.LogicalStructure.Attributes.StructureAttribute.Owner" />
		/// <seealso cref="T:DraneZo.LogicalStructure.Attributes.AttributeOwnerStandard" />
		public AttributeOwnerStandard DefaultAttributeOwner
		{
			get
			{
				return defaultAttributeOwner;
			}
		}

		/// <summary>
		/// Gets the collection of attributes for the structure element. These attributes would be
		/// output in the PDF file on saving of the <see cref="P:DraneZo.LogicalStructure.StructureElement.Document" />.</summary>
		public StructureAttributeCollection Attributes
		{
			get
			{
				return attributes;
			}
		}

		/// <summary>
		/// Gets structure type of the element.</summary>
		/// <seealso cref="T:DraneZo.LogicalStructure.StructureTypeStandard" />
		public StructureTypeStandard StructureType
		{
			get
			{
				return structureType;
			}
		}

		internal INamedItem GetTagName()
		{
			return GetElementDictionary().GetName(StringDecoder.GetString(391390029));
		}

		internal void SetTagName(INamedItem tagName)
		{
			GetElementDictionary().SetName(StringDecoder.GetString(391390029), tagName);
		}

		/// <summary>
		/// Gets the unique string part of the element identifier. IDs are provided to unique distinguish elements from each other.
		/// May be stored to the /ID string of the element dictionary (not including the prefix of the /Root/ID structure).
		/// </summary>
		public string ID
		{
			get
			{
				return GetElementDictionary().GetString(StringDecoder.GetString(391224470));
			}
		}

		/// <summary>
		/// Gets or sets the /T description of the element. It can be some element identifier
		/// well-defined inside the document (it can be used along with ID).
		/// </summary>
		public string Title
		{
			get
			{
				return GetElementDictionary().GetString(StringDecoder.GetString(391390021));
			}
			set
			{
				GetElementDictionary().SetString(StringDecoder.GetString(391390021), value);
			}
		}

		/// <summary>
		/// Language used for accessibility (localization). The code property is saved to the /Lang structure element key.
		/// </summary>
		public string Language
		{
			get
			{
				return GetElementDictionary().GetString(StringDecoder.GetString(392137250));
			}
			set
			{
				GetElementDictionary().SetString(StringDecoder.GetString(392137250), value);
			}
		}

		/// <summary>
		/// Gets or sets a text alternative for figures, images, and formula elements, whether in text or in annotations.
		/// It allows screen reader software to read out loud an alternative text representation for the structure element.
		/// </summary>
		public string AlternativeText
		{
			get
			{
				return GetElementDictionary().GetString(StringDecoder.GetString(391531905));
			}
			set
			{
				GetElementDictionary().SetString(StringDecoder.GetString(391531905), value);
			}
		}

		/// <summary>
		/// Gets or sets an expanded form of an abbreviation. Screen readers can interpret multilanguage text.
		/// </summary>
		public string ExpansionText
		{
			get
			{
				return GetElementDictionary().GetString(StringDecoder.GetString(391388389));
			}
			set
			{
				GetElementDictionary().SetString(StringDecoder.GetString(391388389), value);
			}
		}

		/// <summary>
		/// Gets or sets a text replacement for the element and all its children. It enables accessible applications to obtain a reasonable replacement text for artwork without having to parse the page's content stream and analyze and interpret graphics operators.
		/// </summary>
		public string ActualText
		{
			get
			{
				return GetElementDictionary().GetString(StringDecoder.GetString(392137781));
			}
			set
			{
				GetElementDictionary().SetString(StringDecoder.GetString(392137781), value);
			}
		}

		internal IndirectReference GetPageReference()
		{
			return GetElementDictionary().GetIndirectReference(StringDecoder.GetString(391951503));
		}

		internal void SetPageReference(IndirectReference pageReference)
		{
			GetElementDictionary().SetIndirectReference(StringDecoder.GetString(391951503), pageReference);
		}

		/// <summary>
		/// Gets the page if possible, otherwise null.
		/// </summary>
		public Page Page
		{
			get
			{
				// Returns null instead of throwing when the element is not attached to a context
				// or a document.
				if (GetElementDictionary().GetContext() == null)
				{
					return null;
				}
				if (GetElementDictionary().GetContext().GetDocument() == null)
				{
					return null;
				}
				return GetElementDictionary().GetContext().GetDocument().Pages.GetPageByReference(GetPageReference());
			}
		}

		/// <summary>
		/// Keeps the dictionary's parent key in step with the in-memory parent. The key holds the
		/// parent dictionary's reference when a parent is set, and it is removed when the parent is
		/// cleared.
		/// </summary>
		internal override void SetParentElement(Element parentElement)
		{
			base.SetParentElement(parentElement);
			if (parentElement != null)
			{
				GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391535466), parentElement.GetElementDictionary().GetReference());
			}
			else
			{
				GetElementDictionary().GetDictionary().RemoveKey(StringDecoder.GetString(391535466));
			}
		}

		/// <summary>
		/// Changes element parent and tree position by Element.ChildElements collection modification.
		/// </summary>
		/// <param name="newParentElement">The new parent <see cref="T:DraneZo.LogicalStructure.StructureElement" />.</param>
		public void ChangeParentElement(StructureElement newParentElement)
		{
			// The check runs before anything changes, so a rejected move leaves the old and new
			// parents untouched. newParentElement must not be null, because it is dereferenced
			// here.
			if (!newParentElement.CanAcceptChild(this))
			{
				string[] arguments = new string[2];
				arguments[0] = ToString();
				arguments[1] = newParentElement.ToString();
				throw new TaggedException(ErrorMessages.CannotChangeParent.Format(arguments));
			}
			if (ParentElement != null)
			{
				// The element is detached from the old parent's list first, so it is never listed
				// under two parents.
				ParentElement.ChildElements.RemoveChild(this, true);
			}
			// Clearing first removes the old parent key before the new reference is written.
			SetParentElement(null);
			SetParentElement(newParentElement);
			newParentElement.ChildElements.AddChild(this, true);
		}

		/// <summary>
		/// Deletes the StructureElement with all its content and all children.
		/// </summary>
		public void Remove()
		{
			// An element without a parent skips this step, and only its children and its own
			// object are handled.
			if (ParentElement != null && ParentElement.ChildElements != null)
			{
				ParentElement.ChildElements.RemoveChild(this, true);
			}
			// Children are only detached here. Only this element's object is unregistered below.
			foreach (Element child in ChildElements)
			{
				child.SetParentElement(null);
			}
			IndirectReference reference = GetElementDictionary().GetReference();
			// Unregisters the element's object through the registrar that owns its reference.
			reference.GetRegistrar().RemoveObject(reference);
		}

		/// <summary>
		/// Creates a new and unique Id for the element and sets the ID property of the element to it.
		/// </summary>
		public void GenerateId()
		{
			// A fresh GUID string is in practice never already in the ID tree, so SetId's
			// duplicate check does not reject it.
			Guid guid = Guid.NewGuid();
			string text = guid.ToString();
			SetId(text);
		}

		/// <summary>
		/// Sets the unique identifier for the element.
		/// </summary>
		/// <param name="id">Id</param>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">If id is null or empty throws the TaggedException.</exception>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">If element Id already exist in document throws the TaggedException.</exception>
		public void SetId(string id)
		{
			// Null or empty input is rejected before the ID tree is touched.
			if (string.IsNullOrEmpty(id))
			{
				throw new TaggedException(ErrorMessages.EmptyId, Array.Empty<string>());
			}
			IdNameTree idTree = GetTaggedContent().StructTreeRootElement.GetIdTree();
			// The duplicate check is skipped when the id equals the current one, so re-setting an
			// element's own id succeeds instead of finding itself.
			if (ID != id)
			{
				// Only the first node of the ID tree is searched and written.
				List<IdTreeEntry> list = idTree.GetNodes()[0].FindEntries(new NameValue(id));
				if (list != null && list.Count > 0)
				{
					throw new TaggedException(ErrorMessages.IdAlreadyExists, new string[] { id });
				}
			}
			// The old entry is removed before the new one is added, so the tree never holds two
			// ids for this element. The element's dictionary object is the entry's value.
			ClearId();
			idTree.GetNodes()[0].AddEntry(new IdTreeNode(GetOwnerContext(), id), GetElementDictionary().GetObject());
			GetElementDictionary().SetString(StringDecoder.GetString(391224470), id);
		}

		/// <summary>
		/// Clears the unique identifier for the element.
		/// </summary>
		public void ClearId()
		{
			string text = ID;
			// Nothing happens when no id is set. Otherwise the tree entry and the dictionary key
			// are removed together.
			if (!string.IsNullOrEmpty(text))
			{
				GetTaggedContent().StructTreeRootElement.GetIdTree().GetNodes()[0].RemoveEntry(new NameValue(text));
				GetElementDictionary().GetDictionary().RemoveKey(StringDecoder.GetString(391224470));
			}
		}

		/// <summary>
		/// Changes the structure tag of the element.
		/// Allows to make standard type non-standard and vice versa (use only if totally sure due to potential structure errors).
		/// </summary>
		/// <param name="newTag">New element type/tag.</param>
		/// <exception cref="T:System.ArgumentException">Cannot change standard tag to non-standard one or vice versa because of RoleMap exists.</exception>
		/// <seealso cref="T:DraneZo.LogicalStructure.StructureTypeStandard" />
		public void SetTag(string newTag)
		{
			try
			{
				// A successful cast means newTag is a standard type, which is refused. That
				// TaggedException escapes because only InvalidCastException is caught, and
				// InvalidCastException is the path that non-standard tags take.
				StructureTypeStandard standardType = (StructureTypeStandard)newTag;
				throw new TaggedException(ErrorMessages.TagIsStandard.Format(new string[] { standardType.ToString() }));
			}
			catch (InvalidCastException)
			{
			}
			// The role map must map newTag to this element's standard type. An existing mapping to
			// a different type is a conflict, since one key holds one value.
			PdfDictionary roleMap = GetElementDictionary().GetContext().GetStructTreeRoot().GetRoleMap();
			if (roleMap.ContainsKey(newTag))
			{
				if (ContentHelper.GetNameString(roleMap[newTag], null) != structureType.Tag)
				{
					throw new TaggedException(ErrorMessages.RoleMapConflict.Format(new string[] { newTag, ContentHelper.GetNameString(roleMap[newTag], null) }));
				}
			}
			// Reached only when newTag is either absent from the role map or already mapped to
			// this same type.
			roleMap.Add(newTag, new NameValue(structureType.Tag));
			SetTagName(new NameValue(newTag));
		}

		internal override bool CanAcceptChild(Element child)
		{
			// Only structure children are checked against the type's containment rules. Any other
			// element is accepted.
			if (child is StructureElement structureElement)
			{
				return structureType.CanContain(structureElement.StructureType);
			}
			return true;
		}

		/// <summary>
		/// Creates link between StructureElement instance and DraneZo.Page.
		/// </summary>
		/// <param name="bdc">The <see cref="T:DraneZo.Operators.BDC" /> operator.</param>
		/// <returns><see cref="T:DraneZo.Tagged.MCRElement" />.</returns>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">MCR element already exist.</exception>
		public override MCRElement Tag(DraneZo.Operators.BDC bdc)
		{
			ElementContext context = GetElementDictionary().GetContext();
			int mcid = 0;
			OperatorCollection contents = null;
			MCRElement result = null;
			// The owner decides where the MCID comes from. An owner that is neither a page nor a
			// form yields null, and nothing is appended.
			if (bdc.OwnerCollection.Owner is Page page)
			{
				// An MCID already on the operator is kept. Otherwise the context's next MCID for
				// this page is used.
				mcid = (bdc.Properties.MCID.HasValue ? bdc.Properties.MCID.Value : context.GetNextMcid(page));
				result = ElementBuilders.CreateMcrElement(context, mcid, page);
				contents = page.Contents;
			}
			if (bdc.OwnerCollection.Owner is XForm form)
			{
				// Without an MCID the value is the larger of the context maximum and one above the
				// form's highest MCID. For example, a context maximum of 4 and a form maximum of 6
				// give 7.
				mcid = ((!bdc.Properties.MCID.HasValue) ? Math.Max(context.GetMaxMcid(), MarkedContentBuilder.GetMaxMcid(bdc.OwnerCollection) + 1) : bdc.Properties.MCID.Value);
				result = ElementBuilders.CreateMcrElement(context, mcid, form);
				contents = form.Contents;
			}
			if (result != null)
			{
				// The operator is rewritten only when it had no MCID, so an existing one is left
				// as is.
				if (!bdc.Properties.MCID.HasValue)
				{
					UpdateBdcOperator(contents, bdc, mcid);
				}
				AppendChild(result);
			}
			return result;
		}

		/// <summary>
		/// Replaces bdc with a clone that carries the new MCID and this element's tag at the same
		/// position, then commits the collection.
		/// </summary>
		private void UpdateBdcOperator(OperatorCollection operators, DraneZo.Operators.BDC bdc, int mcid)
		{
			// The search starts at 1. If bdc is not found, index ends at Count.
			int index = 1;
			for (; index < operators.Count; index++)
			{
				if (operators[index] == bdc)
				{
					break;
				}
			}
			DraneZo.Operators.BDC newBdc = (DraneZo.Operators.BDC)bdc.CloneOperator();
			newBdc.Properties.SetMcid(mcid);
			newBdc.Tag = structureType.Tag;
			// The original is removed before the insert, so the clone lands in the slot bdc held.
			operators.Remove(bdc);
			((BaseOperatorCollection)operators).Insert(index, newBdc);
			operators.CommitChanges();
		}

		/// <summary>
		/// Creates link between StructureElement instance and DraneZo.XForm.
		/// </summary>
		/// <param name="form">The <see cref="T:DraneZo.XForm" /> instance.</param>
		/// <returns><see cref="T:DraneZo.Tagged.OBJRElement" />.</returns>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">OBRJ element already exist.</exception>
		public override OBJRElement Tag(XForm form)
		{
			ElementContext context = GetElementDictionary().GetContext();
			StructTreeRootElement structTreeRoot = context.GetStructTreeRoot();
			// Tagging requires an owner page with a reference, which becomes the OBJR's page
			// entry. Otherwise null is returned and nothing is appended.
			if (form.GetOwnerInfo() != null && form.GetOwnerInfo().OwnerPage != null && form.GetOwnerInfo().OwnerPage.GetReference() != null)
			{
				IndirectReference pageReference = form.GetOwnerInfo().OwnerPage.GetReference();
				// The parent tree entry is created only once. A form that already has one keeps
				// it, so re-tagging adds no extra entry.
				if (!form.GetStructParents().HasValue)
				{
					form.SetStructParents(structTreeRoot.AddToParentTree(form.ObjectDictionary));
				}
				OBJRElement oBJRElement = ElementBuilders.CreateObjrElement(context, null);
				oBJRElement.GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391793920), form.ObjectDictionary);
				oBJRElement.GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391951503), pageReference);
				AppendChild(oBJRElement);
				return oBJRElement;
			}
			return null;
		}

		/// <summary>
		/// Creates link between StructureElement instance and DraneZo.XImage.
		/// </summary>
		/// <param name="image"> <see cref="T:DraneZo.XImage" /> instance.</param>
		/// <returns><see cref="T:DraneZo.Tagged.OBJRElement" />.</returns>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">OBRJ element already exist.</exception>
		public override OBJRElement Tag(XImage image)
		{
			ElementContext context = GetElementDictionary().GetContext();
			PdfDictionary imageDictionary;
			StructTreeRootElement structTreeRoot = context.GetStructTreeRoot();
			// As with forms, an owner page with a reference is required, otherwise null is
			// returned.
			if (image.GetOwnerInfo() != null && image.GetOwnerInfo().GetOwnerPage() != null && image.GetOwnerInfo().GetOwnerPage().GetReference() != null)
			{
				IndirectReference pageReference = image.GetOwnerInfo().GetOwnerPage().GetReference();
				imageDictionary = image.GetObjectDictionary().GetClassList();
				// The parent tree index is added only when the key is absent, so an existing index
				// is kept.
				if (!imageDictionary.ContainsKey(StringDecoder.GetString(392077293)))
				{
					int structParent = structTreeRoot.AddToParentTree(image.GetObjectDictionary());
					imageDictionary.SetValue(StringDecoder.GetString(392077293), new PdfNumber(structParent));
				}
				OBJRElement oBJRElement = ElementBuilders.CreateObjrElement(context, null);
				oBJRElement.GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391793920), image.GetObjectDictionary());
				oBJRElement.GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391951503), pageReference);
				AppendChild(oBJRElement);
				return oBJRElement;
			}
			return null;
		}

		/// <summary>
		/// Creates link between StructureElement instance and Artifact element.
		/// </summary>
		/// <param name="artifact">New Artifact</param>
		/// <returns><see cref="T:DraneZo.Tagged.MCRElement" />.</returns>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">MCR element already exist.</exception>
		public override MCRElement Tag(Artifact artifact)
		{
			ElementContext context = GetElementDictionary().GetContext();
			Page page = artifact.GetContainer().GetPage();
			// An artifact without a page returns null and appends nothing.
			if (page != null)
			{
				// The MCID is one above the highest in the page's contents. For example, a highest
				// value of 3 gives 4.
				int mcid = MarkedContentBuilder.GetMaxMcid(page.Contents) + 1;
				artifact.GetProperties().SetValue(StringDecoder.GetString(392138008), ResourceFactory.CreateNumber(mcid));
				MCRElement mcrElement = ElementBuilders.CreateMcrElement(context, mcid, page);
				AppendChild(mcrElement);
				return mcrElement;
			}
			return null;
		}

		/// <summary>
		/// Creates link between StructureElement instance and DraneZo.Annotations.Annotation element.
		/// </summary>
		/// <param name="annotation">The <see cref="T:DraneZo.Annotations.Annotation" />.</param>
		/// <returns><see cref="T:DraneZo.Tagged.OBJRElement" />.</returns>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">OBRJ element already exist.</exception>
		public override OBJRElement Tag(DraneZo.Annotations.Annotation annotation)
		{
			ElementContext context = GetElementDictionary().GetContext();
			StructTreeRootElement structTreeRoot = context.GetStructTreeRoot();
			Page page = annotation.GetPage();
			// Every call adds a new parent tree entry and sets the annotation's index to it. The
			// annotation must have a page, because its reference is dereferenced below.
			int structParent = structTreeRoot.AddToParentTree(annotation.GetEngineObject());
			annotation.GetEngineDictionary().SetValue(StringDecoder.GetString(392077293), new PdfNumber(structParent));
			OBJRElement oBJRElement = ElementBuilders.CreateObjrElement(context, null);
			oBJRElement.GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391951503), page.ObjectReference);
			oBJRElement.GetElementDictionary().GetDictionary().SetValue(StringDecoder.GetString(391793920), annotation.GetEngineObject());
			AppendChild(oBJRElement);
			return oBJRElement;
		}

		/// <summary>
		/// Gets the string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return string.Format(StringDecoder.GetString(391796142), StructureType, GetTagName(), base.ToString());
		}
	}
}
