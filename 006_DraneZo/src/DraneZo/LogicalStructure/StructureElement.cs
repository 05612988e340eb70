/*
 * Base class for elements of a tagged PDF's logical structure tree, whose properties are read and
 * written as entries of the element's own dictionary through GetScope(). The constructor names the
 * element after its standard structure type and links in an attribute collection. Reparenting and
 * removal keep each element's "P" entry and its parent's child list in step. IDs are mirrored into
 * the first name tree of the structure tree root. The Tag overloads link page content
 * (marked-content sequences, forms, images, artifacts, annotations) to this element by appending
 * MCR or OBJR child elements that point at that content and its page.
 */
using System;
using System.Collections;
using DraneZo.Annotations;
using DraneZo.Tagged;
using DraneZo.Operators;

namespace DraneZo.LogicalStructure
{
    public abstract class StructureElement : Element
    {
        /// <summary>
        /// Fixed at construction; it supplies the initial "S" name, the role-map target in SetTag,
        /// the child check in IsValidChild and the tag written onto marked content.
        /// </summary>
        private readonly StructureTypeStandard structureTypeStandard;
        private readonly StructureAttributeCollection attributeCollection;
        private AttributeOwnerStandard attributeOwnerStandard;

        internal StructureElement(TaggedPdfBuilder document, StructureTypeStandard structureType, IStreamObject structParent, AttributeOwnerStandard attributeOwner = null)
            : base(document, new PathReference("StructElem"), structParent)
        {
            // A null owner falls back to Layout, so DefaultAttributeOwner never returns null from
            // this constructor.
            attributeOwnerStandard = attributeOwner == null ? AttributeOwnerStandard.Layout : attributeOwner;
            structureTypeStandard = structureType;
            // "S" starts as the standard tag and only changes if SetTag maps a custom name onto
            // it.
            SetStructureName(new PathReference(structureTypeStandard.Tag));
            // Without a backing store no attribute collection is created, so the Attributes
            // property can return null and callers must allow for that.
            if (GetScope().Store() != null)
            {
                // An existing "Attributes" entry is wrapped rather than replaced, so attributes
                // already in the dictionary are kept.
                if ((GetScope().Store()).ContainsKey("Attributes"))
                {
                    attributeCollection = new StructureAttributeCollection(GetScope().Store()["Attributes"], this);
                }
                else
                {
                    attributeCollection = new StructureAttributeCollection(this);
                }
                // Runs in both branches, so a newly created collection becomes part of the
                // dictionary and an existing one is written back under the same key.
                GetScope().Store().AddChild("Attributes", attributeCollection.GetAttributeObject());
            }
            else
            {
                attributeCollection = null;
            }
        }

        /// <summary>
        /// Gets the default owner of the attributes.
        /// </summary>
        public AttributeOwnerStandard DefaultAttributeOwner
        {
            get { return attributeOwnerStandard; }
        }

        /// <summary>
        /// Gets <see cref="StructureAttributeCollection"/> list of structure attributes for this element.
        /// </summary>
        public StructureAttributeCollection Attributes
        {
            get { return attributeCollection; }
        }

        /// <summary>
        /// Gets Standard <see cref="StructureType"/> name.
        /// </summary>
        public StructureTypeStandard StructureType
        {
            get { return structureTypeStandard; }
        }

        /// <summary>
        /// Gets mapped type name; could be any custom or standard type.
        /// </summary>
        internal INamedValue GetStructureName()
        {
            // After SetTag this is the custom name, while StructureType still returns the standard
            // type it maps to.
            return GetScope().FindValue("S");
        }

        internal void SetStructureName(INamedValue value)
        {
            GetScope().SetValue("S", value);
        }

        /// <summary>
        /// Gets the ID of the element.
        /// </summary>
        public string ID
        {
            // Read-only here; the ID changes only through SetId and ClearId so the name tree and
            // the "ID" entry stay in agreement.
            get { return GetScope().FindString("ID"); }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get { return GetScope().FindString("T"); }
            set { GetScope().SetString("T", value); }
        }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public string Language
        {
            get { return GetScope().FindString("Lang"); }
            set { GetScope().SetString("Lang", value); }
        }

