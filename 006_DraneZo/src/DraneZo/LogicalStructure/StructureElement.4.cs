using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a base class for logical structure elements.
    /// </summary>
    public abstract class StructureElement : Element
    {
        private readonly StructureTypeStandard _structureElementType;
        private readonly StructureAttributeCollection _attributes;
        private AttributeOwnerStandard _defaultAttributeOwner;

        /// <summary>
        /// A null default owner falls back to Layout. The tag name is always overwritten with the
        /// standard type's tag when the element is constructed.
        /// </summary>
        internal StructureElement(TagContext context, StructureTypeStandard structureType, IDocumentNode2 node, AttributeOwnerStandard defaultAttributeOwner = null)
          : base(context, new PdfName(StringTable2.GetString2(-1500114475)), node)
        {
            _defaultAttributeOwner = defaultAttributeOwner == null ? AttributeOwnerStandard.Layout : defaultAttributeOwner;
            _structureElementType = structureType;
            this.SetTagName(new PdfName(this._structureElementType.Tag));
            // Attributes exist only when the node has an object dictionary; otherwise the
            // Attributes property is null.
            if (GetNodeDictionary().GetObjectDictionary() != null)
            {
                if (GetNodeDictionary().GetObjectDictionary().ContainsKey(StringTable2.GetString2(-1499679015)))
                    _attributes = new StructureAttributeCollection(GetNodeDictionary().GetObjectDictionary()[StringTable2.GetString2(-1499679015)], this);
                else
                    _attributes = new StructureAttributeCollection(null, this);
                // Written back because the collection may have created a new indirect array or
                // wrapped a single dictionary. The node must reference that normalized array.
                GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1499679015), this._attributes.GetAttributeDictionary());
            }
            else
                _attributes = null;
        }

        /// <summary>
        /// Gets the default owner of the attributes of this <see cref="StructureElement"/> object. Default value is <see cref="AttributeOwnerStandard.Layout"/>.
        /// </summary>
        public AttributeOwnerStandard DefaultAttributeOwner => this._defaultAttributeOwner;

        /// <summary>
        /// Gets a <see cref="StructureAttributeCollection"/> as attributes of this <see cref="StructureElement"/> object.
        /// </summary>
        public StructureAttributeCollection Attributes => this._attributes;

        /// <summary>
        /// Gets a <see cref="StructureTypeStandard"/> object, represents a structure element type (a <see cref="StructureElement"/> object property).
        /// </summary>
        public StructureTypeStandard StructureType => this._structureElementType;

        internal INamedValue GetTagName() => this.GetNodeDictionary().GetNamedValue(StringTable2.GetString2(-1499532315));

        internal void SetTagName(INamedValue tagName) => this.GetNodeDictionary().SetNamedValue(StringTable2.GetString2(-1499532315), tagName);

        /// <summary>
        /// Gets an identifier of this <see cref="StructureElement"/> object.
        /// </summary>
        public string ID
        {
            // There is no setter; the ID changes only through SetId, GenerateId or ClearId, which
            // keep the identifier tree in step.
            get => this.GetNodeDictionary().GetText(StringTable2.GetString2(-1499779546));
        }

        /// <summary>
        /// Gets or sets a <see cref="StructureElement"/> object's title that is represented by a string, containing the title.
        /// </summary>
        public string Title
        {
            get => this.GetNodeDictionary().GetText(StringTable2.GetString2(-1499532387));
            set => this.GetNodeDictionary().SetText(StringTable2.GetString2(-1499532387), value);
        }

        /// <summary>
        /// Gets or sets a natural language for text in this <see cref="StructureElement"/> object represented by the simple string.
        /// </summary>
        public string Language
        {
            get => this.GetNodeDictionary().GetText(StringTable2.GetString2(-1500173038));
            set => this.GetNodeDictionary().SetText(StringTable2.GetString2(-1500173038), value);
        }

        /// <summary>
        /// Gets or sets a text string, containing the alternative description of this <see cref="StructureElement"/> object.
        /// </summary>
        public string AlternativeText
        {
            get => this.GetNodeDictionary().GetText(StringTable2.GetString2(-1499684429));
            set => this.GetNodeDictionary().SetText(StringTable2.GetString2(-1499684429), value);
        }

        /// <summary>
        /// Gets or sets the expanded form of an acronym or an abbreviation, if this <see cref="StructureElement"/> object represents one.
        /// </summary>
        public string ExpansionText
        {
            get => this.GetNodeDictionary().GetText(StringTable2.GetString2(-1499532227));
            set => this.GetNodeDictionary().SetText(StringTable2.GetString2(-1499532227), value);
        }

        /// <summary>
        /// Gets or sets an exact replacement for all the text (and any other textual content) in this <see cref="StructureElement"/> object.
        /// </summary>
        public string ActualText
        {
            get => this.GetNodeDictionary().GetText(StringTable2.GetString2(-1500174662));
            set => this.GetNodeDictionary().SetText(StringTable2.GetString2(-1500174662), value);
        }

        internal IDrawingContext GetPageReference() => this.GetNodeDictionary().GetReferenceValue(StringTable2.GetString2(-1500114378));

        internal void SetPageReference(IDrawingContext pageReference) => this.GetNodeDictionary().SetReferenceValue(StringTable2.GetString2(-1500114378), pageReference);

        /// <summary>
        /// Gets a <see cref="Page"/> object on which this <see cref="StructureElement"/> object element is located.
        /// </summary>
        public Page Page
        {
            get
            {
                // Returns null when the node has no context or the context has no document.
                if (this.GetNodeDictionary().GetContext() != null && this.GetNodeDictionary().GetContext().GetDocument() != null)
                    return this.GetNodeDictionary().GetContext().GetDocument().Pages.GetPageByReference(this.GetPageReference());
                return null;
            }
        }

        /// <summary>
        /// Mirrors the parent link into the node dictionary as a reference to the parent's object,
        /// and removes that entry when the parent is null.
        /// </summary>
        internal override void SetParent(Element value)
        {
            base.SetParent(value);
            if (value != null)
                this.GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1499678746), (IDocumentNode2)value.GetNodeDictionary().GetSelfReference());
            else
                this.GetNodeDictionary().GetObjectDictionary().Remove(StringTable2.GetString2(-1499678746));
        }

        /// <summary>
        /// Changes the parent element of this <see cref="StructureElement"/> object.
        /// </summary>
        /// <param name="newParentElement">A new parent <see cref="StructureElement"/> object for this <see cref="StructureElement"/> object.</param>
        /// <param name="checkIfParentCanBeChanged">Checks if the parent element of this <see cref="StructureElement"/> object can be changed. Default is true.</param>
        public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
        {
            // The check runs before anything is detached, so a rejected move leaves the tree
            // unchanged.
            if (checkIfParentCanBeChanged && !newParentElement.CanHaveChild(this))
                throw new TaggedException(TaggedErrorMessage.ChangingElementCanNotBeParentException.Append(new string[] { this.ToString(), newParentElement.ToString() }));
            if (ParentElement != null)
                this.ParentElement.ChildElements.Remove(this, true);
            // The order is: leave the old parent's list, clear the stored link, store the new
            // link, then join the new parent's list.
            this.SetParent(null);
            this.SetParent(newParentElement);
            newParentElement.ChildElements.Add(this, true);
        }

        /// <summary>
        /// Removes this <see cref="StructureElement"/> object and, possibly, its child objects.
        /// </summary>
        /// <remarks>This method can cause a broken structure tree.</remarks>
        public void Remove() => this.RemoveStructElem(false, true);

        /// <summary>
        /// Removes this <see cref="StructureElement"/> object, and moves its child objects to its parent by replacing this <see cref="StructureElement"/> object in its parent child objects list.
        /// </summary>
        /// <param name="checkIfChildObjectsCanBeMovedToParent">Checks if the child elements of the structure element can be moved to its parent <see cref="StructureElement"/> object.</param>
        public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true) => this.RemoveStructElem(true, checkIfChildObjectsCanBeMovedToParent);

        /// <summary>
        /// When children are moved, the parent and its child list must exist. With checking on,
        /// every child is validated before any change, so a failure leaves the tree intact.
        /// Remove() passes false for moving, so the children are only detached and the check flag
        /// has no effect. The element's own object is deleted last, after all links are cut.
        /// </summary>
        private void RemoveStructElem(bool moveChildObjects, bool checkIfChildObjectsCanBeMovedToParent)
        {
            Element current;
            if (moveChildObjects)
            {
                if (ParentElement == null)
                    throw new ArgumentException(StringTable2.GetString2(-1500493387));
                if (ParentElement.ChildElements == null)
                    throw new ArgumentException(StringTable2.GetString2(-1500493488));
            }
            if (moveChildObjects && checkIfChildObjectsCanBeMovedToParent)
            {
                if (ChildElements == null)
                    throw new ArgumentException(StringTable2.GetString2(-1500493459));
                foreach (Element childElement in ChildElements)
                {
                    current = childElement;
                    if (!ParentElement.CanHaveChild(current))
                        throw new TaggedException(TaggedErrorMessage.ChangingElementCanNotBeParentException.Append(new string[] { current.ToString(), this.ToString() }));
                }
            }
            // Stays -1 when there is no parent. In that case moving is impossible because the
            // earlier checks have already thrown.
            int idx = -1;
            if (ParentElement != null && ParentElement.ChildElements != null)
                idx = ParentElement.ChildElements.Remove(this, true);
            if (ChildElements != null)
            {
                // Iterates from last to first, inserting each child at the removed element's
                // index, so the original order is kept. For example, with parent [A, this, B] and
                // children [c1, c2], idx is 1. Inserting c2 gives [A, c2, B], then inserting c1
                // gives [A, c1, c2, B].
                for (int index = ChildElements.Count - 1; index >= 0; --index)
                {
                    current = ChildElements[index];
                    // Cleared first so that no child keeps a stored parent reference to the
                    // element being removed.
                    current.SetParent(null);
                    if (moveChildObjects)
                    {
                        ParentElement.InsertChild(current, idx, checkIfChildObjectsCanBeMovedToParent);
                        current.SetParent(ParentElement);
                    }
                }
            }
            IDrawingContext selfReference = this.GetNodeDictionary().GetSelfReference();
            selfReference.GetParent().RemoveObject(selfReference);
        }

        /// <summary>
        /// Generates a unique value for <see cref="ID"/> of this <see cref="StructureElement"/> object.
        /// </summary>
        public void GenerateId()
        {
            // Guid.ToString() produces 32 hex digits in five hyphen-separated groups, 36
            // characters in all. The value still passes through SetId's duplicate check.
            Guid guid = Guid.NewGuid();
            string id = guid.ToString();
            SetId(id);
        }

        /// <summary>
        /// Sets a value for <see cref="ID"/> of this <see cref="StructureElement"/> object.
        /// </summary>
        /// <param name="id">A value which will be set to the <see cref="StructureElement"/> object <see cref="ID"/>. The <see cref="ID"/> must be unique.</param>
        public void SetId(string id)
        {
            // Null and empty identifiers are rejected.
            if (string.IsNullOrEmpty(id))
                throw new TaggedException(TaggedErrorMessage.IdIsNotSet, Array.Empty<string>());
            ParentTreeRoot idTree = GetTaggedContent().StructTreeRootElement.GetParentTreeRoot();
            // The duplicate search is skipped when the id equals the current one, so setting the
            // same id again succeeds. Only the first node of the tree is searched.
            if (ID != id)
            {
                List<ParentTreeEntry> entries = idTree.GetNodes()[0].FindEntries(new PdfName(id));
                if (entries != null && entries.Count > 0)
                    throw new TaggedException(TaggedErrorMessage.IdAlreadyExist, new string[] { id });
            }
            // Removes the previous entry before adding the new one, so the element has at most one
            // identifier entry.
            ClearId();
            idTree.GetNodes()[0].AddEntry(new AlternateTextObject(GetTagContext(), id), this.GetNodeDictionary().GetIndirectObject());
            this.GetNodeDictionary().SetText(StringTable2.GetString2(-1499779546), id);
        }

        /// <summary>
        /// Clears the identifier for this <see cref="StructureElement"/> object.
        /// </summary>
        public void ClearId()
        {
            string id = this.ID;
            // Does nothing when no identifier is set.
            if (string.IsNullOrEmpty(id))
                return;
            this.GetTaggedContent().StructTreeRootElement.GetParentTreeRoot().GetNodes()[0].RemoveEntry(new PdfName(id));
            this.GetNodeDictionary().GetObjectDictionary().Remove(StringTable2.GetString2(-1499779546));
        }

        /// <summary>
        /// Sets a specified tag to this <see cref="StructureElement"/> object.
        /// </summary>
        /// <param name="newTag">A specified new tag.</param>
        public void SetTag(string newTag)
        {
            // A successful cast means the tag is a standard type, which is rejected.
            // InvalidCastException marks a custom tag, which is the accepted case. The
            // TaggedException thrown here is not caught by this handler.
            try
            {
                StructureTypeStandard structureTypeStandard = (StructureTypeStandard)newTag;
                throw new TaggedException(TaggedErrorMessage.StructureTagIsStandard.Append(new string[] { structureTypeStandard.ToString() }));
            }
            catch (InvalidCastException)
            {
            }
            IObjectDictionary roleMap = GetNodeDictionary().GetContext().GetStructTreeRootElement().GetRoleMap();
            // A custom tag already mapped to a different standard type throws. A mapping to this
            // element's own type is allowed.
            if (roleMap.ContainsKey(newTag) && ContentPlacer.ToNameString(roleMap[newTag], null) != this._structureElementType.Tag)
                throw new TaggedException(TaggedErrorMessage.ElementAlreadyExists.Append(new string[] { newTag, ContentPlacer.ToNameString(roleMap[newTag], null) }));
            roleMap.Add(newTag, new PdfName(this._structureElementType.Tag));
            this.SetTagName(new PdfName(newTag));
        }

        /// <summary>
        /// Elements that are not structure elements are always accepted. Structure elements are
        /// accepted only if this type can be their parent.
        /// </summary>
        internal override bool CanHaveChild(Element element) =>
            !(element is StructureElement) || this._structureElementType.CanBeParent((element as StructureElement).StructureType);

        /// <inheritdoc />
        public override MCRElement Tag(BDC bdc)
        {
            TagContext context = GetNodeDictionary().GetContext();
            int structureElementObjectReference = 0;
            OperatorCollection contents = null;
            MCRElement mcrElement = null;
            // An MCID already in the properties is reused. On a page, the next MCID comes from the
            // context. In a form, the MCID is the larger of the last used MCID and the form's
            // highest plus one; for example, last used 4 and form max 7 give 8. Any other owner
            // returns null with nothing changed.
            switch (bdc.OwnerCollection.Owner)
            {
                case Page page:
                    structureElementObjectReference = bdc.Properties?.MCID ?? context.GetNextMcid(page);
                    mcrElement = MarkedContentFactory.CreateMcrElement(context, structureElementObjectReference, page);
                    contents = page.Contents;
                    break;
                case XForm form:
                    structureElementObjectReference = bdc.Properties?.MCID ?? Math.Max(context.GetLastUsedMcid(), AlternateTextHelper.GetMaxMcid(bdc.OwnerCollection) + 1);
                    mcrElement = MarkedContentFactory.CreateMcrElement(context, structureElementObjectReference, form);
                    contents = form.Contents;
                    break;
            }
            
            if (mcrElement == null) return null;
            // Content is rewritten only when a new MCID was assigned.
            if (bdc.Properties?.MCID == null)
            {
                ApplyMarkedContentId(contents, bdc, structureElementObjectReference);
            }
            AppendChild(mcrElement, true);
            return mcrElement;
        }

        /// <summary>
        /// If the BDC has a property dictionary, it is edited in place. Otherwise, a copy with
        /// properties replaces it at the same position and the contents are regenerated. Either way
        /// the tag becomes the standard type's tag.
        /// </summary>
        private void ApplyMarkedContentId(OperatorCollection contents, BDC bdc, int mcid)
        {
            if (bdc.HasPropertyDictionary())
            {
                bdc.Properties.SetMcid(mcid);
                bdc.Tag = _structureElementType.Tag;
                return;
            }

            var mcrBDC = (BDC)bdc.CreateWithProperties();
            mcrBDC.Properties.SetMcid(mcid);
            mcrBDC.Tag = _structureElementType.Tag;

            contents.Remove(bdc);
            contents.Insert(bdc.Index, mcrBDC);
            contents.UpdateContents();
        }

        /// <inheritdoc />
        public override OBJRElement Tag(XForm form)
        {
            TagContext context = GetNodeDictionary().GetContext();
            StructTreeRootElement structTreeRoot = context.GetStructTreeRootElement();
            // Returns null unless the form belongs to resources that are tied to a page.
            if (form.GetOwningCollection() == null || (form.GetOwningCollection().OwnerResources == null || form.GetOwningCollection().OwnerResources.GetPageReference() == null))
                return null;
            IDrawingContext pageReference = form.GetOwningCollection().OwnerResources.GetPageReference();
            // A parent entry is added only when the form has none, so tagging again reuses the
            // existing number.
            if (!form.GetStructParent().HasValue)
                form.SetStructParent(new int?(structTreeRoot.AddStructParent(form.ObjectNode)));
            OBJRElement OBJRElement = MarkedContentFactory.CreateObjrElement(context, null);
            OBJRElement.GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1500482643), (IDocumentNode2)form.ObjectNode);
            OBJRElement.GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1500114378), (IDocumentNode2)pageReference);
            AppendChild(OBJRElement, true);
            return OBJRElement;
        }

        /// <inheritdoc />
        public override OBJRElement Tag(XImage image)
        {
            TagContext context = GetNodeDictionary().GetContext();
            StructTreeRootElement structTreeRoot = context.GetStructTreeRootElement();
            // Returns null unless the image belongs to resources that are tied to a page.
            if (image.GetOwningCollection() == null || (image.GetOwningCollection().GetOwnerResources() == null || image.GetOwningCollection().GetOwnerResources().GetPageReference() == null))
                return null;
            IDrawingContext pageReference = image.GetOwningCollection().GetOwnerResources().GetPageReference();
            IObjectDictionary imageDictionary = image.GetImageResource().GetCollection();
            // The number from AddStructParent is stored only when the key is absent, so tagging
            // again does not add a second parent-tree entry.
            if (!imageDictionary.ContainsKey(StringTable2.GetString2(-1500233775)))
            {
                int num = structTreeRoot.AddStructParent(image.GetImageResource());
                imageDictionary.Set(StringTable2.GetString2(-1500233775), new PdfNumberObject((double)num));
            }
            OBJRElement OBJRElement = MarkedContentFactory.CreateObjrElement(context, null);
            OBJRElement.GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1500482643), (IDocumentNode2)image.GetImageResource());
            OBJRElement.GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1500114378), (IDocumentNode2)pageReference);
            AppendChild(OBJRElement, true);
            return OBJRElement;
        }

        /// <inheritdoc />
        public override MCRElement Tag(Artifact artifact)
        {
            TagContext context = GetNodeDictionary().GetContext();
            Page page = artifact.GetOwner().GetPage();
            // The MCID is the page's highest plus one; for example, a highest MCID of 5 gives 6.
            // Returns null when the artifact is not on a page.
            if (page != null)
            {
                int num = AlternateTextHelper.GetMaxMcid(page.Contents) + 1;
                artifact.GetPropertiesDictionary().Set(StringTable2.GetString2(-1500174353), (IDocumentNode2)PdfObjectFactory.CreateNumber(num));
                MCRElement mcrElement = MarkedContentFactory.CreateMcrElement(context, num, page);
                AppendChild(mcrElement, true);
                return mcrElement;
            }
            return null;
        }

        /// <inheritdoc />
        public override OBJRElement Tag(Annotation annotation)
        {
            TagContext context = GetNodeDictionary().GetContext();
            StructTreeRootElement structTreeRoot = context.GetStructTreeRootElement();
            Page page = annotation.GetPage();
            // The entry registered is this element's own reference. Each call adds a new entry and
            // overwrites the annotation's number.
            int num = structTreeRoot.AddStructParent(GetNodeDictionary().GetSelfReference());
            annotation.GetDictionary().Set(StringTable2.GetString2(-1500233775), new PdfNumberObject((double)num));
            OBJRElement OBJRElement = MarkedContentFactory.CreateObjrElement(context, null);
            OBJRElement.GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1500114378), (IDocumentNode2)page.ObjectReference);
            OBJRElement.GetNodeDictionary().GetObjectDictionary().Set(StringTable2.GetString2(-1500482643), (IDocumentNode2)annotation.GetObject());
            AppendChild(OBJRElement, true);
            return OBJRElement;
        }

        public override string ToString()
        {
            // The format receives, in order, the structure type, the tag name and the base string.
            string format = StringTable2.GetString2(-1500493560);
            return string.Format(format, (object)this.StructureType, (object)GetTagName(), base.ToString());
        }
    }
}
