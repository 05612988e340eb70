using System;
using System.Collections.Generic;
using DraneZo.Operators;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// The abstract base class for structure elements (see <see cref="T:DraneZo.LogicalStructure.Grouping_StructureElement" />, <see cref="T:DraneZo.LogicalStructure.BLSE.Table" />...).
    /// </summary>
    public abstract class StructureElement : Element
    {
        private readonly StructureTypeStandard structureType;

        private readonly StructureAttributeCollection attributes;

        private AttributeOwnerStandard defaultAttributeOwner;

        internal StructureElement(Document2 document, StructureTypeStandard structureType, IPdfNode node, AttributeOwnerStandard defaultAttributeOwner = null)
            : base(document, new PdfName(StringTable.bbaj(1814376449)), node)
        {
            // When no owner is passed, Layout is used.
            this.defaultAttributeOwner = defaultAttributeOwner == null ? AttributeOwnerStandard.Layout : defaultAttributeOwner;
            this.structureType = structureType;
            // The stored tag starts as the standard tag. SetTag may later replace it with a
            // role-mapped name.
            this.SetStoredTag(new PdfName(this.structureType.Tag));
            // Without fldx() there is nowhere to keep attributes, and Attributes then returns
            // null.
            if (this.hetc().fldx() != null)
            {
                if (this.hetc().fldx().__nc9ebb106ebe4514a9d7a7d0c(StringTable.bbaj(1815062432)))
                {
                    this.attributes = new StructureAttributeCollection(this.hetc().fldx()[StringTable.bbaj(1815062432)], this);
                }
                else
                {
                    this.attributes = new StructureAttributeCollection(this);
                }
                // The collection is written back under the same key, so the dictionary and
                // Attributes refer to the same data.
                this.hetc().fldx().__nc134a8f52edd09f0ef181f7a(StringTable.bbaj(1815062432), this.attributes.hevq());
                return;
            }
            this.attributes = null;
        }

        /// <summary>Gets the default attribute owner.</summary>
        /// <value>The default attribute owner.</value>
        public AttributeOwnerStandard DefaultAttributeOwner
        {
            get
            {
                return this.defaultAttributeOwner;
            }
        }

        /// <summary>Gets the attributes.</summary>
        /// <value>The attributes.</value>
        public StructureAttributeCollection Attributes
        {
            get
            {
                return this.attributes;
            }
        }

        /// <summary>Gets the type of the structure.</summary>
        /// <value>The type of the structure.</value>
        public StructureTypeStandard StructureType
        {
            get
            {
                return this.structureType;
            }
        }

        internal IStringValue GetStoredTag()
        {
            return this.hetc().fleb("S");
        }

        internal void SetStoredTag(IStringValue s)
        {
            this.hetc().flec("S", s);
        }

        /// <summary>Gets the ID.</summary>
        /// <value>The ID.</value>
        public string ID
        {
            get
            {
                return this.hetc().fled("ID");
            }
        }

        /// <summary>Gets or sets the title.</summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                return this.hetc().fled("T");
            }
            set
            {
                this.hetc().flee("T", value);
            }
        }

        /// <summary>Gets or sets the language.</summary>
        /// <value>The language.</value>
        public string Language
        {
            get
            {
                return this.hetc().fled("Lang");
            }
            set
            {
                this.hetc().flee("Lang", value);
            }
        }

        /// <summary>Gets or sets the alternative text.</summary>
        /// <value>The alternative text.</value>
        public string AlternativeText
        {
            get
            {
                return this.hetc().fled("Alt");
            }
            set
            {
                this.hetc().flee("Alt", value);
            }
        }

        /// <summary>Gets or sets the expansion text.</summary>
        /// <value>The expansion text.</value>
        public string ExpansionText
        {
            get
            {
                return this.hetc().fled("E");
            }
            set
            {
                this.hetc().flee("E", value);
            }
        }

        /// <summary>Gets or sets the actual text.</summary>
        /// <value>The actual text.</value>
        public string ActualText
        {
            get
            {
                return this.hetc().fled("ActualText");
            }
            set
            {
                this.hetc().flee("ActualText", value);
            }
        }

        internal IMutableNode GetPageReference()
        {
            return this.hetc().fldz("Pg");
        }

        internal void SetPageReference(IMutableNode pgReference)
        {
            this.hetc().flea("Pg", pgReference);
        }

        /// <summary>Gets the page.</summary>
        /// <value>The page.</value>
        public Page Page
        {
            get
            {
                // Returns null when the document or arwc() is missing, instead of resolving "Pg".
                if (this.hetc().fldt() != null && this.hetc().fldt().arwc() != null)
                {
                    return this.hetc().fldt().arwc().Pages.hgeb(this.GetPageReference());
                }
                return null;
            }
        }

        internal override void UpdateParentReference(Element parentElement)
        {
            base.UpdateParentReference(parentElement);
            // A null parent removes the "P" entry rather than storing a null reference.
            if (parentElement != null)
            {
                this.hetc().fldx().__nc134a8f52edd09f0ef181f7a("P", (IPdfNode)parentElement.hetc().fldw());
            }
            else
            {
                this.hetc().fldx().__ne3e58d9bd58c47377009061d("P");
            }
        }

        /// <summary>
        /// Changes the parent element, removes element from the child list of old parent and adds it to the child list of new parent
        /// </summary>
        /// <param name="newParentElement">New element</param>
        /// <param name="checkIfParentCanBeChanged">if set to <c>true</c> and new parent has incompatible structure type - throws an ArgumentException before changes are made</param>
        public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
        {
            // The check runs before any change, so a rejected parent leaves the old parent and the
            // "P" entry untouched.
            if (checkIfParentCanBeChanged && !newParentElement.__nbec58a014cf2029f4acb2a3b((Element)this))
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages2.eful.efux(new string[] { this.ToString(), newParentElement.ToString() }));
            }
            if (base.ParentElement != null)
            {
                base.ParentElement.ChildElements.__nd7ab16b4490685583a4f3eef(this, true);
            }
            // Clearing first removes the old "P" entry before the new parent's reference is
            // written.
            this.UpdateParentReference(null);
            this.UpdateParentReference(newParentElement);
            newParentElement.ChildElements.__n978fc3575650ef25f1c79296(this, true);
        }

        /// <summary>
        /// Removes this structure element's reference from its parent element and that tag from logical structure
        /// </summary>
        public void Remove()
        {
            this.RemoveInternal(moveChildsToParent: false);
        }

        /// <summary>
        /// Removes this structure element's reference from its parent element and that tag from logical structure after moving
        /// </summary>
        /// <param name="checkIfChildObjectsCanBeMovedToParent">if set to <c>true</c> checks that all direct child elements of this element can be children of its parent - if any of them cannot be, an exception will be thrown; otherwise all its child elements will simply be added to its parent (and presumably removed later)</param>
        public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
        {
            this.RemoveInternal(moveChildsToParent: true, checkIfChildObjectsCanBeMovedToParent);
        }

        private void RemoveInternal(bool moveChildsToParent, bool checkIfChildObjectsCanBeMovedToParent = true)
        {
            if (moveChildsToParent)
            {
                if (base.ParentElement == null)
                {
                    throw new ArgumentException("Parent element was not found.");
                }
                if (base.ParentElement.ChildElements == null)
                {
                    throw new ArgumentException("Parent element has no child elements.");
                }
            }
            // Every child is validated before anything is changed, so a rejected child leaves the
            // tree as it was.
            if (moveChildsToParent && checkIfChildObjectsCanBeMovedToParent)
            {
                if (base.ChildElements == null)
                {
                    throw new ArgumentException("This element has no child elements.");
                }
                foreach (Element childElement in base.ChildElements)
                {
                    if (!base.ParentElement.__nbec58a014cf2029f4acb2a3b(childElement))
                    {
                        throw new DraneZo.Tagged.TaggedException(ErrorMessages2.eful.efux(new string[] { childElement.ToString(), this.ToString() }));
                    }
                }
            }
            // This stays -1 only when there is no parent. In that case moveChildsToParent is
            // false, because that path throws earlier without a parent.
            int num = -1;
            if (base.ParentElement != null && base.ParentElement.ChildElements != null)
            {
                num = base.ParentElement.ChildElements.__nd7ab16b4490685583a4f3eef(this, true);
            }
            if (base.ChildElements != null)
            {
                // Children are walked from last to first and each is inserted at the index this
                // element held. For example, children A, B, C removed from index 2 are inserted as
                // C, then B, then A at 2, which ends as A, B, C at 2 to 4.
                for (int num2 = base.ChildElements.Count - 1; num2 >= 0; num2--)
                {
                    Element element = base.ChildElements[num2];
                    // Each child is detached first. Without a move, children are only cut off from
                    // this element and are not reattached anywhere.
                    element.UpdateParentReference(null);
                    if (moveChildsToParent)
                    {
                        base.ParentElement.InsertChild(element, num, checkIfChildObjectsCanBeMovedToParent);
                        element.UpdateParentReference(base.ParentElement);
                    }
                }
            }
            // The node is removed from its container last, after parent and children no longer
            // refer to it.
            IMutableNode obj = this.hetc().fldw();
            obj.GetContainer().__n831c5f7a8617860f8d2a2a40(obj);
        }

        /// <summary>
        /// Generates the new ID using a Guid.
        /// </summary>
        public void GenerateId()
        {
            Guid guid = Guid.NewGuid();
            // This gives the 36-character hyphenated form, for example 8 hex digits, a hyphen,
            // then 4, 4, 4 and 12 more digits.
            string text = guid.ToString();
            this.SetId(text);
        }

        /// <summary>
        /// Sets the ID (which must be unique).
        /// </summary>
        /// <param name="id">The new ID value.</param>
        public void SetId(string id)
        {
            // Null and empty IDs are rejected.
            if (string.IsNullOrEmpty(id))
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages2.efuv, Array.Empty<string>());
            }
            StructureTreeIndex idTree = this.hete().StructTreeRootElement.heuj();
            // The duplicate check is skipped when the ID is unchanged, so setting the same ID
            // again does not fail against its own entry.
            if (this.ID != id)
            {
                List<IdEntry> array = idTree.__nb2b965dbde04f20ed656d4a5()[0].__nb160c703cc32caae44175049(new PdfName(id));
                if (array != null && array.Count > 0)
                {
                    throw new DraneZo.Tagged.TaggedException(ErrorMessages2.efuw, new string[] { id });
                }
            }
            // The old ID is cleared from the index before the new entry is added, so each element
            // keeps one index entry.
            this.ClearId();
            idTree.__nb2b965dbde04f20ed656d4a5()[0].__n4dac1ee8474c5ec7d11fa7e2(new ElementIdEntry(this.hetd(), id), this.hetc().fldu());
            this.hetc().flee("ID", id);
        }

        /// <summary>
        /// Clears the ID if one has been assigned earlier.
        /// </summary>
        public void ClearId()
        {
            string text = this.ID;
            // With no ID assigned this does nothing, so calling it twice is harmless.
            if (!string.IsNullOrEmpty(text))
            {
                this.hete().StructTreeRootElement.heuj().__nb2b965dbde04f20ed656d4a5()[0].__n1291ac7f805edbcf96d87a16(new PdfName(text));
                this.hetc().fldx().__ne3e58d9bd58c47377009061d("ID");
            }
        }

        /// <summary>
        /// Sets the new tag, replacing old one. Validation of parent-child compatibility is done, use exceptions handling.
        /// </summary>
        /// <param name="newTag">New tag of this element (type must be registered in role map).</param>
        /// <exception cref="T:DraneZo.Tagged.TaggedException">The new tag is not one of the predefined tag type strings, but
        /// it does not correspond to the standard type</exception>
        /// <exception cref="T:DraneZo.Tagged.TaggedException">The new tag type is not registered in RoleMap, but
        /// has incompatible type with the standard one (different from it and from tag types registered in RoleMap)</exception>
        public void SetTag(string newTag)
        {
            try
            {
                // A successful cast means newTag names a standard type, which cannot serve as a
                // custom tag. The TaggedException thrown here is not caught by the
                // InvalidCastException handler, so it propagates. Only a failed cast lets
                // execution continue.
                StructureTypeStandard structureTypeStandard = (StructureTypeStandard)newTag;
                throw new DraneZo.Tagged.TaggedException(ErrorMessages2.efun.efux(new string[] { structureTypeStandard.ToString() }));
            }
            catch (InvalidCastException)
            {
            }
            IMutableDictionary roleMap = this.hetc().fldt().arwe().heun();
            // A name already in the role map may only be reused when it maps to this element's own
            // standard tag. Any other mapping would change the meaning of elements that already
            // carry it.
            if (roleMap.__nc9ebb106ebe4514a9d7a7d0c(newTag) && ReferenceResolver.gzkc(roleMap[newTag], null) != this.structureType.Tag)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages2.efuo.efux(new string[] { newTag, ReferenceResolver.gzkc(roleMap[newTag], null) }));
            }
            // The role map entry is written before the stored tag changes, so the new name always
            // resolves back to structureType. StructureType itself stays unchanged.
            roleMap.__nc5a5f9f8f4fe11f755cbfb85(newTag, (IPdfNode)new PdfName(this.structureType.Tag));
            this.SetStoredTag(new PdfName(newTag));
        }

        /// <summary>
        /// Checks whether the element may be a child of this element; only elements of type <see cref="T:DraneZo.LogicalStructure.StructureElement" /> are validated
        /// according to standard's rules, all others are allowed.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns><c>true</c> if the element may be a child of this element.</returns>
        internal override bool __nbec58a014cf2029f4acb2a3b(Element element)
        {
            // Only structure elements are checked against the standard type rules. Any other
            // element is accepted.
            if (!(element is StructureElement))
            {
                return true;
            }
            return this.structureType.hexy(((StructureElement)element).StructureType);
        }

        /// <summary>Tags the content specified by BDC operator.</summary>
        /// <param name="bdc">The BDC.</param>
        /// <returns>MCRElement.</returns>
        public override MCRElement Tag(BDC bdc)
        {
            int mcid;
            MCRElement mCRElement;
            Document2 document = this.hetc().fldt();
            mcid = 0;
            OperatorCollection operators = null;
            mCRElement = null;
            Page page = bdc.hfmb.hfmw as Page;
            if (page != null)
            {
                // An MCID already on the BDC is kept. Otherwise the document supplies one for the
                // page.
                mcid = (bdc.Properties != null && bdc.Properties.MCID.HasValue) ? bdc.Properties.MCID.Value : document.arwa(page);
                mCRElement = StructureElementFactory.akjq(document, mcid, page);
                operators = page.Contents;
            }
            XForm xForm = bdc.hfmb.hfmw as XForm;
            if (xForm != null)
            {
                // Without an MCID, the form gets the larger of arvy() and one past ajwv's count.
                // For example, 3 and 5 + 1 give 6.
                mcid = ((bdc.Properties == null || !bdc.Properties.MCID.HasValue) ? Math.Max(document.arvy(), ContentCounter.ajwv(bdc.hfmb) + 1) : bdc.Properties.MCID.Value);
                mCRElement = StructureElementFactory.akjq(document, mcid, xForm);
                operators = xForm.Contents;
            }
            if (mCRElement != null)
            {
                // The content stream is rewritten only when the MCID was generated here.
                if (bdc.Properties == null || !bdc.Properties.MCID.HasValue)
                {
                    this.UpdateMarkedContent(operators, bdc, mcid);
                }
                this.AppendChild(mCRElement, true);
            }
            // Returns null, with nothing appended, when the BDC belongs to neither a Page nor an
            // XForm.
            return mCRElement;
        }

        private void UpdateMarkedContent(OperatorCollection operators, BDC bdc, int mcid)
        {
            // When hfmh() is true, the BDC is updated in place.
            if (bdc.hfmh())
            {
                bdc.Properties.hbyi(mcid);
                bdc.Tag = this.structureType.Tag;
                return;
            }
            // Otherwise the object from hfmi() receives the MCID and tag and takes the old
            // operator's place in the collection.
            BDC bDC = (BDC)bdc.hfmi();
            bDC.Properties.hbyi(mcid);
            bDC.Tag = this.structureType.Tag;
            operators.Remove(bdc);
            ((BaseOperatorCollection)operators).Insert(bdc.Index, bDC);
            operators.__n5f94ca1517c2e94a5eae7037();
        }

        /// <summary>Tags an XObject form.</summary>
        /// <param name="form">The form.</param>
        /// <returns>OBJRElement.</returns>
        public override OBJRElement Tag(XForm form)
        {
            OBJRElement oBJRElement;
            Document2 document = this.hetc().fldt();
            StructTreeRootElement structTreeRootElement = document.arwe();
            // Returns null, with nothing appended, when any link needed for the "Pg" reference is
            // missing.
            if (form.hith() == null || form.hith().hitx == null || form.hith().hitx.hgpp() == null)
            {
                return null;
            }
            IMutableNode reference = form.hith().hitx.hgpp();
            // heuw() runs only when hitf() has no value, so a form tagged twice keeps its first
            // value.
            if (!form.hitf().HasValue)
            {
                form.hitg(structTreeRootElement.heuw(form.hitc));
            }
            oBJRElement = StructureElementFactory.akjr(document, null);
            oBJRElement.hetc().fldx().__nc134a8f52edd09f0ef181f7a("Obj", (IPdfNode)form.hitc);
            oBJRElement.hetc().fldx().__nc134a8f52edd09f0ef181f7a("Pg", (IPdfNode)reference);
            AppendChild(oBJRElement, true);
            return oBJRElement;
        }

        /// <summary>Tags an XObject image.</summary>
        /// <param name="image">The image.</param>
        /// <returns>OBJRElement.</returns>
        public override OBJRElement Tag(XImage image)
        {
            OBJRElement oBJRElement;
            Document2 document = this.hetc().fldt();
            IMutableDictionary dictionary;
            StructTreeRootElement structTreeRootElement = document.arwe();
            if (image.hiuq() == null || image.hiuq().hixm() == null || image.hiuq().hixm().hgpp() == null)
            {
                return null;
            }
            IMutableNode reference = image.hiuq().hixm().hgpp();
            dictionary = image.hivm().GetRoot();
            // "StructParent" in the image dictionary is set only once and is never overwritten.
            if (!dictionary.__nc9ebb106ebe4514a9d7a7d0c("StructParent"))
            {
                int value = structTreeRootElement.heuw(image.hivm());
                dictionary.__nc134a8f52edd09f0ef181f7a("StructParent", (IPdfNode)new PdfNumber((double)value));
            }
            oBJRElement = StructureElementFactory.akjr(document, null);
            oBJRElement.hetc().fldx().__nc134a8f52edd09f0ef181f7a("Obj", (IPdfNode)image.hivm());
            oBJRElement.hetc().fldx().__nc134a8f52edd09f0ef181f7a("Pg", (IPdfNode)reference);
            AppendChild(oBJRElement, true);
            return oBJRElement;
        }

        /// <summary>Tags the specified artifact.</summary>
        /// <param name="artifact">The artifact.</param>
        /// <returns>MCRElement.</returns>
        public override MCRElement Tag(Artifact artifact)
        {
            Document2 document = this.hetc().fldt();
            Page pageForAppending = artifact.haub().havm();
            if (pageForAppending != null)
            {
                // The MCID is one past ajwv's count for the page contents. For example, a count of
                // 4 gives MCID 5.
                int mCID = ContentCounter.ajwv(pageForAppending.Contents) + 1;
                artifact.hauf().__nc134a8f52edd09f0ef181f7a("MCID", (IPdfNode)PdfObjectFactory.euvw(mCID));
                MCRElement mCRElement = StructureElementFactory.akjq(document, mCID, pageForAppending);
                this.AppendChild(mCRElement, true);
                return mCRElement;
            }
            // Returns null when the artifact has no page to append to.
            return null;
        }

        /// <summary>Tags the specified annotation.</summary>
        /// <param name="annotation">The annotation.</param>
        /// <returns>OBJRElement.</returns>
        public override OBJRElement Tag(DraneZo.Annotations.Annotation annotation)
        {
            Document2 document = this.hetc().fldt();
            StructTreeRootElement structTreeRootElement = document.arwe();
            Page page = annotation.habi();
            // The number comes from heuw() for this element's node, not for the annotation.
            int num = structTreeRootElement.heuw(this.hetc().fldw());
            annotation.haba().__nc134a8f52edd09f0ef181f7a("StructParent", (IPdfNode)new PdfNumber((double)num));
            OBJRElement oBJRElement = StructureElementFactory.akjr(document, null);
            oBJRElement.hetc().fldx().__nc134a8f52edd09f0ef181f7a("Pg", (IPdfNode)page.hfzh);
            oBJRElement.hetc().fldx().__nc134a8f52edd09f0ef181f7a("Obj", (IPdfNode)annotation.haaz());
            AppendChild(oBJRElement, true);
            return oBJRElement;
        }

        /// <summary>Returns the string representation</summary>
        public override string ToString()
        {
            return string.Format("Type: {0}, Id: {1}, Element: {2}", this.StructureType, this.GetStoredTag(), base.ToString());
        }
    }
}