        /// <summary>
        /// Gets or sets the alternative text.
        /// </summary>
        public string AlternativeText
        {
            get { return GetScope().FindString("Alt"); }
            set { GetScope().SetString("Alt", value); }
        }

        /// <summary>
        /// Gets or sets the expansion text.
        /// </summary>
        public string ExpansionText
        {
            get { return GetScope().FindString("E"); }
            set { GetScope().SetString("E", value); }
        }

        /// <summary>
        /// Gets or sets the actual text.
        /// </summary>
        public string ActualText
        {
            get { return GetScope().FindString("ActualText"); }
            set { GetScope().SetString("ActualText", value); }
        }

        internal IChannelState GetObjectReference()
        {
            // "Pg" holds the reference to the page object; the Page property resolves it to a
            // Page.
            return GetScope().FindResource("Pg");
        }

        internal void SetObjectReference(IChannelState value)
        {
            GetScope().SetResource("Pg", value);
        }

        /// <summary>
        /// Gets <see cref="DraneZo.Page"/> the element is contained on.
        /// </summary>
        public Page Page
        {
            get
            {
                // Yields null when there is no owning builder or no document; otherwise the page
                // is looked up by the stored "Pg" reference.
                if (GetScope().Owner() != null && (GetScope().Owner()).GetDocument() != null)
                    return GetScope().Owner().GetDocument().Pages.FindPage(GetObjectReference());
                else
                    return null;
            }
        }

        /// <summary>
        /// Mirrors the parent link into the "P" entry, pointing at the parent's dictionary; a null
        /// parent removes the entry.
        /// </summary>
        internal override void SetParent(Element parentElement)
        {
            base.SetParent(parentElement);
            if (parentElement != null)
            {
                GetScope().Store().AddChild("P", (IStreamObject)parentElement.GetScope().Dictionary());
            }
            else
            {
                GetScope().Store().RemoveChild("P");
            }
        }

        /// <summary>
        /// Changes the parent of the element.
        /// </summary>
        /// <param name="newParentElement">The new parent element.</param>
        public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
        {
            // With the check turned off, any parent is accepted regardless of what its structure
            // type may contain.
            if (checkIfParentCanBeChanged && !newParentElement.IsValidChild(this))
            {
                throw new TaggedException(MessageTemplate.Message01.Format(new string[] { this.ToString(), newParentElement.ToString() }));
            }

            // The element is first taken out of the old parent's child list, then its "P" entry is
            // cleared and rewritten, and only then is it added to the new parent's list.
            if (ParentElement != null)
            {
                ParentElement.ChildElements.RemoveElement(this, true);
            }
            SetParent(null);
            SetParent(newParentElement);
            newParentElement.ChildElements.AddElement(this, true);
        }

        /// <summary>
        /// Remove this structure element. All children will be deleted.
        /// </summary>
        public void Remove()
        {
            RemoveStructureElement(false);
        }

        /// <summary>
        /// Remove this structure element. All its content will be moved to its parent element.
        /// </summary>
        public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
        {
            RemoveStructureElement(true, checkIfChildObjectsCanBeMovedToParent);
        }

