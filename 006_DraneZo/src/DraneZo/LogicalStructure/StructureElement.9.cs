using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents structure element on the <see cref="Page"/>.
    /// </summary>
    public abstract class StructureElement : Element
    {
        #region Fields

        /// <summary>
        /// The standard type fixed at construction. SetTag changes only /S and the role map, never
        /// this value.
        /// </summary>
        private readonly StructureTypeStandard _structureType;
        private readonly StructureAttributeCollection _attributes;
        private AttributeOwnerStandard _defaultAttributeOwner;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureElement"/> class.
        /// </summary>
        /// <param name="document">Document.</param>
        /// <param name="structureType">Structure type.</param>
        /// <param name="parentStructureElement">Parent structure element.</param>
        /// <param name="defaultAttributeOwner">Default attribute owner (see <see cref="AttributeOwnerStandard"/>), that will be used for attribute
        ///  manipulation (set and get methods) where owner is not specified.</param>
        internal StructureElement(DocumentContext document, StructureTypeStandard structureType,
            IPdfObject parentStructureElement, AttributeOwnerStandard defaultAttributeOwner = null) : base(
            document, new NameObject("StructElem"), parentStructureElement)
        {
            // A null owner falls back to Layout, so attribute calls without an owner always have
            // one.
            _defaultAttributeOwner = defaultAttributeOwner == null
                ? AttributeOwnerStandard.Layout
                : defaultAttributeOwner;
            _structureType = structureType;
            SetTypeName(new NameObject(_structureType.Tag));

            // When the dictionary has entries, /A is always written back. An element that had no
            // /A, or had a single dictionary, therefore gets an indirect array just by being
            // constructed. Without entries, Attributes is null.
            if (GetDictionary().GetEntries() != null)
            {
                if (GetDictionary().GetEntries().Contains("A"))
                {
                    _attributes = new StructureAttributeCollection(GetDictionary().GetEntries()["A"], this);
                }
                else
                {
                    _attributes = new StructureAttributeCollection(null, this);
                }

                GetDictionary().GetEntries().Add("A", _attributes.GetAttributeMap());

            }
            else
            {
                _attributes = null;
            }
        }

        /// <summary>
        /// Gets attribute owner, that is used for get and set attribute method,
        /// when owner is not specified.
        /// </summary>
        public AttributeOwnerStandard DefaultAttributeOwner { get { return this._defaultAttributeOwner; } }

        /// <summary>
        /// Gets set of attributes for structure element.
        /// </summary>
        public StructureAttributeCollection Attributes { get { return this._attributes; } }
        /// <summary>
        /// Gets type of structure element.
        /// </summary>
        public StructureTypeStandard StructureType { get { return this._structureType; } }

        /// <summary>
        /// Holds the standard tag, or the custom tag after SetTag.
        /// </summary>
        internal INamedValue2 GetTypeName() { return GetDictionary().GetName("S"); }

        internal void SetTypeName(INamedValue2 value) { GetDictionary().SetName("S", value); }

        /// <summary>
        /// Gets structure element identifier.
        /// </summary>
        public string ID
        {
            get { return GetDictionary().GetString("ID"); }
        }

        /// <summary>
        /// Gets or sets structure element title.
        /// </summary>
        public string Title
        {
            get { return GetDictionary().GetString("T"); }
            set { GetDictionary().SetString("T", value); }
        }

        /// <summary>
        /// Gets or sets structure element language.
        /// </summary>
        public string Language
        {
            get { return GetDictionary().GetString("Lang"); }
            set { GetDictionary().SetString("Lang", value); }
        }

        /// <summary>
        /// Gets or sets structure element alternative text.
        /// </summary>
        public string AlternativeText
        {
            get { return GetDictionary().GetString("Alt"); }
            set { GetDictionary().SetString("Alt", value); }
        }

        /// <summary>
        /// Gets or sets structure element expansion text.
        /// </summary>
        public string ExpansionText
        {
            get { return GetDictionary().GetString("E"); }
            set { GetDictionary().SetString("E", value); }
        }

        /// <summary>
        /// Gets or sets structure element actual text.
        /// </summary>
        public string ActualText
        {
            get { return GetDictionary().GetString("ActualText"); }
            set { GetDictionary().SetString("ActualText", value); }
        }

        internal IContentElement GetElementReference() { return GetDictionary().GetContentElement("Pg"); }

        internal void SetElementReference(IContentElement value) { GetDictionary().SetContentElement("Pg", value); }

        /// <summary>
        /// Gets page, one where current structure element is placed.
        /// </summary>
        public Page Page
        {
            get
            {
                if (GetDictionary().GetContext() != null && (GetDictionary().GetContext().GetCatalog() != null))
                {
                    // The page is found through /Pg. Without a context or catalog the result is
                    // null.
                    return GetDictionary().GetContext().GetCatalog().Pages.FindPage(GetElementReference());
                }
                
                return null;
            }
        }

        /// <summary>
        /// Keeps /P in step with the parent: it points to the parent's object, or is removed when
        /// the parent is null.
        /// </summary>
        internal override void OnParentChanged(Element parent)
        {
            base.OnParentChanged(parent);
            if (parent != null)
            {
                GetDictionary().GetEntries().Add("P", (IPdfObject)parent.GetDictionary().GetContentObject());
            }
            else
            {
                GetDictionary().GetEntries().Remove("P");
            }
        }

        /// <summary>
        /// Change parent element.
        /// </summary>
        /// <param name="newParentElement">Destination parent element.</param>
        /// <param name="checkIfParentCanBeChanged">True to check that new parent can contain this element, otherwise false. True by default.</param>
        /// <exception cref="TaggedException">Thrown "checkIfParentCanBeChanged" is true and <paramref name="newParentElement"/> can not contains this element.</exception>
        public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
        {

            // Validation runs before anything is detached, so a rejected move leaves the tree
            // unchanged. newParentElement must not be null because it is dereferenced below.
            if (checkIfParentCanBeChanged)
            {
                if (!newParentElement.IsAllowedChild(this))
                    throw new TaggedException(TaggedErrorMessage.ElementCannotHaveParent.Format(new string[] { ToString(), newParentElement.ToString() }));
            }

            if (ParentElement != null)
                ParentElement.ChildElements.Remove(this, true);

            // Clearing first drops the old /P, so the element never keeps its previous parent's
            // link.
            OnParentChanged(null);

            OnParentChanged(newParentElement);

            newParentElement.ChildElements.Add(this, true);

        }


        /// <summary>
        /// Remove element and all it's child objects.
        /// </summary>
        public void Remove()
        {
            // Children are not moved, so the check flag has no effect here.
            removeAndMoveItsChildObjectsToItsParent(false, true);
        }

        /// <summary>
        /// Remove this element and moves it's child objects to its parent.
        /// </summary>
        /// 
        /// <param name="checkIfChildObjectsCanBeMovedToParent">True to check that early saved child objects can be saved to parent after deletion of this element, otherwise false. True by default.</param>
        /// <exception cref="ArgumentException"><see cref="ParentElement"/> is <c>null</c>.</exception>
        /// <exception cref="TaggedException">Thrown "checkIfParentCanBeChanged" is true and <see cref="ParentElement"/> can not contains some of child objects.</exception>
        public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
        {
            removeAndMoveItsChildObjectsToItsParent(true, checkIfChildObjectsCanBeMovedToParent);
        }


        private void removeAndMoveItsChildObjectsToItsParent(bool childObjectsMoveToParent,
            bool checkIfChildObjectsCanBeMovedToParent)
        {
            if (childObjectsMoveToParent)
            {
                if (ParentElement == null)
                    throw new ArgumentException("'ParentElement' property is null.");
                if (ParentElement.ChildElements == null)
                    throw new ArgumentException("'ParentElement.ChildElements' property is null.");
            }

            // Every child is checked before anything is removed, so one disallowed child aborts
            // with the tree intact.
            if (childObjectsMoveToParent && checkIfChildObjectsCanBeMovedToParent)
            {
                if (ChildElements == null)
                    throw new ArgumentException("'ChildElements' property is null.");

                Element child;
                foreach (Element item in ChildElements)
                {
                    child = item;
                    if (!ParentElement.IsAllowedChild(child))
                        throw new TaggedException(TaggedErrorMessage.ElementCannotHaveParent.Format(new string[] { child.ToString(), ToString() }));
                }
            }


            // The slot this element occupied in its parent, or -1 when there is no parent.
            int index = -1;
            if (ParentElement != null)
            {
                if (ParentElement.ChildElements != null)
                    index = ParentElement.ChildElements.Remove(this, true);
            }

            Element item1;
            if (ChildElements != null)
            {
                // Walking backwards and inserting each child at the same index keeps their order.
                // With children A, B, C and index 2, inserting C, then B, then A at 2 leaves A, B,
                // C at positions 2 to 4. When the children are not moved, they only lose their
                // parent link.
                for (int i = ChildElements.Count - 1; i >= 0; i--)
                {
                    item1 = ChildElements[i];
                    item1.OnParentChanged(null);
                    if (childObjectsMoveToParent)
                    {
                        ParentElement.InsertChild(item1, index, checkIfChildObjectsCanBeMovedToParent);
                        item1.OnParentChanged(ParentElement);
                    }
                }
            }

            // The element's own object is removed last, after its children have been detached or
            // rehomed.
            IContentElement element = GetDictionary().GetContentObject();
            element.GetNamespace().RemoveObject(element);

        }

        /// <summary>
        /// Generates ID for this element and sets it.
        /// </summary>
        public void GenerateId()
        {
            // Guid.ToString() gives the 36-character hyphenated form, e.g. 8-4-4-4-12 hex digits.
            Guid guid = Guid.NewGuid();
            string id = guid.ToString();
            SetId(id);
        }

        /// <summary>
        /// Sets id for structure element.
        /// </summary>
        /// <param name="id">New value of id. Id can not be equal to 'null' or empty.</param>
        /// <exception cref="TaggedException"><paramref name="id" /> is <c>null</c> or empty.</exception>
        /// <exception cref="TaggedException">Already contains element with specified <paramref name="id" />.</exception>
        public void SetId(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new TaggedException(TaggedErrorMessage.ElementIdIsNullOrEmpty);
            }

            // Only the first node of the ID tree is read or written here.
            IdTree idTree = GetTaggedContent().StructTreeRootElement.GetIdTree();

            // Setting an element's current id again skips the duplicate check and just
            // re-registers it.
            if (ID != id)
            {
                List<NameTreeItem> structureElements =
                    idTree.GetNodes()[0].FindItems(new NameObject(id));
                if (structureElements != null)
                {
                    if (structureElements.Count > 0)
                    {
                        throw new TaggedException(TaggedErrorMessage.StructureElementWithSpecifiedIdAlreadyExists, id);
                    }
                }
            }

            // The old id is removed first, so the ID tree never holds two entries for this
            // element.
            ClearId();

            idTree.GetNodes()[0].AddItem(new PdfString(GetDocument(), id), GetDictionary().GetIndirectObject());
            GetDictionary().SetString("ID", id);
        }

        /// <summary>
        /// Clears element id. 
        /// </summary>
        public void ClearId()
        {
            // With no current id, this is a no-op and the ID tree is not touched.
            var id = ID;
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            GetTaggedContent().StructTreeRootElement.GetIdTree().GetNodes()[0].RemoveItem(new NameObject(id));
            GetDictionary().GetEntries().Remove("ID");
        }

        /// <summary>
        /// Sets structure element tag.
        /// </summary>
        /// <param name="newTag">Tag value. This value must not be a standard structure type.</param>
        /// <exception cref="TaggedException">Thrown when <paramref name="newTag" /> is a standard structure type.</exception>
        /// <exception cref="TaggedException">Tag already contains in document's RoleMap with other value.</exception>
        public void SetTag(string newTag)
        {
            // A successful cast means newTag names a standard type and is rejected. Only
            // InvalidCastException is caught, so the TaggedException still escapes.
            try
            {
                StructureTypeStandard structType = (StructureTypeStandard) newTag;
                throw new TaggedException(TaggedErrorMessage.TagNotSupported.Format(new string[] { structType.ToString() }));
            }
            catch (InvalidCastException)
            {
            }

            ISymbolMap roleMapDict = GetDictionary().GetContext().GetStructTreeRoot().GetRoleMap();
            // An existing role map entry is accepted only when it already maps to this element's
            // standard tag, so repeating SetTag with the same tag is allowed.
            if (roleMapDict.Contains(newTag))
            {
                if (PdfConvert.ToText(roleMapDict[newTag], null) != _structureType.Tag)
                {
                    throw new TaggedException(TaggedErrorMessage.TagAlreadyInRoleMap.Format(new string[] { newTag, PdfConvert.ToText(roleMapDict[newTag], null) }));
                }
            }

            // The role map sends the custom tag to the standard one, and /S then carries the
            // custom tag.
            roleMapDict.Set(newTag, (IPdfObject)new NameObject(_structureType.Tag));
            SetTypeName(new NameObject(newTag));
        }

        /// <summary>
        /// Only structure elements are checked against the type's rules. Marked content and object
        /// references are always allowed.
        /// </summary>
        internal override bool IsAllowedChild(Element element)
        {
            if (element is StructureElement)
                return this._structureType.CanContainAsChild((element as StructureElement).StructureType);
            return true;
        }

        /// <summary>
        /// Adds tag to structure element to attach MCR (marked content reference) to the structure element in the Structure Tree.
        /// </summary>
        /// <param name="bdc">Tagged operator.</param>
        /// <returns>Returns MCR (marked content reference) element added to structure element.</returns>
        public override MCRElement Tag(DraneZo.Operators.BDC bdc)
        {
            // If the BDC's resources belong to neither a page nor a form, nothing changes and null
            // is returned.
            var documentContext = GetDictionary().GetContext();
            int mcid = 0;
            MCRElement mcrElement = null;
            OperatorCollection contents = null;
            Page page = bdc.Resources.Owner as Page;
            if (page != null)
            {
                // An MCID already on the operator is reused; otherwise the next free MCID on the
                // page is taken.
                mcid = bdc.Properties.MCID ?? documentContext.GetNextAvailableMcidOnPage(page);
                mcrElement = MarkedContentFactory.CreateMcrElement(documentContext, mcid, page);
                contents = page.Contents;
            }

            var form = bdc.Resources.Owner as XForm;
            if (form != null)
            {
                // A form's MCID must exceed both the next free form MCID and the marked content
                // already in the form. For example, next free 3 and 5 marked sequences give 6.
                mcid = bdc.Properties.MCID ?? Math.Max(documentContext.GetNextAvailableMcidOnXForm(),
                        ContentUtils.CountMarkedContent(bdc.Resources) + 1);
                mcrElement = MarkedContentFactory.CreateMcrElement(documentContext, mcid, form);
                contents = form.Contents;
            }

            if (mcrElement != null)
            {
                // The operator is rewritten only when the MCID was assigned here, so content that
                // already carries its MCID stays untouched.
                if (bdc.Properties.MCID == null)
                {
                    resaveBdcOperator(contents, bdc, mcid);
                }
                AppendChild(mcrElement, true);
            }

            return mcrElement;
        }

        /// <summary>
        /// Swaps the BDC for a clone carrying the MCID and this element's tag, at the position
        /// where the original was found.
        /// </summary>
        private void resaveBdcOperator(OperatorCollection operators, DraneZo.Operators.BDC bdc, int mcid)
        {
            //Try to find index of BDC operator
            int index = 1;
            for (; index < operators.Count; index++)
            {
                if (operators[index] == bdc) break;
            }
            DraneZo.Operators.BDC newBdc = (DraneZo.Operators.BDC) bdc.Clone();
            newBdc.Properties.SetMcid(mcid);
            newBdc.Tag = _structureType.Tag;
            operators.Remove(bdc);
            operators.Insert(index, newBdc);
            // Cached data built from the old operators is dropped so it does not outlive the edit.
            operators.RemoveCachedData();
        }

        /// <summary>
        /// Adds tag to structure element to attach OBJR (object reference) to the structure element in the Structure Tree.
        /// </summary>
        /// <param name="form">XForm</param>
        /// <returns>Returns OBJR (object reference) element added to structure element.</returns>
        public override OBJRElement Tag(XForm form)
        {
            var documentContext = GetDictionary().GetContext();
            var structTreeRoot = documentContext.GetStructTreeRoot();

            // A form that is not owned by an annotation placed on a page cannot be referenced, so
            // null is returned with no changes made.
            if (form.GetOwnerReference() == null || form.GetOwnerReference().Annotation == null ||
                form.GetOwnerReference().Annotation.GetPageObject() == null)
                return null;

            var pageDict = form.GetOwnerReference().Annotation.GetPageObject();

            // An existing StructParent is kept; a new one is assigned only when absent.
            if (form.GetStructParent() == null)
                form.SetStructParent(structTreeRoot.GetNextAvailableStructParent(form.StreamObject));

            OBJRElement objrElement = MarkedContentFactory.CreateObjrElement(documentContext, null);

            objrElement.GetDictionary().GetEntries().Add("StmOwn", (IPdfObject)form.StreamObject);
            objrElement.GetDictionary().GetEntries().Add("Pg", (IPdfObject)pageDict);


            AppendChild(objrElement, true);
            return objrElement;
        }

        /// <summary>
        /// Adds tag to structure element to attach OBJR (object reference) to the structure element in the Structure Tree.
        /// </summary>
        /// <param name="image">XImage</param>
        /// <returns>Returns OBJR (object reference) element added to structure element.</returns>
        public override OBJRElement Tag(XImage image)
        {
            var documentContext = GetDictionary().GetContext();
            var structTreeRoot = documentContext.GetStructTreeRoot();

            // An image whose resource has no owning page yields null with no changes made.
            if (image.GetResource() == null || image.GetResource().GetOwner() == null ||
                image.GetResource().GetOwner().GetPageObject() == null)
                return null;

            var pageDict = image.GetResource().GetOwner().GetPageObject();


            var imageDict = image.GetStreamObject().GetNumber();

            // As with forms, an image's existing StructParent is never replaced.
            if (!imageDict.Contains("StructParent"))
            {
                int structParent = structTreeRoot.GetNextAvailableStructParent(image.GetStreamObject());
                imageDict.Add("StructParent", (IPdfObject)new NumberObject(structParent));
            }

            OBJRElement objrElement = MarkedContentFactory.CreateObjrElement(documentContext, null);

            objrElement.GetDictionary().GetEntries().Add("StmOwn", (IPdfObject)image.GetStreamObject());
            objrElement.GetDictionary().GetEntries().Add("Pg", (IPdfObject)pageDict);


            AppendChild(objrElement, true);
            return objrElement;
        }


        /// <summary>
        /// Adds tag to structure element to attach MCR (marked content reference) to the structure element in the Structure Tree to represent 
        /// content containing an artifact needing accessibility support.
        /// </summary>
        /// <param name="artifact">Tagged artifact.</param>
        /// <returns>Returns MCR (marked content reference) element added to structure element.</returns>
        public override MCRElement Tag(Artifact artifact)
        {
            DocumentContext document = GetDictionary().GetContext();
            Page page = artifact.GetOwner().GetParentPage();
            if (page != null)
            {
                // The MCID is one past the count of marked content on the page, so 4 marked
                // sequences give MCID 5. The artifact carries that MCID in its properties so the
                // MCR can match it.
                int mcid = ContentUtils.CountMarkedContent(page.Contents) + 1;
                artifact.GetProperties().Add("MCID", (IPdfObject)ColorSpaceFactory.CreateNumber(mcid));
                MCRElement mcrElement = MarkedContentFactory.CreateMcrElement(document, mcid, page);
                AppendChild(mcrElement, true);
                return mcrElement;
            }

            // An artifact without a parent page is not tagged.
            return null;
        }

        /// <summary>
        /// Adds tag to structure element to attach OBJR (object reference) to a link annotation in the Structure Tree
        /// </summary>
        /// <param name="annotation">Link annotation.</param>
        /// <returns>Returns OBJR (object reference) element added to structure element.</returns>
        public override OBJRElement Tag(Annotation annotation)
        {
            DocumentContext document = GetDictionary().GetContext();
            StructTreeRootElement structTreeRoot = document.GetStructTreeRoot();
            Page page = annotation.GetOwnerPage();
            if (page == null)
                return null;
            // A new StructParent is always assigned and written, replacing any value the
            // annotation already had.
            int structParent = structTreeRoot.GetNextAvailableStructParent(annotation.GetEngineObject());
            annotation.GetEngineDictionary().Add("StructParent", (IPdfObject)new NumberObject(structParent));
            OBJRElement objrElement = MarkedContentFactory.CreateObjrElement(document, null);
            objrElement.GetDictionary().GetEntries().Add("Pg", (IPdfObject)page.PageObject);
            objrElement.GetDictionary().GetEntries().Add("StmOwn", (IPdfObject)annotation.GetEngineObject());
            AppendChild(objrElement, true);
            return objrElement;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format("<StructureElement {0} [{1}]; {2}>", this.StructureType, this.GetTypeName(),
                base.ToString());
        }

    }
}
