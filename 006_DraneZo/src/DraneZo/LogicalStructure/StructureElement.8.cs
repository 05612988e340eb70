using DraneZo.Operators;
using DraneZo.Tagged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents a structure element. Base class for all objects collected in the logical structure tree.
	/// </summary>
	public abstract class StructureElement : Element
    {
        private readonly StructureTypeStandard _structureType;
        private readonly StructureAttributeCollection _structureAttributeCollection;
        private AttributeOwnerStandard _pdfaAttributeOwner;

        /// <summary>
        /// The owner defaults to Layout when none is given. The tag name is always set from the
        /// structure type. Attributes exist only when the element has a dictionary; otherwise the
        /// Attributes property is null.
        /// </summary>
        internal StructureElement(PdfDocumentContext context, StructureTypeStandard structureType, IPdfObject dict, AttributeOwnerStandard pdfaAttributeOwner = null)
        : base(context, new CosNameObject(StringTable.gike(-259319645)), dict)
        {
            _pdfaAttributeOwner = pdfaAttributeOwner ?? AttributeOwnerStandard.Layout;

            _structureType = structureType;
            SetTagName(new CosNameObject(_structureType.Tag));

            if (hace().dxdd() != null)
            {
                if (hace().dxdd().__n03e70ab57057d868816778a3(StringTable.gike(-259917027)))
                {
                    _structureAttributeCollection = new StructureAttributeCollection(hace().dxdd()[StringTable.gike(-259917027)], this);
                }
                else
                {
                    _structureAttributeCollection = new StructureAttributeCollection(null, this);
                }
                // Writing the collection's object back is required, because the collection may
                // have created a new list or wrapped a single dictionary. Without this, the
                // element would keep the old form or lack the entry.
                hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259917027), _structureAttributeCollection.GetAttributeObject());
            }
            else
            {
                _structureAttributeCollection = null;
            }
        }

        /// <summary>
        /// Gets the structure attribute owner, which is used to create attributes by default.
        /// </summary>
        public AttributeOwnerStandard DefaultAttributeOwner
        {
            get
            {
                return _pdfaAttributeOwner;
            }
        }

		
		/// <summary>
		/// Gets the collection of associated structures attributes.
		/// </summary>
		/// <value>
		/// The structures attributes.
		/// </value>
		public StructureAttributeCollection Attributes
        {
            get
            {
                return _structureAttributeCollection;
            }
        }

		/// <summary>
		/// Gets the type of current structure element.
		/// </summary>
		public StructureTypeStandard StructureType
        {
            get
            {
                return _structureType;
            }
        }

        internal ITextLabel GetTagName()
        {
            return hace().dxdh(StringTable.gike(-259803076));
        }

        internal void SetTagName(ITextLabel value)
        {
            hace().dxdi(StringTable.gike(-259803076), value);
        }

		/// <summary>
		/// Gets the ID of the element.
		/// </summary>
		public string ID
        {
            get
            {
                return hace().dxdj(StringTable.gike(-259649670));
            }
        }

		/// <summary>
		/// Gets or sets the title of the element.
		/// </summary>
		public string Title
        {
            get
            {
                return hace().dxdj(StringTable.gike(-259803084));
            }
            set
            {
                hace().dxdk(StringTable.gike(-259803084), value);
            }
        }

		/// <summary>
		/// Gets or sets the language of this structure element.
		/// </summary>
		public string Language
        {
            get
            {
                return hace().dxdj(StringTable.gike(-259513667));
            }
            set
            {
                hace().dxdk(StringTable.gike(-259513667), value);
            }
        }

		/// <summary>
		/// Gets or sets the alternative text (can be used when screen readers read the contents of element or in an accessibility system to assist individuals with visual impairments).
		/// </summary>
		public string AlternativeText
        {
            get
            {
                return hace().dxdj(StringTable.gike(-259920405));
            }
            set
            {
                hace().dxdk(StringTable.gike(-259920405), value);
            }
        }

		/// <summary>
		/// Gets or sets the expansion text (in case of abbreviation or acronym).
		/// </summary>
		public string ExpansionText
        {
            get
            {
                return hace().dxdj(StringTable.gike(-259803052));
            }
            set
            {
                hace().dxdk(StringTable.gike(-259803052), value);
            }
        }

		/// <summary>
		/// Gets or sets the text which is an exact replacement for the content of the element and its children.
		/// </summary>
		public string ActualText
        {
            get
            {
                return hace().dxdj(StringTable.gike(-259511398));
            }
            set
            {
                hace().dxdk(StringTable.gike(-259511398), value);
            }
        }

        internal IParagraphState GetPageReference()
        {
            return hace().dxdf(StringTable.gike(-259319680));
        }

        internal void SetPageReference(IParagraphState id)
        {
            hace().dxdg(StringTable.gike(-259319680), id);
        }

		/// <summary>
		/// Gets the associated page. This property will be null for the structure element which do not belong to any page (because of invalid structure).
		/// </summary>
		public Page Page
        {
            get
            {
                // Null when the context or its document is missing; otherwise the page is looked
                // up by the stored page reference.
                if (hace().dxcz() != null && hace().dxcz().ghie() != null)
                {
                    return hace().dxcz().ghie().Pages.hbdk(GetPageReference());
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Mirrors the parent link into the element's dictionary. A null parent removes the entry
        /// instead of storing a null.
        /// </summary>
        internal override void __naf77ae67decf0449e6d8b2f4(Element value)
        {
            base.__naf77ae67decf0449e6d8b2f4(value);

            if (value != null)
                hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259916834), (IPdfObject)value.hace().dxdc());
            else
                hace().dxdd().__n3f0a09372d4453bdbc1c300c(StringTable.gike(-259916834));
        }

		/// <summary>
		/// Sets the new parent element for the current element.
		/// </summary>
		/// <param name="newParentElement">The new parent element.</param>
		/// <param name="checkIfParentCanBeChanged">
		/// If true, check if new parent is acceptable.
		/// If false, the changes can made document content markup inconsistent.
		/// </param>
		public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
        {
            // The validity check runs before anything changes, so a rejected move leaves the tree
            // untouched. The order matters: the element leaves the old parent's children and loses
            // its parent link before being linked and appended to the new parent.
            if (checkIfParentCanBeChanged)
            {
                if (!newParentElement.IsValidChild(this))
                {
                    throw new TaggedException(ErrorMessages.bqmq.bqnc(ToString(), newParentElement.ToString()));
                }
            }

            if (ParentElement != null)
            {
                ParentElement.ChildElements.__n3368f90368b415217517756a(this, true);
            }
            __naf77ae67decf0449e6d8b2f4(null);

            __naf77ae67decf0449e6d8b2f4(newParentElement);
            newParentElement.ChildElements.__n586ed2d9cb3f0240cebed40b(this, true);
        }

		/// <summary>
		/// Removes current element from the structure tree.
		/// </summary>
		public void Remove()
        {
            RemoveElement(false, true);
        }

		/// <summary>
		/// Removes current element from the structure tree, but move the child objects of current element into its parent.
		/// </summary>
		/// <param name="checkIfChildObjectsCanBeMovedToParent">
		/// If true, check if all children of current element can be move to its parent.
		/// If false, the resulting structure can be invalid.
		/// </param>
		public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
        {
            RemoveElement(true, checkIfChildObjectsCanBeMovedToParent);
        }

        /// <summary>
        /// When children move up, the parent and its child list must exist. When checking is also
        /// requested, every child is validated before any change, so a failing child leaves the
        /// tree intact.
        /// </summary>
        private void RemoveElement(bool childsMoveToParent, bool checkIfChildObjectsCanBeMovedToParent)
        {
            Element childItem;

            var parent = ParentElement;
            if (childsMoveToParent)
            {
                if (ParentElement == null)
                {
                    throw new System.ArgumentException(StringTable.gike(-259129390));
                }
                if (ParentElement.ChildElements == null)
                {
                    throw new System.ArgumentException(StringTable.gike(-259129347));
                }
            }
            if (childsMoveToParent && checkIfChildObjectsCanBeMovedToParent)
            {
                if (ChildElements == null)
                    throw new System.ArgumentException(StringTable.gike(-259129462));

                foreach (var item in ChildElements)
                {
                    if (!parent.IsValidChild(item))
                    {
                        throw new TaggedException(ErrorMessages.bqmq.bqnc(item.ToString(), ToString()));
                    }
                }
            }

            int parentIndex = -1;
            if (ParentElement != null)
            {
                if (ParentElement.ChildElements != null)
                {
                    parentIndex = ParentElement.ChildElements.__n3368f90368b415217517756a(this, true);
                }
            }

            if (ChildElements != null)
            {
                // Children are handled from last to first and each is inserted at the element's
                // former index, which preserves their order. For example, A, B, C at index 2: C
                // goes to 2, then B at 2 pushes C to 3, then A gives A, B, C at 2, 3, 4.
                for (int i = ChildElements.Count - 1; i >= 0; i--)
                {
                    childItem = ChildElements[i];
                    // Each child is detached first; without moving, children simply lose their
                    // parent link.
                    childItem.__naf77ae67decf0449e6d8b2f4(null);

                    if (childsMoveToParent)
                    {
                        ParentElement.InsertChild(childItem, parentIndex, checkIfChildObjectsCanBeMovedToParent);
                        childItem.__naf77ae67decf0449e6d8b2f4(ParentElement);
                    }
                }
            }
            var dict = hace().dxdc();
            dict.GetStyle().__ne622e3332cf458e4f8868a05(dict);
        }

		/// <summary>
		/// Generates random ID and assign its to this element.
		/// </summary>
		public void GenerateId()
        {
            // Uses the default GUID text form (32 hex digits with hyphens). Uniqueness is still
            // checked by SetId.
            var guid = System.Guid.NewGuid();
            var id = guid.ToString();
            SetId(id);
        }

		/// <summary>
		/// Assigns the specified ID to this element.
		/// </summary>
		/// <param name="id">The ID.</param>
		public void SetId(string id)
        {
            // Null or empty IDs are rejected. The duplicate check is skipped when the ID equals
            // the current one, so reassigning the same ID succeeds. Any other ID already in the ID
            // tree throws.
            if (string.IsNullOrEmpty(id))
            {
                throw new TaggedException(ErrorMessages.bqna);
            }

            var idTree = hacg().StructTreeRootElement.hadj();

            if (ID != id)
            {
                var items = idTree.__n43136e6a94a30ad05d4cfd8c()[0].__nc8cd7eb72a33541806c9e7cb(new CosNameObject(id));
                if (items != null)
                {
                    if (items.Count > 0)
                        throw new TaggedException(ErrorMessages.bqnb, id);
                }
            }

            // The old ID entry is dropped before the new one is added, so the tree never keeps a
            // stale mapping to this element.
            ClearId();
            idTree.__n43136e6a94a30ad05d4cfd8c()[0].__n836a94b1495979e234a0b722(new CosStringObject(hacf(), id), hace().dxda());
            hace().dxdk(StringTable.gike(-259649670), id);
        }

		/// <summary>
		/// Clears the ID of this element.
		/// </summary>
		public void ClearId()
        {
            // A no-op when the element has no ID.
            var id = ID;
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            var idTree = hacg().StructTreeRootElement.hadj();
            idTree.__n43136e6a94a30ad05d4cfd8c()[0].__n64f3b38a873acd89c0bf9270(new CosNameObject(id));
            hace().dxdd().__n3f0a09372d4453bdbc1c300c(StringTable.gike(-259649670));
        }

		/// <summary>
		/// Sets the custom tag for this structure element.
		/// This can be useful, but only if you have to duplicate some existing element in the structure tree (because standard structure type can't be used twice).
		/// The StructureType property remains unchanged (with the type of standard structure), but the tag will be changed.
		/// </summary>
		/// <param name="newTag">The new tag to set.</param>
		public void SetTag(String newTag)
        {
            // If the text converts to a standard type, the TaggedException is thrown. That
            // exception is not caught here, so standard names are refused. An InvalidCastException
            // means the tag is custom, and execution continues.
            try
            {
                var standardType = (StructureTypeStandard)newTag;
                throw new TaggedException(ErrorMessages.bqms.bqnc(standardType.ToString()));
            }
            catch (InvalidCastException) { }

            // An existing role-map entry must point to this element's standard type, otherwise it
            // throws. A matching entry is rewritten unchanged. Only the tag name changes;
            // StructureType stays the same.
            var roleMap = hace().dxcz().ghig().hadn();
            if (roleMap.__n03e70ab57057d868816778a3(newTag))
            {
                if (ObjectConverter.diok(roleMap[newTag], null) != _structureType.Tag)
                {
                    throw new TaggedException(ErrorMessages.bqmt.bqnc(newTag, ObjectConverter.diok(roleMap[newTag], null)));
                }
            }
            roleMap.__nc2dbff0f492021048f1bc5de(newTag, (IPdfObject)new CosNameObject(_structureType.Tag));
            SetTagName(new CosNameObject(newTag));
        }

        /// <summary>
        /// Only structure elements are checked against the type rules; any other element is
        /// accepted.
        /// </summary>
        internal override bool IsValidChild(Element obj)
        {
            if (obj is StructureElement)
            {
                return _structureType.hagy(((StructureElement)obj).StructureType);
            }
            return true;
        }

        /// <summary>
        /// Tags a content represented by specified BDC operator by this structure element and returns an MCR object.
        /// </summary>
        public override MCRElement Tag(BDC bdc)
        {
            // The owner of the marked content decides the MCID source. An existing MCID is reused
            // and the operators are left untouched. When the owner is neither a page nor a form,
            // nothing changes and null is returned.
            var context = hace().dxcz();

            var mcid = 0;
            Page page;
            int? bdcMcid;
            OperatorCollection operators = null;
            MCRElement mcrElement = null;
            if ((page = bdc.halp.hamm as Page) != null)
            {
                bdcMcid = bdc.Properties.MCID;
                int map = bdcMcid ?? context.ghic(page);
                mcid = map;
                mcrElement = ElementFactory.fqkc(context, map, page);
                operators = page.Contents;
            }
            XForm form = null;
            if ((form = bdc.halp.hamm as XForm) != null)
            {
                bdcMcid = bdc.Properties.MCID;
                // A new form MCID is at least one above the highest MCID already in the form. For
                // example, a context value of 4 and a form highest of 7 give 8.
                int num = bdcMcid ?? Math.Max(context.ghia(), MarkedContentFactory.ejrd(bdc.halp) + 1);
                mcid = num;
                mcrElement = ElementFactory.fqkc(context, num, form);
                operators = form.Contents;
            }

            if (mcrElement != null)
            {
                if (!bdc.Properties.MCID.HasValue)
                {
                    ApplyMarkedContentId(operators, bdc, mcid);
                }
                AppendChild(mcrElement, true);
            }

            return mcrElement;
        }

        private void ApplyMarkedContentId(OperatorCollection operators, BDC bdc, int mcid)
        {
            // When the operator can be edited in place, the ID and tag are set directly. Otherwise
            // a copy takes the original's position in the operator list.
            if (bdc.halv())
            {
                bdc.Properties.gxjv(mcid);
                bdc.Tag = _structureType.Tag;
            }
            else
            {
                var newBdc = (BDC)bdc.halw();
                newBdc.Properties.gxjv(mcid);
                newBdc.Tag = _structureType.Tag;
                operators.Remove(bdc);
                ((BaseOperatorCollection)operators).Insert(bdc.Index, newBdc);
                operators.__ndf247d907091c22362e90edc();
            }
        }

        /// <summary>
        /// Tags a form represented by specified XObject by this structure element and returns an object reference.
        /// </summary>
        public override OBJRElement Tag(XForm form)
        {
            var context = hace().dxcz();
            var structTreeRoot = context.ghig();

            // Returns null unless the form leads to a page reference. A structure parent ID is
            // assigned only when the form has none, so re-tagging keeps the existing one.
            if (form.hdxw() == null || form.hdxw().hdym == null || form.hdxw().hdym.hbxf() == null)
            {
                return null;
            }
            var pageId = form.hdxw().hdym.hbxf();
            if (!form.hdxu().HasValue)
            {
                form.hdxv(structTreeRoot.hadw(form.hdxr));
            }

            var obj = ElementFactory.fqkd(context, null);
            obj.hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259132819), (IPdfObject)form.hdxr);
            obj.hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259319680), (IPdfObject)pageId);
            AppendChild(obj, true);

            return obj;
        }

        /// <summary>
        /// Tags an image represented by XObject by this structure element and returns an object reference.
        /// </summary>
        public override OBJRElement Tag(XImage image)
        {
            var context = hace().dxcz();
            BorderStyle2 imageDict;
            var structTreeRoot = context.ghig();
            // Returns null without a page reference. The structure parent entry is added only if
            // the image dictionary lacks it.
            if (image.hdzf() == null || image.hdzf().heca() == null || image.hdzf().heca().hbxf() == null)
            {
                return null;
            }
            var pageId = image.hdzf().heca().hbxf();
            imageDict = image.heab().GetStreamValue();
            if (!imageDict.__n03e70ab57057d868816778a3(StringTable.gike(-259442814)))
            {
                var structParentId = structTreeRoot.hadw(image.heab());
                imageDict.__nb49603b0857283e0e5208a28(StringTable.gike(-259442814), (IPdfObject)new PdfNumber(structParentId));
            }

            var obj = ElementFactory.fqkd(context, null);
            obj.hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259132819), (IPdfObject)image.heab());
            obj.hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259319680), (IPdfObject)pageId);
            AppendChild(obj, true);

            return obj;
        }

        /// <summary>
        /// Tags an artifact represented by document section by this structure element and returns a marked-content reference.
        /// </summary>
        public override MCRElement Tag(Artifact artifact)
        {
            var context = hace().dxcz();

            var startPage = artifact.gwgo().gwhy();
            if (startPage != null)
            {
                // The new MCID is one above the highest MCID on the start page's contents. For
                // example, a highest of 5 gives 6. Without a start page, null is returned.
                var mcid = MarkedContentFactory.ejrd(startPage.Contents) + 1;
                artifact.gwgs().__nb49603b0857283e0e5208a28(StringTable.gike(-259513137), PdfObjectFactory.dlgw(mcid));
                var mcr = ElementFactory.fqkc(context, mcid, startPage);
                AppendChild(mcr, true);
                return mcr;
            }
            return null;
        }

        /// <summary>
        /// Tags an annotation represented by annotation object by this structure element and returns an object reference.
        /// </summary>
        public override OBJRElement Tag(DraneZo.Annotations.Annotation annotation)
        {
            var context = hace().dxcz();
            var structTreeRoot = context.ghig();

            var page = annotation.gvnu();
            // The ID is registered for this element's own object and written into the annotation's
            // dictionary on every call.
            var structParentId = structTreeRoot.hadw(hace().dxdc());

            annotation.gvnl().__nb49603b0857283e0e5208a28(StringTable.gike(-259442814), (IPdfObject)new PdfNumber((double)structParentId));

            var obj = ElementFactory.fqkd(context, null);
            obj.hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259319680), (IPdfObject)page.hayv);
            obj.hace().dxdd().__nb49603b0857283e0e5208a28(StringTable.gike(-259132819), (IPdfObject)annotation.gvnk());
            AppendChild(obj, true);

            return obj;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Combines the structure type, the tag name and the base text. The tag can differ from
            // the type after SetTag.
            return string.Format(StringTable.gike(-259129419),
                StructureType,
                GetTagName(),
                base.ToString());
        }
    }
}