        /// <summary>
        /// All checks run before anything is changed, so a failed check throws and leaves the tree
        /// as it was.
        /// </summary>
        private void RemoveStructureElement(bool moveItsChildObjectsToParent, bool checkIfChildObjectsCanBeMovedToParent = true)
        {
            if (moveItsChildObjectsToParent)
            {
                if (ParentElement == null)
                {
                    throw new ArgumentException("Because element has no parent element, its children cannot be inserted into it");
                }
                else if (ParentElement.ChildElements == null)
                {
                    throw new ArgumentException("Because parent element has no mutable chidl objects collection (IList<Element>), element children objects cannot be inserted into it");
                }
            }

            // Each child is checked against the parent's IsValidChild, so one unsuitable child
            // stops the whole move.
            if (moveItsChildObjectsToParent && checkIfChildObjectsCanBeMovedToParent)
            {
                if (ChildElements == null)
                {
                    throw new ArgumentException("Cannot move element's child objects because this element has no mutable Children collection (IList<Element>)");
                }

                foreach (Element childElement in ChildElements)
                {
                    if (!ParentElement.IsValidChild(childElement))
                    {
                        throw new TaggedException(MessageTemplate.Message01.Format(new string[] { childElement.ToString(), this.ToString() }));
                    }
                }
            }

            // Stays -1 when there is no parent or no parent child list; otherwise it is the
            // position this element held in its parent.
            int parentElementChildIndex = -1;
            if (ParentElement != null && ParentElement.ChildElements != null)
            {
                parentElementChildIndex = ParentElement.ChildElements.RemoveElement(this, true);
            }
            if (ChildElements != null)
            {
                // Walking backward and inserting each child at the same index keeps the original
                // order when InsertChild places the element at that index: with children A, B, C
                // and index 2, C goes to 2, then B to 2 pushing C to 3, then A to 2.
                for (int i = ChildElements.Count - 1; i >= 0; i--)
                {
                    Element childElement = ChildElements[i];
                    // Every child loses its "P" entry; when not moving, the children are left
                    // without a parent link.
                    childElement.SetParent(null);
                    if (moveItsChildObjectsToParent)
                    {
                        ParentElement.InsertChild(childElement, parentElementChildIndex, checkIfChildObjectsCanBeMovedToParent);
                        childElement.SetParent(ParentElement);
                    }
                }
            }

            // This element's dictionary is dropped from the object registry last, after its links
            // to parent and children are cut.
            var channel = GetScope().Dictionary();

            channel.GetRegistry().RemoveObject(channel);
        }

        /// <summary>
        /// Generates new unique element identifier.
        /// </summary>
        public void GenerateId()
        {
            // Guid.ToString() gives the hyphenated 36-character form, which then passes through
            // the same checks as any caller-supplied ID.
            Guid id = Guid.NewGuid();
            string sid = id.ToString();
            SetId(sid);
        }

        /// <summary>
        /// Sets identifier.
        /// Element identifier cannot be empty string and the value must be unique for the whole document. 
        /// </summary>
        /// <param name="id">The element identifier.</param>
        public void SetId(string id)
        {
            // Null and empty IDs are rejected before the name tree is touched.
            if (string.IsNullOrEmpty(id))
            {
                throw new TaggedException(MessageTemplate.Message11);
            }

            var treeRootElement = GetTaggedContent().StructTreeRootElement;
            var nameType = treeRootElement.GetNames();
            string currentID = ID;
            // The duplicate lookup is skipped when the ID is unchanged, so setting an element's
            // current ID again succeeds.
            if (currentID != id)
            {
                var existent = nameType.GetNameTrees()[0].FindEntries(new PathReference(id));
                //if existent not null, and we aren't just renaming the same element's id
                if (existent != null)
                {
                    if (existent.Count > 0)
                    {
                        throw new TaggedException(MessageTemplate.Message12, id);
                    }
                }
            }

            // The old ID's name-tree entry is removed before the new one is added, so the tree
            // maps only the current ID to this element's dictionary.
            ClearId();
            nameType.GetNameTrees()[0].AddEntry(new EncodedText2(GetNameEncoding(), id), GetScope().Resource());
            GetScope().SetString("ID", id);
        }

        /// <summary>
        /// Delete the identifier.
        /// </summary>
        public void ClearId()
        {
            string id = ID;
            // An element without an ID has nothing to remove.
            if (string.IsNullOrEmpty(id))
                return;

            GetTaggedContent()
                .StructTreeRootElement
                .GetNames()
                .GetNameTrees()[0]
                .RemoveEntry(new PathReference(id));
            GetScope().Store().RemoveChild("ID");
        }

