using System;
using System.Collections.Generic;
using DraneZo.Operators;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// The object element of <see cref="T:DraneZo.LogicalStructure.LogicalStructureElement">logical structure elements</see>
	/// that can hold the data about content items (<see cref="T:DraneZo.LogicalStructure.StructureElement">another structure element</see>
	/// or <see cref="T:DraneZo.LogicalStructure.MCRElement">the marked content reference element</see> e.g.).
	/// Use this class to create the document logical structure that can be used by assistive technologies.
	/// <para>To work with the content items from the <see cref="T:DraneZo.LogicalStructure.ContentItemCollection">item collection</see>
	/// of current instance use these members:</para>
	/// <para><see cref="P:DraneZo.LogicalStructure.LogicalStructureElement.ChildElements" /> e.g.</para>
	/// <para>You can also place any operator into structure element by using marked content mechanism of tagger (<see cref="M:DraneZo.LogicalStructure.Tagger.Tag(DraneZo.Operators.Operator)" /> e.g.).</para>
	/// <para>See also The ISO 32000 document: "14.8.4 Standard structure types for grouping elements"
	/// to get the information about Structure Types that can be used to create Structure Element.</para>
	/// </summary>
	/// <seealso cref="T:DraneZo.LogicalStructure.PartElement" />
	/// <seealso cref="T:DraneZo.LogicalStructure.StructTreeRootElement" />
	/// <seealso cref="T:DraneZo.LogicalStructure.LogicalStructureElement" />
	/// <seealso cref="T:DraneZo.LogicalStructure.MCRElement" />
	/// <seealso cref="T:DraneZo.LogicalStructure.OBJRElement" />
	/// <seealso cref="T:DraneZo.LogicalStructure.ContentItemCollection" />
	public abstract class StructureElement : Element
	{
		private readonly StructureTypeStandard structureType;

		private readonly StructureAttributeCollection attributes;

		private AttributeOwnerStandard defaultAttributeOwner;

		/// <summary>
		/// Gets the default attributes owner that can be used if no other specified.
		/// </summary>
		/// <value>
		/// <see cref="T:DraneZo.LogicalStructure.AttributeOwnerStandard" /> owner standard.
		/// </value>
		public AttributeOwnerStandard DefaultAttributeOwner => defaultAttributeOwner;

		/// <summary>
		/// Gets the attributes dedicated to the current element.
		/// </summary>
		/// <value>
		/// The <see cref="T:DraneZo.LogicalStructure.StructureAttributeCollection" /> attribute collection that allows to set attributes dedicated to the current element.
		/// </value>
		public StructureAttributeCollection Attributes => attributes;

		/// <summary>
		/// Gets the type of current element.
		/// </summary>
		/// <value>
		/// The <see cref="T:DraneZo.LogicalStructure.StructureTypeStandard" /> standard type of structure element.
		/// </value>
		public StructureTypeStandard StructureType => structureType;

		/// <summary>
		/// The default owner is Layout when none is given. The attribute collection exists only
		/// when the element has a dictionary; otherwise Attributes returns null.
		/// </summary>
		internal StructureElement(djj page, StructureTypeStandard structType, IDocumentNode tagAndContent, AttributeOwnerStandard defaultOwner = null)
			: base(page, new PdfName(StringTable.bcuv(516648290)), tagAndContent)
		{
			defaultAttributeOwner = ((defaultOwner == null) ? AttributeOwnerStandard.Layout : defaultOwner);
			structureType = structType;
			// The stored type starts as the standard tag. SetTag may later replace it with a
			// role-mapped name, while StructureType keeps the standard type.
			SetStoredValue(new PdfName(structureType.Tag));
			if (hgdc().gsuo() != null)
			{
				if (hgdc().gsuo().Contains(StringTable.bcuv(516020193)))
				{
					attributes = new StructureAttributeCollection(hgdc().gsuo()[StringTable.bcuv(516020193)], this);
				}
				else
				{
					attributes = new StructureAttributeCollection(null, this);
				}
				// Written back even when an entry existed, because the collection may have wrapped
				// a lone dictionary or created a new array.
				hgdc().gsuo().Set(StringTable.bcuv(516020193), attributes.GetAttributeDictionary());
			}
			else
			{
				attributes = null;
			}
		}

		internal INamedItem GetStoredValue()
		{
			return hgdc().gsus(StringTable.bcuv(516134080));
		}

		internal void SetStoredValue(INamedItem value)
		{
			hgdc().gsut(StringTable.bcuv(516134080), value);
		}

		/// <summary>Gets the identifier for current element.</summary>
		/// <value>
		/// Identifier string.
		/// </value>
		public string ID => hgdc().gsuu(StringTable.bcuv(516312351));

		/// <summary>Gets the title of the current element.</summary>
		/// <value>
		/// Title string.
		/// </value>
		public string Title
		{
			get
			{
				return hgdc().gsuu(StringTable.bcuv(516134088));
			}
			set
			{
				hgdc().gsuv(StringTable.bcuv(516134088), value);
			}
		}

		/// <summary>Gets or sets the language for current element.</summary>
		/// <value>
		/// Language string.
		/// </value>
		public string Language
		{
			get
			{
				return hgdc().gsuu(StringTable.bcuv(516435377));
			}
			set
			{
				hgdc().gsuv(StringTable.bcuv(516435377), value);
			}
		}

		/// <summary>Gets or sets the text description of the current structure element.</summary>
		/// <value>
		/// Text description string.
		/// </value>
		public string AlternativeText
		{
			get
			{
				return hgdc().gsuu(StringTable.bcuv(516014359));
			}
			set
			{
				hgdc().gsuv(StringTable.bcuv(516014359), value);
			}
		}

		/// <summary>Gets or sets the expanded form of an abbreviation for current element.</summary>
		/// <value>
		/// The expanded text string of abbreviation.
		/// </value>
		public string ExpansionText
		{
			get
			{
				return hgdc().gsuu(StringTable.bcuv(516134056));
			}
			set
			{
				hgdc().gsuv(StringTable.bcuv(516134056), value);
			}
		}

		/// <summary>Gets or sets the replacement text for the content of the current structure element.</summary>
		/// <value>
		/// The replacement string of content of current structure.
		/// </value>
		public string ActualText
		{
			get
			{
				return hgdc().gsuu(StringTable.bcuv(516433439));
			}
			set
			{
				hgdc().gsuv(StringTable.bcuv(516433439), value);
			}
		}

		internal IGraphicsNode GetReference()
		{
			return hgdc().gsuq(StringTable.bcuv(516648207));
		}

		internal void SetReference(IGraphicsNode value)
		{
			hgdc().gsur(StringTable.bcuv(516648207), value);
		}

		/// <summary>
		/// Gets the <see cref="T:DraneZo.Page" /> object the current element is related to or null if the element is not placed on page.
		/// </summary>
		/// <remarks>
		/// Some structure elements are not placed on page (MathML formula e.g.)
		/// </remarks>
		/// <value>
		/// The <see cref="T:DraneZo.Page" /> instance or null
		/// </value>
		public Page Page
		{
			get
			{
				// Null when either link is missing, as for elements that are not placed on a page.
				if (hgdc().gsuk() != null && hgdc().gsuk().bgbo() != null)
				{
					return hgdc().gsuk().bgbo().Pages.hhoh(GetReference());
				}
				return null;
			}
		}

		/// <summary>
		/// Keeps the parent entry in step with the base link. A null parent removes the entry
		/// instead of storing null.
		/// </summary>
		internal override void __n2a6da3434e09f7cb6df4ab26(Element parent)
		{
			base.__n2a6da3434e09f7cb6df4ab26(parent);
			if (parent != null)
			{
				hgdc().gsuo().Set(StringTable.bcuv(516020002), parent.hgdc().gsun());
			}
			else
			{
				hgdc().gsuo().__n686f5e18fc2a85a7c781adfd(StringTable.bcuv(516020002));
			}
		}

		/// <summary>
		/// Change parent element for current element.
		/// </summary>
		/// <param name="newParentElement">The new parent element for current item.</param>
		/// <param name="checkIfParentCanBeChanged">if set to <c>true</c> check if the new parent is allowed for current item.</param>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">if the new parent element does not allow the current item be its child element.</exception>
		public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
		{
			// newParentElement must not be null, because it is dereferenced below. The check runs
			// before anything is detached, so a rejected move leaves the tree unchanged.
			if (checkIfParentCanBeChanged)
			{
				if (!newParentElement.__n62d6f53eccfdb21df5542f9d(this))
				{
					throw new TaggedException(vjt.fsxm.fsxy(ToString(), newParentElement.ToString()));
				}
			}
			if (ParentElement != null)
			{
				ParentElement.ChildElements.__n0997d34149091b2ef02d2e3e(this, true);
			}
			// Clearing first drops the old parent entry before the new parent is set.
			__n2a6da3434e09f7cb6df4ab26(null);
			__n2a6da3434e09f7cb6df4ab26(newParentElement);
			newParentElement.ChildElements.__n14bb6ebfa38311dda4f641aa(this, true);
		}

		/// <summary>Remove current item from structure tree.</summary>
		/// <remarks>
		/// Before using this method, it's recommended to check
		/// <see cref="P:DraneZo.LogicalStructure.Element.ParentElement.ChildElements.Max">maximum number of allowed child elements</see>
		/// of the <see cref="P:DraneZo.LogicalStructure.Element.ParentElement">parent element</see> if current item is not persist in the structure tree.
		/// If maximum number of allowed child elements exceeds after removing this item you will get the exception while saving.
		/// </remarks>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">if the parent of current item does not allowed to have no child elements.</exception>
		/// <exception cref="T:System.ArgumentException">if no parent to specified element can be found.</exception>
		/// <seealso cref="P:DraneZo.LogicalStructure.Element.ParentElement" />
		/// <seealso cref="P:DraneZo.LogicalStructure.Element.ChildElements" />
		/// <seealso cref="M:DraneZo.LogicalStructure.StructureElement.RemoveAndMoveItsChildObjectsToItsParent(System.Boolean)" />
		public void Remove()
		{
			RemoveElement(removeChilds: false);
		}

		/// <summary>
		/// Remove current item from structure tree and
		/// move all its <see cref="P:DraneZo.LogicalStructure.Element.ChildElements">child elements</see> to its <see cref="P:DraneZo.LogicalStructure.Element.ParentElement">parent element</see>.
		/// </summary>
		/// <param name="checkIfChildObjectsCanBeMovedToParent">if set to <c>true</c> check if all child elements allowed by parent.</param>
		/// <exception cref="T:DraneZo.Tagged.TaggedException">if the child element of the current item can not be child of its parent.</exception>
		/// <exception cref="T:System.ArgumentException">if no parent to specified element can be found.</exception>
		/// <seealso cref="M:DraneZo.LogicalStructure.StructureElement.Remove" />
		public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
		{
			RemoveElement(removeChilds: true, checkIfChildObjectsCanBeMovedToParent);
		}

		/// <summary>
		/// All validation happens before the first change, so a thrown exception leaves the tree as
		/// it was.
		/// </summary>
		private void RemoveElement(bool removeChilds, bool checkIfChildObjectsCanBeMovedToParent = true)
		{
			if (removeChilds)
			{
				if (ParentElement == null)
				{
					throw new ArgumentException(StringTable.bcuv(516753120));
				}
				if (ParentElement.ChildElements == null)
				{
					throw new ArgumentException(StringTable.bcuv(516753091));
				}
			}
			// With the check off, the children are inserted into the parent without checking their
			// types.
			if (removeChilds && checkIfChildObjectsCanBeMovedToParent)
			{
				if (ChildElements == null)
				{
					throw new ArgumentException(StringTable.bcuv(516752680));
				}
				foreach (Element childElement in ChildElements)
				{
					if (!ParentElement.__n62d6f53eccfdb21df5542f9d(childElement))
					{
						throw new TaggedException(vjt.fsxm.fsxy(childElement.ToString(), ToString()));
					}
				}
			}
			// The index this element had in its parent, or -1 without a parent. The children are
			// later inserted at this same index.
			int num = -1;
			if (ParentElement != null && ParentElement.ChildElements != null)
			{
				num = ParentElement.ChildElements.__n0997d34149091b2ef02d2e3e(this, true);
			}
			if (ChildElements != null)
			{
				// Walking backwards and inserting each child at the same index keeps the
				// children's order. For example, C1, C2, C3 at index 2 are inserted as C3, then
				// C2, then C1, ending as C1, C2, C3 at indexes 2 to 4.
				for (int num2 = ChildElements.Count - 1; num2 >= 0; num2--)
				{
					Element element = ChildElements[num2];
					element.__n2a6da3434e09f7cb6df4ab26(null);
					if (removeChilds)
					{
						ParentElement.InsertChild(element, num, checkIfChildObjectsCanBeMovedToParent);
						element.__n2a6da3434e09f7cb6df4ab26(ParentElement);
					}
				}
			}
			IGraphicsNode reference = hgdc().gsun();
			reference.GetStyle().__n3a5fffdd3e1cb8a92842bfb2(reference);
		}

		/// <summary>Generate new ID for the element.</summary>
		public void GenerateId()
		{
			// A GUID string still goes through SetId, so the uniqueness check applies.
			Guid guid = Guid.NewGuid();
			string id = guid.ToString();
			SetId(id);
		}

		/// <summary>Set the ID for the element.</summary>
		/// <param name="id">The ID str to set for the element.</param>
		/// <exception cref="T:DraneZo.Tagged.TaggedException"></exception>
		public void SetId(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				throw new TaggedException(vjt.fsxw);
			}
			efc idTree = ((Pdf.Document)hgde()).StructTreeRootElement.hgej();
			// The uniqueness check is skipped when the ID is unchanged, so setting the current ID
			// again succeeds.
			if (ID != id)
			{
				List<lpd> list = idTree.__n338ea9452cfb1ee78313f2bd()[0].__nc8e77f71f46f55986fd0a566(new PdfName(id));
				if (list != null && list.Count > 0)
				{
					throw new TaggedException(vjt.fsxx, id);
				}
			}
			// The old ID leaves the ID tree before the new one is added, so the element never has
			// two entries.
			ClearId();
			idTree.__n338ea9452cfb1ee78313f2bd()[0].__n7dc636ba62c4b8b63ea9312f(new ContentStream2(hgdd(), id), hgdc().gsul());
			hgdc().gsuv(StringTable.bcuv(516312351), id);
		}

		/// <summary>Remove ID from the element.</summary>
		public void ClearId()
		{
			// Does nothing when the element has no ID.
			string text = ID;
			if (!string.IsNullOrEmpty(text))
			{
				((Pdf.Document)hgde()).StructTreeRootElement.hgej().__n338ea9452cfb1ee78313f2bd()[0].__n7dcaa9ebd552c2858ff040b5(new PdfName(text));
				hgdc().gsuo().__n686f5e18fc2a85a7c781adfd(StringTable.bcuv(516312351));
			}
		}

		/// <summary>
		/// Change the structure type (tag) of the element on standard (<see cref="T:DraneZo.LogicalStructure.StructureTypeStandard" />)
		/// or custom for this document (where value of the parameter is a key, that have been added to <see cref="P:DraneZo.LogicalStructure.StructTreeRootElement.RoleMap">RoleMap dictionary</see> previously).
		/// </summary>
		/// <remarks>
		/// this functionality is experimental, using of different standard tags is not supported by ISO.
		/// </remarks>
		/// <param name="newTag">The new structure type (tag) name.</param>
		/// <exception cref="T:DraneZo.Tagged.TaggedException"></exception>
		public void SetTag(string newTag)
		{
			// A successful cast means newTag names a standard type, which is rejected. Only an
			// InvalidCastException, meaning a custom name, lets the method continue.
			try
			{
				StructureTypeStandard standardType = (StructureTypeStandard)newTag;
				throw new TaggedException(vjt.fsxo.fsxy(standardType.ToString()));
			}
			catch (InvalidCastException)
			{
			}
			INamedNodeCollection dictionary = hgdc().gsuk().bgbq().hgen();
			// An existing role-map entry must map to this element's standard tag, so setting the
			// same custom tag again is allowed.
			if (dictionary.Contains(newTag))
			{
				if ((string)akg.aows(dictionary[newTag], null) != structureType.Tag)
				{
					throw new TaggedException(vjt.fsxp.fsxy(newTag, akg.aows(dictionary[newTag], null)));
				}
			}
			// The role map sends the custom name to the standard tag, and the element then stores
			// the custom name.
			dictionary.Put(newTag, new PdfName(structureType.Tag));
			SetStoredValue(new PdfName(newTag));
		}

		/// <summary>
		/// Only structure elements are checked against the type rules; other kinds of element are
		/// always accepted.
		/// </summary>
		internal override bool __n62d6f53eccfdb21df5542f9d(Element otherElement)
		{
			if (otherElement is StructureElement)
			{
				return structureType.hghy((otherElement as StructureElement).StructureType);
			}
			return true;
		}

		/// <summary>
		/// Mark the <see cref="T:DraneZo.Operators.BDC">BDC</see> operator via this structure element creating <see cref="T:DraneZo.LogicalStructure.MCRElement">marked content reference element</see>
		/// of the LogicalStructure and append it as a child to this element. The element will contain marked content reference dictionary to the operator specified.
		/// Use this to tag <see cref="T:DraneZo.Operators.BDC">BDC</see> operators.
		/// <alert type="note">If you want to tag the actual content of a BDC, when you use this method to tag a BDC, you must also tag all the corresponding EMC operators with the same struct element by using <see cref="M:DraneZo.LogicalStructure.StructureElement.Tag(DraneZo.Operators.Operator,System.Boolean)">an overload of this method</see>.</alert>
		/// </summary>
		/// <param name="bdc">A <see cref="T:DraneZo.Operators.BDC">BDC</see> operator that can be presented in the document as marked content sequence.</param>
		/// <returns>New <see cref="T:DraneZo.LogicalStructure.MCRElement">MCR element</see> or null if no WorkPage available.</returns>
		/// <seealso cref="M:DraneZo.LogicalStructure.StructureElement.Tag(DraneZo.Operators.Operator,System.Boolean)" />
		public override MCRElement Tag(DraneZo.Operators.BDC bdc)
		{
			// An MCID already on the BDC is reused. A new one is chosen only when it is missing,
			// and only then is the operator rewritten.
			djj page = hgdc().gsuk();
			int mcid = 0;
			Page pdfPage;
			MCRElement result = null;
			OperatorCollection operators = null;
			if ((pdfPage = bdc.hgwh.hgxc as Page) != null)
			{
				int num;
				if (bdc.Properties != null && bdc.Properties.MCID.HasValue)
				{
					num = bdc.Properties.MCID.Value;
				}
				else
				{
					num = page.bgbm(pdfPage);
				}
				int num2 = num;
				mcid = num2;
				result = chu.baoq(page, num2, (Page)bdc.hgwh.hgxc);
				operators = pdfPage.Contents;
			}
			XForm courxform;
			if ((courxform = bdc.hgwh.hgxc as XForm) != null)
			{
				int num3;
				if (bdc.Properties == null || !bdc.Properties.MCID.HasValue)
				{
					num3 = Math.Max(page.bgbk(), cja.baxu(bdc.hgwh) + 1);
				}
				else
				{
					num3 = bdc.Properties.MCID.Value;
				}
				int num4 = num3;
				mcid = num4;
				result = chu.baoq(page, num4, (XForm)bdc.hgwh.hgxc);
				operators = courxform.Contents;
			}
			// Null when the BDC lies neither on a Page nor in an XForm; nothing is appended then.
			if (result != null)
			{
				if (bdc.Properties == null || !bdc.Properties.MCID.HasValue)
				{
					SetMarkedContentId(operators, bdc, mcid);
				}
				AppendChild(result, true);
			}
			return result;
		}

		/// <summary>
		/// The BDC gets the MCID and this element's standard tag. When bdc.hgwn() is false, a copy
		/// receives them and takes the original's place in the operators; otherwise the operator is
		/// changed in place.
		/// </summary>
		private void SetMarkedContentId(OperatorCollection operators, DraneZo.Operators.BDC bdc, int mcid)
		{
			if (!bdc.hgwn())
			{
				DraneZo.Operators.BDC courbdc = (DraneZo.Operators.BDC)bdc.hgwo();
				courbdc.Properties.hdie(mcid);
				courbdc.Tag = structureType.Tag;
				operators.Remove(bdc);
				((BaseOperatorCollection)operators).Insert(bdc.Index, courbdc);
				operators.__n479f0a519ebf6010b599eba9();
			}
			else
			{
				bdc.Properties.hdie(mcid);
				bdc.Tag = structureType.Tag;
			}
		}

		/// <summary>
		/// Tag the <see cref="T:DraneZo.XForm">XForm</see> object via this structure element creating
		/// <see cref="T:DraneZo.LogicalStructure.OBJRElement">OBJR element</see> of the LogicalStructure and append it as a child to this element.
		/// The element will contain <see cref="T:DraneZo.LogicalStructure.OBJRElement.ObjectReferenceDictionary">OBJR-type object reference dictionary</see>
		/// to the object specified.
		/// Use this method to tag <see cref="T:DraneZo.XForm">XForm</see> objects.
		/// </summary>
		/// <param name="form">The <see cref="T:DraneZo.XForm">XForm</see> document object in the form dictionary of Resources dictionary.</param>
		/// <returns><see cref="T:DraneZo.LogicalStructure.OBJRElement">OBJR element</see> or null if the form is not placed on a page.</returns>
		public override OBJRElement Tag(XForm form)
		{
			// Returns null unless the form has a link to a page dictionary. A struct-parent value
			// is assigned only when the form has none, so an already tagged form keeps its entry.
			djj page = hgdc().gsuk();
			StructTreeRootElement courstruct = page.bgbq();
			if (form.hkdr() != null && form.hkdr().hkeh != null && form.hkdr().hkeh.hhzv() != null)
			{
				IGraphicsNode referenceToPageDictionary = form.hkdr().hkeh.hhzv();
				if (!form.hkdp().HasValue)
				{
					form.hkdq(courstruct.hgew(form.hkdm));
				}
				OBJRElement element = chu.baor(page, null);
				element.hgdc().gsuo().Set(StringTable.bcuv(516813032), form.hkdm);
				element.hgdc().gsuo().Set(StringTable.bcuv(516648207), referenceToPageDictionary);
				AppendChild(element, true);
				return element;
			}
			return null;
		}

		/// <summary>
		/// Tag the <see cref="T:DraneZo.XImage">XImage</see> object via this structure element creating
		/// <see cref="T:DraneZo.LogicalStructure.OBJRElement">OBJR element</see> of tagging and append it as a child to this element.
		/// The element will contain <see cref="T:DraneZo.LogicalStructure.OBJRElement.ObjectReferenceDictionary">OBJR-type object reference dictionary</see>
		/// to the object specified.
		/// Use this method to tag <see cref="T:DraneZo.XImage">XImage</see> objects.
		/// </summary>
		/// <param name="image">The <see cref="T:DraneZo.XImage">XImage</see> document object in the image dictionary of Resources dictionary.</param>
		/// <returns><see cref="T:DraneZo.LogicalStructure.OBJRElement">OBJR element</see> or null if the image is not placed on a page.</returns>
		public override OBJRElement Tag(XImage image)
		{
			// Returns null unless the image has a link to a page dictionary. The image
			// dictionary's key is set only when absent, so an earlier registration is kept.
			djj page = hgdc().gsuk();
			INamedNodeCollection dictionary;
			StructTreeRootElement courstruct = page.bgbq();
			if (image.hkfa() != null && image.hkfa().hkhy() != null && image.hkfa().hkhy().hhzv() != null)
			{
				IGraphicsNode referenceToPageDictionary = image.hkfa().hkhy().hhzv();
				dictionary = image.hkfw().GetOwner2();
				if (!dictionary.Contains(StringTable.bcuv(516505586)))
				{
					int courint = courstruct.hgew(image.hkfw());
					dictionary.Set(StringTable.bcuv(516505586), new PdfNumber(courint));
				}
				OBJRElement element = chu.baor(page, null);
				element.hgdc().gsuo().Set(StringTable.bcuv(516813032), image.hkfw());
				element.hgdc().gsuo().Set(StringTable.bcuv(516648207), referenceToPageDictionary);
				AppendChild(element, true);
				return element;
			}
			return null;
		}

		/// <summary>
		/// Tag the <see cref="T:DraneZo.Artifact">Artifact</see> objects via this structure element creating <see cref="T:DraneZo.LogicalStructure.MCRElement">marked content reference element</see>
		/// of artifact tagging and append it as a child to this element.
		/// The element will contain <see cref="T:DraneZo.LogicalStructure.MCRElement.References.Artifact">artifact dictionary of marked content reference dictionary</see>
		/// to the object specified.
		/// Use this method to tag <see cref="T:DraneZo.Artifact">Artifacts</see>.
		/// </summary>
		/// <param name="artifact">The page <see cref="T:DraneZo.Artifact">artifact</see>.</param>
		/// <returns>New <see cref="T:DraneZo.LogicalStructure.MCRElement">MCR element</see> or null if the artifact is not placed on a page.</returns>
		public override MCRElement Tag(Artifact artifact)
		{
			djj courpage = hgdc().gsuk();
			Page requiredPage = artifact.hcdj().hceu();
			if (requiredPage != null)
			{
				// The MCID is one more than the value computed from the page contents: if that
				// value is 7, the artifact gets 8.
				int requiredMcid = cja.baxu(requiredPage.Contents) + 1;
				artifact.hcdn().Set(StringTable.bcuv(516433708), FontLoader.aprh(requiredMcid));
				MCRElement result = chu.baoq(courpage, requiredMcid, requiredPage);
				AppendChild(result, true);
				return result;
			}
			return null;
		}

		/// <summary>
		/// Tag the <see cref="T:DraneZo.Annotations.Annotation">Annotation</see> object via this structure element creating
		/// <see cref="T:DraneZo.LogicalStructure.OBJRElement">OBJR element</see> of tagging and append it as a child to this element.
		/// The element will contain <see cref="T:DraneZo.LogicalStructure.OBJRElement.ObjectReferenceDictionary">OBJR-type object reference dictionary</see>
		/// to the object specified.
		/// Use this method to tag <see cref="T:DraneZo.Annotations.Annotation">annotations</see>.
		/// </summary>
		/// <param name="annotation">The annotation in the annotation collection of Page object.</param>
		/// <returns><see cref="T:DraneZo.LogicalStructure.OBJRElement">OBJR element</see>.</returns>
		public override OBJRElement Tag(DraneZo.Annotations.Annotation annotation)
		{
			// The annotation must lie on a page, because annotationPage is dereferenced without a
			// check. Unlike the form and image overloads, this one always assigns a new
			// struct-parent number, registered for this element's own reference, and overwrites
			// any earlier value.
			djj page = hgdc().gsuk();
			StructTreeRootElement courstruct = page.bgbq();
			Page annotationPage = annotation.hbkt();
			int requiredStructParent = courstruct.hgew(hgdc().gsun());
			annotation.hbkl().Set(StringTable.bcuv(516505586), new PdfNumber(requiredStructParent));
			OBJRElement result = chu.baor(page, null);
			result.hgdc().gsuo().Set(StringTable.bcuv(516648207), annotationPage.hhjn);
			result.hgdc().gsuo().Set(StringTable.bcuv(516813032), annotation.hbkk());
			AppendChild(result, true);
			return result;
		}

		/// <summary>
		/// Used in the exception messages raised when a parent rejects a child.
		/// </summary>
		public override string ToString()
		{
			return string.Format(StringTable.bcuv(516752651), StructureType, GetStoredValue(), base.ToString());
		}
	}
}
