/*
 * Wraps a dictionary-backed node of a tagged document's logical structure tree as an element with
 * a fixed standard structure type, an attribute collection and string properties that are read
 * from and written straight to that dictionary. The constructor records the type's tag and binds
 * or creates the attribute collection inside the dictionary. Parent changes and removals update
 * both the element tree (ParentElement and ChildElements) and a dictionary entry that points at
 * the parent's reference node. Identifiers are mirrored in the first names collection of the
 * structure tree root's ID structure, so SetId and ClearId keep the two in step. The Tag overloads
 * attach marked-content or object references as child elements, filling in MCIDs or parent-tree
 * indices where they are missing.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;
using DraneZo.Annotations;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents the logical structure element.
    /// </summary>
    public abstract class StructureElement : Element
    {
        /// <summary>
        /// Fixed at construction; its Tag is written by the constructor, is what SetTag maps custom
        /// role names to, and drives IsValidChild.
        /// </summary>
        private readonly StructureTypeStandard structureType;
        /// <summary>
        /// Null when the dictionary has no property dictionary at construction, in which case
        /// Attributes also returns null.
        /// </summary>
        private readonly StructureAttributeCollection attrCollection;
        /// <summary>
        /// Never null after construction, because a missing owner falls back to
        /// AttributeOwnerStandard.Layout.
        /// </summary>
        private AttributeOwnerStandard defaultAO;

        /// <summary>
        /// The base element receives a fixed type name from the string table, and the optional
        /// default attribute owner may be omitted.
        /// </summary>
        internal StructureElement(ElementContainer container, StructureTypeStandard structureType, IDomNode node, AttributeOwnerStandard defaultAttributeOwner = null)
            : base(container, new PdfName(StringTable2.GetString2(2121601141)), node)
        {
            this.defaultAO = defaultAttributeOwner == null ? AttributeOwnerStandard.Layout : defaultAttributeOwner;

            this.structureType = structureType;
            // Stores the standard type's tag under the same key that GetParentReference reads;
            // SetTag can later overwrite it with a custom role name.
            SetParentReference(new PdfName(this.structureType.Tag));

            // Without a property dictionary there is nowhere to keep attributes, so the collection
            // is left null rather than created.
            if (GetDictionary().GetProperties() != null)
            {
                if (GetDictionary().GetProperties().ContainsKey(StringTable2.GetString2(2122285558)))
                {
                    // An existing entry is wrapped so that attributes already in the document are
                    // kept; otherwise an empty collection is created.
                    this.attrCollection = new StructureAttributeCollection(GetDictionary().GetProperties()[StringTable2.GetString2(2122285558)], this);
                }
                else
                {
                    this.attrCollection = new StructureAttributeCollection(this);
                }

                // Writing the container back ensures the dictionary holds the collection's
                // container even when the collection was just created.
                GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2122285558), this.attrCollection.GetContainer());
            }
            else
            {
                this.attrCollection = null;
            }
        }

        /// <summary>
        /// Gets default attribute owner.
        /// </summary>
        public AttributeOwnerStandard DefaultAttributeOwner
        {
            get { return this.defaultAO; }
        }

        /// <summary>
        /// Gets attribute collection.
        /// </summary>
        public StructureAttributeCollection Attributes
        {
            get { return this.attrCollection; }
        }

        /// <summary>
        /// Gets structure type.
        /// </summary>
        public StructureTypeStandard StructureType
        {
            get { return this.structureType; }
        }

        /// <summary>
        /// Returns the tag value written by SetParentReference, that is, the standard tag from
        /// construction or the name set by SetTag. ToString uses it.
        /// </summary>
        internal ITextValue2 GetParentReference()
        {
            return GetDictionary().GetTextValue(StringTable2.GetString2(2122171095));
        }

        internal void SetParentReference(ITextValue2 value)
        {
            GetDictionary().SetTextValue(StringTable2.GetString2(2122171095), value);
        }

        /// <summary>
        /// Gets identifier of the structure element.
        /// </summary>
        public string ID
        {
            get
            {
                // There is no setter, because changing the identifier must also update the ID
                // structure; SetId and ClearId do both.
                return GetDictionary().GetString(StringTable2.GetString2(2121820200));
            }
        }

        /// <summary>
        /// Gets or sets title.
        /// </summary>
        public string Title
        {
            get
            {
                return GetDictionary().GetString(StringTable2.GetString2(2122171103));
            }

            set
            {
                GetDictionary().SetString(StringTable2.GetString2(2122171103), value);
            }
        }

        /// <summary>
        /// Gets or sets language.
        /// </summary>
        public string Language
        {
            get
            {
                return GetDictionary().GetString(StringTable2.GetString2(2121683984));
            }

            set
            {
                GetDictionary().SetString(StringTable2.GetString2(2121683984), value);
            }
        }

        /// <summary>
        /// Gets or sets alternative text.
        /// </summary>
        public string AlternativeText
        {
            get
            {
                return GetDictionary().GetString(StringTable2.GetString2(2122290944));
            }

            set
            {
                GetDictionary().SetString(StringTable2.GetString2(2122290944), value);
            }
        }

        /// <summary>
        /// Gets or sets expansion text - text that should be used instead of abbreviation.
        /// </summary>
        public string ExpansionText
        {
            get
            {
                return GetDictionary().GetString(StringTable2.GetString2(2122171071));
            }

            set
            {
                GetDictionary().SetString(StringTable2.GetString2(2122171071), value);
            }
        }

        /// <summary>
        /// Gets or sets actual text - text where abbreviations are replaced with their unabbreviated forms.
        /// </summary>
        public string ActualText
        {
            get
            {
                return GetDictionary().GetString(StringTable2.GetString2(2121681539));
            }

            set
            {
                GetDictionary().SetString(StringTable2.GetString2(2121681539), value);
            }
        }

        internal IShapeNode GetPageReference()
        {
            // The stored node is resolved to a Page object by the Page property and is also the
            // key that the OBJR elements built in the Tag overloads fill.
            return GetDictionary().GetNode(StringTable2.GetString2(2121601048));
        }

        internal void SetPageReference(IShapeNode value)
        {
            GetDictionary().SetNode(StringTable2.GetString2(2121601048), value);
        }

        /// <summary>
        /// Gets page where the structure element begins.
        /// </summary>
        public Page Page
        {
            get
            {
                // Returns null when the container or its document is missing; otherwise the page
                // is looked up by its reference node.
                if (GetDictionary().GetElementContainer() != null && GetDictionary().GetElementContainer().GetDocument() != null)
                {
                    return GetDictionary().GetElementContainer().GetDocument().Pages.GetPageByReference(GetPageReference());
                }

                return null;
            }
        }

        /// <summary>
        /// Besides the base bookkeeping, this keeps a dictionary entry pointing at the parent's
        /// reference node, so the stored structure matches the element tree.
        /// </summary>
        internal override void SetParentElement(Element element)
        {
            base.SetParentElement(element);

            if (element != null)
            {
                GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2122285365), (IDomNode)element.GetDictionary().GetReferenceNode());
            }
            else
            {
                // Detaching removes the key entirely rather than storing an empty value.
                GetDictionary().GetProperties().RemoveKey(StringTable2.GetString2(2122285365));
            }
        }

        /// <summary>
        /// Change parent element of the structure element.
        /// </summary>
        /// <param name="newParentElement">New parent element.</param>
        /// <param name="checkIfParentCanBeChanged">Check if parent element can be changed.</param>
        public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
        {
            // newParentElement is dereferenced on every path, so it must not be null. Passing
            // false skips only the IsValidChild compatibility check.
            if (checkIfParentCanBeChanged)
            {
                if (!newParentElement.IsValidChild(this))
                {
                    throw new TaggedException(ErrorMessages.IncompatibleChild.Format(new string[] { ToString(), newParentElement.ToString() }));
                }
            }

            // The element is first taken out of the old parent's child list, so it never sits
            // under two parents at once.
            if (ParentElement != null)
            {
                ParentElement.ChildElements.Remove(this, true);
            }

            // Clearing first removes the old parent entry before the new one is written.
            SetParentElement(null);
            SetParentElement(newParentElement);
            newParentElement.ChildElements.Add(this, true);
        }

        /// <summary>
        /// Removes this element and its child objects.
        /// </summary>
        public void Remove()
        {
            // Children are detached and removed along with this element, so the compatibility flag
            // passed here has no effect.
            Remove(false, true);
        }

        /// <summary>
        /// Removes this element and moves its child objects to its parent element.
        /// </summary>
        /// <param name="checkIfChildObjectsCanBeMovedToParent">Flag indicates if structure compatibility check should be performed.</param>
        public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
        {
            Remove(true, checkIfChildObjectsCanBeMovedToParent);
        }

        /// <summary>
        /// Validation happens before any change, so an exception leaves the tree as it was. Removal
        /// then detaches this element, handles its children, and finally deletes its node.
        /// </summary>
        private void Remove(bool moveChildObjectsToParent, bool checkIfChildObjectsCanBeMovedToParent)
        {
            if (moveChildObjectsToParent)
            {
                // Moving children needs a parent with a child list to receive them. Without one,
                // an ArgumentException is thrown with a message from the string table.
                if (ParentElement == null)
                {
                    throw new ArgumentException(StringTable2.GetString2(2121508895));
                }

                if (ParentElement.ChildElements == null)
                {
                    throw new ArgumentException(StringTable2.GetString2(2121508988));
                }
            }

            if (moveChildObjectsToParent && checkIfChildObjectsCanBeMovedToParent)
            {
                if (ChildElements == null)
                {
                    throw new ArgumentException(StringTable2.GetString2(2121508935));
                }

                // Every child is checked against the parent's IsValidChild before any child is
                // moved, so one incompatible child cancels the whole operation.
                foreach (Element childElement in ChildElements)
                {
                    if (!ParentElement.IsValidChild(childElement))
                    {
                        throw new TaggedException(ErrorMessages.IncompatibleChild.Format(new string[] { childElement.ToString(), ToString() }));
                    }
                }
            }

            // Stays -1 when there is no parent or no parent child list. Otherwise it holds the
            // position this element occupied, which becomes the insertion point for moved
            // children.
            int index = -1;

            if (ParentElement != null)
            {
                if (ParentElement.ChildElements != null)
                {
                    index = ParentElement.ChildElements.Remove(this, true);
                }
            }

            if (ChildElements != null)
            {
                // Children are walked from last to first and each is inserted at the same index.
                // If InsertChild places an item before whatever already sits at that index, the
                // original order is kept. For example, with children A, B, C and index 2,
                // inserting C, then B, then A at 2 gives A, B, C.
                for (int i = ChildElements.Count - 1; i >= 0; i--)
                {
                    Element element = ChildElements[i];
                    // The old parent link is cleared before insertion, and the new parent is set
                    // only after the child has been inserted into the parent's list.
                    element.SetParentElement(null);
                    if (moveChildObjectsToParent)
                    {
                        ParentElement.InsertChild(element, index, checkIfChildObjectsCanBeMovedToParent);
                        element.SetParentElement(ParentElement);
                    }
                }
            }

            {
                // Last, the element's own reference node is removed from its owner, which drops
                // this element from the stored structure.
                IShapeNode node = GetDictionary().GetReferenceNode();
                node.GetOwner().RemoveNode(node);
            }
        }

        /// <summary>
        /// Generates a random Id for the structure element.
        /// </summary>
        public void GenerateId()
        {
            // Guid.ToString gives the 36-character hyphenated form. It goes through SetId, so the
            // duplicate check and ID-structure registration still apply.
            var guid = Guid.NewGuid();
            string id = guid.ToString();
            SetId(id);
        }

        /// <summary>
        /// Sets identifier of the structure element.
        /// </summary>
        /// <param name="id">Identifier of the structure element.</param>
        public void SetId(string id)
        {
            // Null or empty identifiers are rejected before the ID structure is touched.
            if (string.IsNullOrEmpty(id))
            {
                throw new TaggedException(ErrorMessages.IdNullOrEmpty, Array.Empty<string>());
            }

            ParentTree idStructure = GetTaggedPDFHelper().StructTreeRootElement.GetIDStructure();
            // The duplicate search runs only when the id differs from the current one. Re-setting
            // the same id skips the search and simply registers it again.
            if (ID != id)
            {
                List<ParentTreeItem> result = idStructure.GetNamesCollection()[0].QuickSearch(new PdfName(id));
                if (result != null)
                {
                    if (result.Count > 0)
                    {
                        throw new TaggedException(ErrorMessages.DuplicateId, new string[] { id });
                    }
                }
            }

            // The old entry is removed first so the element is never listed under two identifiers.
            // The new id is then mapped to this element's indirect reference.
            ClearId();

            idStructure.GetNamesCollection()[0].CachedInsert(new PdfStringObject(GetDocumentContext(), id), GetDictionary().GetIndirectReference());
            GetDictionary().SetString(StringTable2.GetString2(2121820200), id);
        }

        /// <summary>
        /// Clears the id of the structure element.
        /// </summary>
        public void ClearId()
        {
            string id = ID;
            // This does nothing when no identifier is set, so it is safe to call from SetId on a
            // fresh element.
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            // Both the names-collection entry and the dictionary key are removed, keeping the two
            // stores consistent.
            GetTaggedPDFHelper().StructTreeRootElement.GetIDStructure().GetNamesCollection()[0].Remove(new PdfName(id));
            GetDictionary().GetProperties().RemoveKey(StringTable2.GetString2(2121820200));
        }

        /// <summary>
        /// Sets tag of the structure element.
        /// </summary>
        /// <param name="newTag">New tag of the structure element.</param>
        public void SetTag(string newTag)
        {
            // check if new tag is in standard structure types - forbid
            try
            {
                // The explicit conversion is used as a test. If it succeeds, newTag names a
                // standard type and is rejected. The thrown TaggedException is not caught, because
                // only InvalidCastException is handled.
                StructureTypeStandard type = (StructureTypeStandard)newTag;
                throw new TaggedException(ErrorMessages.NewTagIsStandard.Format(new string[] { type.ToString() }));
            }
            catch (InvalidCastException)
            {
                // do nothing
            }

            // if tag exists in dictionary, check if it refers to this standard structure
            // type - permit, otherwise forbid
            IPropertyDictionary dictionary = GetDictionary().GetElementContainer().GetStructTreeRoot().GetRoleMap();
            // A role-map entry that already exists is accepted only if it maps to this element's
            // own standard tag. A mapping to any other tag throws.
            if (dictionary.ContainsKey(newTag))
            {
                if (ObjectConverter.ConvertToString(dictionary[newTag], null) != structureType.Tag)
                {
                    throw new TaggedException(ErrorMessages.TagsDiffer.Format(new string[] { newTag, ObjectConverter.ConvertToString(dictionary[newTag], null) }));
                }
            }

            // otherwise - perform
            dictionary.AddItem(newTag, new PdfName(structureType.Tag));
            SetParentReference(new PdfName(newTag));
        }

        /// <summary>
        /// Only structure elements are checked, through the type's CanContain rules. Any other
        /// element type is accepted.
        /// </summary>
        internal override bool IsValidChild(Element element)
        {
            if (element is StructureElement)
            {
                return this.structureType.CanContain(((StructureElement)element).StructureType);
            }

            return true;
        }

        /// <summary>
        /// Tags the content stream marked content operators with the associated structure element.
        /// </summary>
        /// <param name="bdc">Operator `BDC` to tag.</param>
        /// <returns>MCRElement.</returns>
        public override MCRElement Tag(BDC bdc)
        {
            // For a page owner, an existing MCID is reused or the container supplies the next one.
            // For an XForm owner, a missing MCID becomes the larger of the container's id and the
            // marked-content count plus one; with a count of 3 and a container id of 2 the result
            // is 4. Any other owner yields null and changes nothing.
            ElementContainer container = GetDictionary().GetElementContainer();
            int mcid = 0;
            MCRElement result = null;
            Page pg = bdc.MarkedContent.OwnerObject as Page;
            OperatorCollection oc = null;
            if (pg != null)
            {
                if (bdc.Properties.MCID != null)
                {
                    mcid = bdc.Properties.MCID.Value;
                }
                else
                {
                    mcid = container.GetNextMarkedContentID(pg);
                }

                result = ElementFactory.CreateMCRElement(container, mcid, pg);
                oc = pg.Contents;
            }

            XForm xform = bdc.MarkedContent.OwnerObject as XForm;
            if (xform != null)
            {
                if (bdc.Properties.MCID == null)
                {
                    mcid = Math.Max(container.GetMarkedContentId(), MarkedContentFactory.CountMarkedContent(bdc.MarkedContent) + 1);
                }
                else
                {
                    mcid = (int)bdc.Properties.MCID;
                }

                result = ElementFactory.CreateMCRElement(container, mcid, xform);
                oc = xform.Contents;
            }

            if (result != null)
            {
                // An MCID is written back into the content stream only when the BDC did not
                // already carry one.
                if (bdc.Properties.MCID == null)
                {
                    AddMCIDToBDC(oc, bdc, mcid);
                }

                AppendChild(result, true);
            }

            return result;
        }

        private void AddMCIDToBDC(OperatorCollection operators, BDC bdc, int mcid)
        {
            // An empty BDC is updated in place. Otherwise an empty copy carrying the MCID and this
            // type's tag replaces it in the operator collection, and the collection is then
            // optimized.
            if (bdc.IsEmpty())
            {
                bdc.Properties.SetMCIDValue(mcid);
                bdc.Tag = structureType.Tag;
            }
            else
            {
                BDC newBdc = (BDC)bdc.GetEmpty();
                newBdc.Properties.SetMCIDValue(mcid);
                newBdc.Tag = structureType.Tag;
                operators.Remove(bdc);
                operators.Insert(bdc.Index, newBdc);
                operators.Optimize();
            }
        }

        /// <summary>
        /// Tags the xform with the structure tag.
        /// </summary>
        /// <param name="form">The form to tag.</param>
        /// <returns>OBJRElement.</returns>
        public override OBJRElement Tag(XForm form)
        {
            OBJRElement result;
            ElementContainer container = GetDictionary().GetElementContainer();

            StructTreeRootElement structTreeRootElement = container.GetStructTreeRoot();
            // Returns null without changing anything when the form lacks a parent object, an
            // attached object or an indirect object.
            if (form.GetParentObject() == null || (form.GetParentObject().AttachedObject == null || form.GetParentObject().AttachedObject.GetIndirectObject() == null))
            {
                return null;
            }

            IShapeNode indirectObject = form.GetParentObject().AttachedObject.GetIndirectObject();

            // A struct parent index is assigned only when missing, so tagging the same form again
            // reuses its existing parent-tree entry.
            if (!form.GetStructParent().HasValue)
            {
                form.SetStructParent(structTreeRootElement.GetParentTree(form.StreamNode));
            }

            result = ElementFactory.CreateOBJRElement(container, null);
            // The OBJR element receives the form's stream node under the object key and the
            // indirect object under the key that SetPageReference uses.
            result.GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2121514721), (IDomNode)form.StreamNode);
            result.GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2121601048), (IDomNode)indirectObject);
            AppendChild(result, true);

            return result;
        }

        /// <summary>
        /// Tags the XImage with structure tag.
        /// </summary>
        /// <param name="image">The XImage to tag.</param>
        /// <returns>OBJRElement.</returns>
        public override OBJRElement Tag(XImage image)
        {
            OBJRElement result;
            ElementContainer container = GetDictionary().GetElementContainer();
            IPropertyDictionary dictionary;
            StructTreeRootElement structTreeRootElement = container.GetStructTreeRoot();
            if (image.GetParentObject() == null || (image.GetParentObject().GetAttachedObject() == null || image.GetParentObject().GetAttachedObject().GetIndirectObject() == null))
            {
                return null;
            }

            IShapeNode indirectObject = image.GetParentObject().GetAttachedObject().GetIndirectObject();

            dictionary = image.GetImageNode().GetDocument();
            // Unlike the form overload, the struct parent index is stored directly in the image
            // node's dictionary, and only when that key is absent.
            if (!dictionary.ContainsKey(StringTable2.GetString2(2121745317)))
            {
                int structParent = structTreeRootElement.GetParentTree(image.GetImageNode());
                dictionary.SetItem(StringTable2.GetString2(2121745317), new PdfNumber(structParent));
            }

            result = ElementFactory.CreateOBJRElement(container, null);
            result.GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2121514721), image.GetImageNode());
            result.GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2121601048), (IDomNode)indirectObject);
            AppendChild(result, true);

            return result;
        }

        /// <summary>
        /// Tags an artifact with the structure tag.
        /// </summary>
        /// <param name="artifact">Artifact.</param>
        /// <returns>MCRElement.</returns>
        public override MCRElement Tag(Artifact artifact)
        {
            ElementContainer container = GetDictionary().GetElementContainer();
            // The MCID is the page's marked-content count plus one; a page with 5 marked-content
            // sections gives 6. Returns null when the artifact has no owner page.
            Page pg = artifact.GetParent().GetOwnerPage();
            if (pg != null)
            {
                int mcid = MarkedContentFactory.CountMarkedContent(pg.Contents) + 1;
                artifact.GetDictionary().SetItem(StringTable2.GetString2(2121681846), (IDomNode)ColorSpaceFactory.CreateNumber(mcid));
                MCRElement result = ElementFactory.CreateMCRElement(container, mcid, pg);
                AppendChild(result, true);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Tags the annotation with the structure tag.
        /// </summary>
        /// <param name="annotation">An annotation.</param>
        /// <returns>OBJRElement.</returns>
        public override OBJRElement Tag(Annotation annotation)
        {
            ElementContainer container = GetDictionary().GetElementContainer();
            StructTreeRootElement structTreeRootElement = container.GetStructTreeRoot();
            Page page = annotation.GetPage();
            // The parent-tree index is taken for this element's reference node, not the
            // annotation's, and is written into the annotation's dictionary on every call.
            int index = structTreeRootElement.GetParentTree(GetDictionary().GetReferenceNode());
            annotation.GetDictionary().SetItem(StringTable2.GetString2(2121745317), new PdfNumber(index));
            OBJRElement result = ElementFactory.CreateOBJRElement(container, null);
            // The page node goes under the page key and the annotation reference under the object
            // key, matching the layout of the other OBJR elements.
            result.GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2121601048), (IDomNode)page.PageNode);
            result.GetDictionary().GetProperties().SetItem(StringTable2.GetString2(2121514721), (IDomNode)annotation.GetReferenceNode());
            AppendChild(result, true);
            return result;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Combines the structure type, the stored tag value and the base string, using a
            // format taken from the string table.
            return string.Format(StringTable2.GetString2(2121509028), StructureType, GetParentReference(), base.ToString());
        }
    }
}