        /// <summary>
        /// Accepts only non-standard names; such a name is added to the role map pointing at this
        /// element's standard tag, and "S" is set to it.
        /// </summary>
        public void SetTag(string newTag)
        {
            StructureTypeStandard dummy;
            //Here we check if this is standard type. It means that standard tag only is allowed here
            try
            {
                // Relies on the conversion throwing InvalidCastException for a non-standard name;
                // only that exception is caught, so the TaggedException thrown on success reaches
                // the caller.
                dummy = (StructureTypeStandard)newTag;
                throw new TaggedException(MessageTemplate.Message03.Format(new string[] { dummy.ToString() }));
            }
            catch (InvalidCastException)
            {
                //it is not a standard tag, it is fine to change this.
            }
            var roleMap = GetScope().Owner().GetStructTreeRoot().GetRoleMap();
            if ((roleMap).ContainsKey(newTag))    //If element already contains new type in custom types.
            {
                // A custom name already mapped to a different standard tag is refused; a name
                // already mapped to this same tag is simply written again.
                if (ExpressionHelper.ToStringOrDefault(roleMap[newTag], null) != structureTypeStandard.Tag)//throw exception if another tag is trying to be mapped to another standard tag
                {
                    throw new TaggedException(MessageTemplate.Message04.Format(new string[] { newTag, ExpressionHelper.ToStringOrDefault(roleMap[newTag], null) }));
                }
            }
            roleMap.SetChild(newTag, (IStreamObject)new PathReference(structureTypeStandard.Tag));
            SetStructureName(new PathReference(newTag));
        }

        internal override bool IsValidChild(Element element)
        {
            // Structure children are checked against what this standard type can contain; any
            // other element, such as a content reference, is accepted.
            if (element is StructureElement)
                return structureTypeStandard.CanContain(((StructureElement)element).StructureType);
            else
                return true;
        }

        public override MCRElement Tag(BDC bdc)
        {
            int mcid = 0;
            MCRElement mcr = null;
            TaggedPdfBuilder builder = GetScope().Owner();
            OperatorCollection contents = null;

            if ((bdc.ParentCollection.owner as Page) is Page page)
            {
                // An MCID already on the BDC is reused; otherwise the builder hands out the page's
                // next MCID.
                mcid = bdc.Properties?.MCID ?? builder.NextPageMcid(page);
                mcr = TaggedContentAdapter.CreateMarkedContent(builder, mcid, page);
                contents = page.Contents;
            }

            if ((bdc.ParentCollection.owner as XForm) is XForm form)
            {
                // Without an MCID on the BDC, the larger of the builder's next structure ID and
                // the form's highest MCID plus one is used, for example next ID 5 and highest MCID
                // 7 give 8.
                mcid = bdc.Properties?.MCID ?? Math.Max(builder.GetNextStructId(), LogicalStructureHelpers.GetMaxMcid(bdc.ParentCollection) + 1);
                mcr = TaggedContentAdapter.CreateMarkedContent(builder, mcid, form);
                contents = form.Contents;
            }

            // When the BDC belongs to neither a page nor a form, no reference is created, nothing
            // is appended and null is returned.
            if (mcr != null)
            {
                // Only a newly chosen MCID is written into the content stream; an existing one is
                // left as it was.
                if (bdc.Properties?.MCID == null)
                {
                    SetMcidForBdc(contents, bdc, mcid);
                }

                this.AppendChild(mcr, true);
            }

            return mcr;
        }

        private void SetMcidForBdc(OperatorCollection contents, BDC bdc, int mcid)
        {
            // When no wrapping is needed the BDC itself gets the MCID and this element's standard
            // tag; otherwise a wrapper carrying them replaces the BDC at its index in the
            // contents, which are then refreshed.
            if (bdc.NoWrapping())
            {
                bdc.Properties.SetMcid(mcid);
                bdc.Tag = this.structureTypeStandard.Tag;
            }
            else
            {
                BDC wrapping = (BDC)bdc.CreateWrapper();

                wrapping.Properties.SetMcid(mcid);
                wrapping.Tag = this.structureTypeStandard.Tag;

                contents.Remove(bdc);
                contents.Insert(bdc.Index, wrapping);
                contents.Refresh();
            }
        }

        public override OBJRElement Tag(XForm form)
        {
            var builder = GetScope().Owner();
            StructTreeRootElement root = builder.GetStructTreeRoot();

            // Returns null unless the form has a container whose owner page has a reference, since
            // the OBJR needs that page for "Pg".
            if (form.GetContainer() == null || (form.GetContainer().OwnerPage == null || form.GetContainer().OwnerPage.GetReference() == null)) return null;

            IChannelState objPage = form.GetContainer().OwnerPage.GetReference();

            // The form is registered as a structure parent only once, so tagging it again reuses
            // the existing key.
            if (form.GetStructParent() == null)
            {
                form.SetStructParent(root.RegisterStructParent(form.StreamObject));
            }

            var element = TaggedContentAdapter.BuildObjrElement(builder, null);
            (element.GetScope().Store()).AddChild("Obj", (IStreamObject)form.StreamObject);
            (element.GetScope().Store()).AddChild("Pg", (IStreamObject)objPage);

            AppendChild(element, true);
            return element;
        }

        public override OBJRElement Tag(XImage image)
        {
            var builder = GetScope().Owner();
            StructTreeRootElement root = builder.GetStructTreeRoot();

            if (image.GetCollection() == null || (image.GetCollection().GetOwnerPage() == null || image.GetCollection().GetOwnerPage().GetReference() == null)) return null;

            IChannelState pageImage = image.GetCollection().GetOwnerPage().GetReference();

            INamedValueMap dictStructParent = image.GetImageDictionary().GetDictionary();
            // For images the StructParent key is written straight into the image dictionary as a
            // number, and only when absent.
            if (!dictStructParent.ContainsKey("StructParent"))
            {
                int key = root.RegisterStructParent(image.GetImageDictionary());
                dictStructParent.AddChild("StructParent", (IStreamObject)new NumericValue4((double)key));
            }

            var element = TaggedContentAdapter.BuildObjrElement(builder, null);
            (element.GetScope().Store()).AddChild("Obj", (IStreamObject)image.GetImageDictionary());
            (element.GetScope().Store()).AddChild("Pg", (IStreamObject)pageImage);

            AppendChild(element, true);
            return element;
        }

        public override MCRElement Tag(Artifact artifact)
        {
            TaggedPdfBuilder builder = GetScope().Owner();
            Page page = artifact.GetOwner().GetPage();
            if (page != null)
            {
                // The artifact's MCID is one past the highest on the page, for example highest 3
                // gives 4, and is stored under "MC" in its properties.
                int mcid = LogicalStructureHelpers.GetMaxMcid(page.Contents) + 1;
                artifact.GetProperties().AddChild("MC", (IStreamObject)PdfObjectFactory.CreateNumber(mcid));
                MCRElement element = TaggedContentAdapter.CreateMarkedContent(builder, mcid, page);

                AppendChild(element, true);
                return element;
            }
            return null;
        }

        public override OBJRElement Tag(Annotation annotation)
        {
            Page pageRef;
            int key;

            var builder = GetScope().Owner();
            StructTreeRootElement root = builder.GetStructTreeRoot();
            if ((pageRef = annotation.GetPage()) is Page page)
            {
                // It is this element's dictionary, not the annotation, that is registered; the key
                // returned is written into the annotation's StructParent entry.
                key = root.RegisterStructParent(this.GetScope().Dictionary());
            }
            else
            {
                return null;
            }

            annotation.GetDictionary().AddChild("StructParent", (IStreamObject)new NumericValue4((double)key));

            // The OBJR points at the page object and the annotation's underlying object and
            // becomes a child of this element.
            OBJRElement element = TaggedContentAdapter.BuildObjrElement(builder, null);
            (element.GetScope().Store()).AddChild("Pg", (IStreamObject)page.PageObject);
            (element.GetScope().Store()).AddChild("Obj", (IStreamObject)annotation.GetEngineObject());

            AppendChild(element, true);
            return element;

        }

        public override string ToString()
        {
            // This text appears in the exception messages raised by ChangeParentElement and
            // RemoveStructureElement.
            return string.Format(Strings.ToString_StructureType_ElementRef_Base, this.StructureType, this.GetStructureName(), base.ToString());
        }
    }
}
