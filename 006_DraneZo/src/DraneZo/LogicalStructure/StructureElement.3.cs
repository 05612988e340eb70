/*
 * Models a tagged-content structure element together with its attribute objects, and keeps each
 * change mirrored in the element's underlying PDF dictionary. StructureElement builds or wraps a
 * StructureAttributeCollection when it is constructed. That collection holds an array whose
 * dictionary items are each wrapped by a StructureAttributes keyed by an owner name, and
 * StructureAttributes turns typed attribute values into PDF objects. StructureElement also handles
 * the element's parent link, its ID entry in the structure tree's ID tree, role-map tags, and
 * linking marked content, forms, images, artifacts and annotations as children.
 */
namespace DraneZo.LogicalStructure
{
  using System;
  using System.Collections.Generic;

  public partial class StructureAttributeCollection
  {
    private StructureElement owner;
    private PdfObject attributesObject;

    /// <summary>
    /// Normalises the incoming value: null produces a fresh wrapped array seeded with one new
    /// StructureAttributes dictionary for the owner, an existing array form is kept as is, and a
    /// lone dictionary is placed inside a newly created wrapped array so FindAttributes can always
    /// iterate items.
    /// </summary>
    internal StructureAttributeCollection(PdfObject value, StructureElement owner)
    {
      this.owner = owner;
      if (value == null)
      {
        PdfArray array = new PdfArray(owner.hgom());
        this.attributesObject = PdfObjectFactory.akwq(owner.hgom(), owner.hgom().Scope().__naddaae1762dc0d2ae0edebec(), 0, (PdfObject) array);
        this.attributesObject.__n671f567720dcf4596ae97b18().__nabad2fa1935a3e2ac036b24b((PdfObject) new StructureAttributes(owner).GetAttributeDictionary());
      }
      else if (value.__n671f567720dcf4596ae97b18() != null)
      {
        this.attributesObject = value;
      }
      else if (value.__n1fc074184ec6d0c8d1fa7a2c() != null)
      {
        PdfArray array = new PdfArray(owner.hgom());
        this.attributesObject = PdfObjectFactory.akwq(owner.hgom(), owner.hgom().Scope().__naddaae1762dc0d2ae0edebec(), 0, (PdfObject) array);
        array.__nabad2fa1935a3e2ac036b24b(value);
      }
    }

    internal PdfObject GetAttributesObject()
    {
      return this.attributesObject;
    }

    /// <summary>
    /// Replaces the stored object without any check on its shape, so a value that yields no array
    /// form makes FindAttributes throw.
    /// </summary>
    internal void SetAttributesObject(PdfObject value)
    {
      this.attributesObject = value;
    }

    public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
    {
      return this.FindAttributes(ownerStandard, false);
    }

    public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
    {
      return this.FindAttributes(ownerStandard, true);
    }

    /// <summary>
    /// Scans the items in order and returns the first dictionary whose owner-key value, read
    /// through ObjectHelper.eahb, equals ownerStandard.Owner. Items that yield no dictionary are
    /// skipped. With create false, a miss returns null; with create true, a miss builds a new
    /// dictionary carrying the owner name and passes it to the items array, so repeated
    /// CreateAttributes calls reuse the first match.
    /// </summary>
    private StructureAttributes FindAttributes(AttributeOwnerStandard ownerStandard, bool create)
    {
      IPdfDictionary dictionary = (IPdfDictionary) null;
      IPdfArray items = this.GetAttributesObject().__n671f567720dcf4596ae97b18();
      // The attributes object must yield an array form; this holds after the constructor's null
      // and dictionary branches, but SetAttributesObject can break it.
      if (items == null)
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eeex);
      foreach (PdfObject item in items)
      {
        dictionary = item.__n1fc074184ec6d0c8d1fa7a2c();
        if (dictionary != null && dictionary.__nb94a0d23bf64166ccedf2baf(StringTable.fnyf(-1480041128)) && ObjectHelper.eahb(dictionary[StringTable.fnyf(-1480041128)], null) == ownerStandard.Owner)
          return new StructureAttributes(dictionary, this.owner);
      }
      if (!create)
        return (StructureAttributes) null;
      dictionary = (IPdfDictionary) new PdfDictionary(this.owner.hgom());
      dictionary.__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480041128), (PdfObject) new PdfName(ownerStandard.Owner));
      items.__nabad2fa1935a3e2ac036b24b((PdfObject) dictionary);
      return new StructureAttributes(dictionary, this.owner);
    }
  }

  public partial class StructureAttributes
  {
    private StructureElement owner;
    private IPdfDictionary dictionary;

    /// <summary>
    /// A supplied dictionary is kept and only gains the owner key when it lacks one, so an explicit
    /// owner is never overwritten. A null value produces a new dictionary stamped with the owning
    /// element's DefaultAttributeOwner.
    /// </summary>
    internal StructureAttributes(IPdfDictionary value, StructureElement owner)
    {
      this.owner = owner;
      if (value != null)
      {
        this.dictionary = value;
        if (this.dictionary.__nb94a0d23bf64166ccedf2baf(StringTable.fnyf(-1480041128)))
          return;
        this.dictionary.__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480041128), (PdfObject) new PdfName(this.owner.DefaultAttributeOwner.ToString()));
      }
      else
      {
        this.dictionary = (IPdfDictionary) new PdfDictionary(this.owner.hgom());
        this.dictionary.__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480041128), (PdfObject) new PdfName(this.owner.DefaultAttributeOwner.ToString()));
      }
    }

    internal IPdfDictionary GetAttributeDictionary()
    {
      return this.dictionary;
    }

    internal void SetAttributeDictionary(IPdfDictionary value)
    {
      this.dictionary = value;
    }

    /// <summary>
    /// Reads the owner-key value and applies the explicit conversion to AttributeOwnerStandard on
    /// each access; nothing is cached.
    /// </summary>
    public AttributeOwnerStandard Owner
    {
      get
      {
        return (AttributeOwnerStandard) ObjectHelper.eahb(this.dictionary[StringTable.fnyf(-1480041128)], null);
      }
    }

    /// <summary>
    /// A key absent from the dictionary yields a StructureAttribute built from the key alone rather
    /// than null; HasAttribute's owner check applies either way.
    /// </summary>
    public StructureAttribute GetAttribute(AttributeKey key)
    {
      return !this.HasAttribute(key) ? new StructureAttribute(key) : new StructureAttribute(key, this.dictionary[key.Key]);
    }

    /// <summary>
    /// Owner standards are compared by reference, not by value, and a mismatch throws with both
    /// owner names as message arguments instead of returning false.
    /// </summary>
    internal bool HasAttribute(AttributeKey key)
    {
      if ((object) key.Owner != (object) this.Owner)
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eeey, new string[2]
        {
          key.Owner.Owner,
          this.Owner.Owner
        });
      return this.dictionary.__nb94a0d23bf64166ccedf2baf(key.Key);
    }

    /// <summary>
    /// Values are tried in a fixed order: name, string, number, name array, number array, and
    /// PdfNull when none is present. For example, a name array of {A, null} is written as an array
    /// holding the name A followed by a PDF null. The result overwrites any previous value stored
    /// under the key.
    /// </summary>
    public void SetAttribute(StructureAttribute attribute)
    {
      if ((object) attribute.Key.Owner != (object) this.Owner)
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eeey, new string[2]
        {
          attribute.Key.Owner.Owner,
          this.Owner.Owner
        });
      // An uninitialised attribute is rejected before any conversion, so the dictionary is left
      // unchanged.
      if (!attribute.IsInitializedValue)
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eefb);
      PdfObject valueObject;
      AttributeName attributeName = attribute.GetNameValue();
      if (attributeName != null)
      {
        valueObject = (PdfObject) new PdfName(attributeName.Name);
      }
      else
      {
        string stringValue = attribute.GetStringValue();
        if (stringValue != null)
        {
          valueObject = (PdfObject) new PdfString(this.owner.hgom(), stringValue);
        }
        else
        {
          double? numberValue = attribute.GetNumberValue();
          if (numberValue.HasValue)
          {
            valueObject = (PdfObject) new PdfNumber(numberValue.Value);
          }
          else
          {
            AttributeName[] attribValArray;
            if ((attribValArray = attribute.GetArrayValue()) != null)
            {
              PdfArray nameArray = new PdfArray(this.owner.hgom());
              foreach (AttributeName name in attribValArray)
              {
                // Null array entries become PdfNull so the written array keeps its length and
                // positions.
                if (name != null)
                  nameArray.__nabad2fa1935a3e2ac036b24b((PdfObject) new PdfName(name.Name));
                else
                  nameArray.__nabad2fa1935a3e2ac036b24b((PdfObject) new PdfNull());
              }
              valueObject = (PdfObject) nameArray;
            }
            else
            {
              double?[] arrayNumberValue;
              if ((arrayNumberValue = attribute.GetArrayNumberValue()) != null)
              {
                PdfArray numberArray = new PdfArray(this.owner.hgom());
                foreach (double? nullable in arrayNumberValue)
                {
                  if (nullable.HasValue)
                    numberArray.__nabad2fa1935a3e2ac036b24b((PdfObject) new PdfNumber(nullable.Value));
                  else
                    numberArray.__nabad2fa1935a3e2ac036b24b((PdfObject) new PdfNull());
                }
                valueObject = (PdfObject) numberArray;
              }
              else
                valueObject = (PdfObject) new PdfNull();
            }
          }
        }
      }
      this.dictionary.__n6ef9a7d31799fd4990cacc3a(attribute.Key.Key, valueObject);
    }
  }

  public abstract class StructureElement : Element
  {
    private readonly StructureTypeStandard structureType;
    private readonly StructureAttributeCollection attributes;
    private AttributeOwnerStandard defaultAttributeOwner;

    /// <summary>
    /// The base is given a fixed name object, and the tag object is set from the structure type's
    /// tag. When the element dictionary exists, its attributes entry is wrapped if present, or a
    /// new collection is created, and then written back under the same key so the dictionary and
    /// the collection refer to the same object. When the dictionary is absent, Attributes stays
    /// null.
    /// </summary>
    internal StructureElement(DocumentContext context, StructureTypeStandard structureType, PdfObject value, AttributeOwnerStandard attributeOwnerStandard = null)
      : base(context, (PdfObject) new PdfName(StringTable.fnyf(-1480547731)), value)
    {
      // A null attributeOwnerStandard falls back to AttributeOwnerStandard.Layout, which
      // StructureAttributes then uses as the owner for new dictionaries.
      this.defaultAttributeOwner = attributeOwnerStandard == null ? AttributeOwnerStandard.Layout : attributeOwnerStandard;
      this.structureType = structureType;
      this.SetTagObject(new PdfName(this.structureType.Tag));
      if (this.hgol().cfnb() != null)
      {
        this.attributes = this.hgol().cfnb().__nb94a0d23bf64166ccedf2baf(StringTable.fnyf(-1479927370)) ? new StructureAttributeCollection(this.hgol().cfnb()[StringTable.fnyf(-1479927370)], this) : new StructureAttributeCollection(this);
        this.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1479927370), this.attributes.GetAttributesObject());
      }
      else
        this.attributes = (StructureAttributeCollection) null;
    }

    public AttributeOwnerStandard DefaultAttributeOwner
    {
      get => this.defaultAttributeOwner;
    }

    public StructureAttributeCollection Attributes
    {
      get
      {
        return this.attributes;
      }
    }

    public StructureTypeStandard StructureType => this.structureType;

    internal IStructureTag GetTagObject() => this.hgol().cfnf(StringTable.fnyf(-1480041144));

    internal void SetTagObject(IStructureTag value)
    {
      this.hgol().cfng(StringTable.fnyf(-1480041144), value);
    }

    public string ID => this.hgol().cfnh(StringTable.fnyf(-1479703965));

    public string Title
    {
      get => this.hgol().cfnh(StringTable.fnyf(-1480041104));

      set => this.hgol().cfni(StringTable.fnyf(-1480041104), value);
    }

    public string Language
    {
      get => this.hgol().cfnh(StringTable.fnyf(-1480334699));

      set => this.hgol().cfni(StringTable.fnyf(-1480334699), value);
    }

    public string AlternativeText
    {
      get => this.hgol().cfnh(StringTable.fnyf(-1479930112));

      set => this.hgol().cfni(StringTable.fnyf(-1479930112), value);
    }

    public string ExpansionText
    {
      get => this.hgol().cfnh(StringTable.fnyf(-1480041840));

      set => this.hgol().cfni(StringTable.fnyf(-1480041840), value);
    }

    public string ActualText
    {
      get => this.hgol().cfnh(StringTable.fnyf(-1480332531));

      set => this.hgol().cfni(StringTable.fnyf(-1480332531), value);
    }

    internal PdfObjectReference GetPageReference() => this.hgol().cfnd(StringTable.fnyf(-1480547762));

    internal void SetPageReference(PdfObjectReference value)
    {
      this.hgol().cfne(StringTable.fnyf(-1480547762), value);
    }

    /// <summary>
    /// Returns null when the document context or its bzat() result is missing; otherwise looks the
    /// stored page reference up in that result's Pages.
    /// </summary>
    public Page Page
    {
      get => this.hgol().cfmx() != null && this.hgol().cfmx().bzat() != null ? this.hgol().cfmx().bzat().Pages.hhzk(this.GetPageReference()) : (Page) null;
    }

    /// <summary>
    /// After the base update, the parent's object reference is written into this element's
    /// dictionary, or that key is removed when the parent is null, so the PDF-level parent link
    /// follows the in-memory one.
    /// </summary>
    internal override void __ncae8e2a6fd0afd6546d9dc35(Element parent)
    {
      base.__ncae8e2a6fd0afd6546d9dc35(parent);
      if (parent != null)
        this.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1479927433), (PdfObject) parent.hgol().cfna());
      else
        this.hgol().cfnb().Remove(StringTable.fnyf(-1479927433));
    }

    /// <summary>
    /// The order matters: validate against the new parent, detach from the old parent's children,
    /// clear the parent link, set the new one, then add to the new parent's ChildElements. Passing
    /// false skips only the IsValidChild check.
    /// </summary>
    public void ChangeParentElement(StructureElement newParentElement, bool checkIfParentCanBeChanged = true)
    {
      if (checkIfParentCanBeChanged && !newParentElement.IsValidChild((Element) this))
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eees.eefe(this.ToString(), newParentElement.ToString()));
      if (this.ParentElement != null)
        this.ParentElement.ChildElements.__nd0396b13674237d7d7b31fa3((Element) this, true);
      this.__ncae8e2a6fd0afd6546d9dc35((Element) null);
      this.__ncae8e2a6fd0afd6546d9dc35((Element) newParentElement);
      newParentElement.ChildElements.__nd0345d890e0995f4e94d2433((Element) this, true);
    }

    public void Remove() => this.RemoveElement(false, true);

    public void RemoveAndMoveItsChildObjectsToItsParent(bool checkIfChildObjectsCanBeMovedToParent = true)
    {
      this.RemoveElement(true, checkIfChildObjectsCanBeMovedToParent);
    }

    /// <summary>
    /// With moveChildObjectsToParent set, a parent and its ChildElements are required, and when
    /// checking is on every child must be valid under that parent before anything changes. The loop
    /// counts down from the last child and inserts each one at the position this element had; with
    /// children A, B, C at index 2, C goes in at 2, then B at 2, then A at 2, giving A, B, C in
    /// their original order. Finally this element's reference is passed to its scope's
    /// __n3d8d2752743dfe140276bb5c.
    /// </summary>
    private void RemoveElement(bool moveChildObjectsToParent, bool checkIfChildObjectsCanBeMovedToParent)
    {
      if (moveChildObjectsToParent)
      {
        if (this.ParentElement == null)
          throw new ArgumentException(StringTable.fnyf(-1480143889));
        if (this.ParentElement.ChildElements == null)
          throw new ArgumentException(StringTable.fnyf(-1480143990));
      }
      if (moveChildObjectsToParent && checkIfChildObjectsCanBeMovedToParent)
      {
        if (this.ChildElements == null)
          throw new ArgumentException(StringTable.fnyf(-1480144297));
        foreach (Element child in this.ChildElements)
        {
          if (!this.ParentElement.IsValidChild(child))
            throw new DraneZo.Tagged.TaggedException(ErrorMessages.eees.eefe(child.ToString(), this.ToString()));
        }
      }
      // Stays -1 when there is no parent collection; it is only used as an insert position when
      // moving children, which requires a parent.
      int index = -1;
      if (this.ParentElement != null && this.ParentElement.ChildElements != null)
        index = this.ParentElement.ChildElements.__nd0396b13674237d7d7b31fa3((Element) this, true);
      if (this.ChildElements != null)
      {
        for (int count = this.ChildElements.Count - 1; count >= 0; --count)
        {
          Element child = this.ChildElements[count];
          child.__ncae8e2a6fd0afd6546d9dc35((Element) null);
          if (moveChildObjectsToParent)
          {
            this.ParentElement.InsertChild(child, index, checkIfChildObjectsCanBeMovedToParent);
            child.__ncae8e2a6fd0afd6546d9dc35(this.ParentElement);
          }
        }
      }
      PdfObjectReference reference = this.hgol().cfna();
      reference.Scope().__n3d8d2752743dfe140276bb5c(reference);
    }

    /// <summary>
    /// Guid.ToString() gives the 36-character hyphenated form; SetId still checks the value for
    /// duplicates.
    /// </summary>
    public void GenerateId()
    {
      Guid guid = Guid.NewGuid();
      string id = guid.ToString();
      this.SetId(id);
    }

    /// <summary>
    /// Empty or null IDs are rejected. The duplicate lookup in the first ID-tree node runs only
    /// when the ID differs from the current one, so re-setting the same ID succeeds. The old entry
    /// is cleared before the new one is registered, and the ID key in the element dictionary is
    /// written last.
    /// </summary>
    public void SetId(string id)
    {
      if (string.IsNullOrEmpty(id))
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eefc);
      IdTree idTree = this.hgon().StructTreeRootElement.hgps();
      if (this.ID != id)
      {
        List<IdTreeEntry> entries = idTree.__n13cff7b1b7f0ee810d18493d()[0].__ncb97691fd9e34f0e82274ab4(new PdfName(id));
        if (entries != null && entries.Count > 0)
          throw new DraneZo.Tagged.TaggedException(ErrorMessages.eefd, new string[1]
          {
            id
          });
      }
      this.ClearId();
      idTree.__n13cff7b1b7f0ee810d18493d()[0].__ndc407e211f8b5b5a732da42e(new PdfString(this.hgom(), id), this.hgol().cfmy());
      this.hgol().cfni(StringTable.fnyf(-1479703965), id);
    }

    /// <summary>
    /// Does nothing when no ID is set; otherwise removes the ID-tree entry under that name and then
    /// the ID key.
    /// </summary>
    public void ClearId()
    {
      string id = this.ID;
      if (string.IsNullOrEmpty(id))
        return;
      this.hgon().StructTreeRootElement.hgps().__n13cff7b1b7f0ee810d18493d()[0].__n51d750efc22e61cd0dc8cc0b(new PdfName(id));
      this.hgol().cfnb().Remove(StringTable.fnyf(-1479703965));
    }

    /// <summary>
    /// If the explicit conversion to StructureTypeStandard succeeds, newTag names a standard type
    /// and is rejected. Only an InvalidCastException is swallowed, so the method continues only for
    /// non-standard tags. A role-map entry already mapping newTag to a different standard tag
    /// throws. Otherwise the mapping to this element's standard tag is written and the tag object
    /// becomes newTag.
    /// </summary>
    public void SetTag(string newTag)
    {
      try
      {
        StructureTypeStandard structureTypeStandard = (StructureTypeStandard) newTag;
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eeeu.eefe(structureTypeStandard.ToString()));
      }
      catch (InvalidCastException ex)
      {
      }
      IPdfDictionary roleMap = this.hgol().cfmx().bzav().hgpw();
      if (roleMap.__nb94a0d23bf64166ccedf2baf(newTag) && ObjectHelper.eahb(roleMap[newTag], null) != this.structureType.Tag)
        throw new DraneZo.Tagged.TaggedException(ErrorMessages.eeev.eefe(newTag, ObjectHelper.eahb(roleMap[newTag], null)));
      roleMap.__nabad2fa1935a3e2ac036b24b(newTag, (PdfObject) new PdfName(this.structureType.Tag));
      this.SetTagObject(new PdfName(newTag));
    }

    /// <summary>
    /// Non-structure children such as marked-content or object references are always accepted;
    /// structure children are checked with the structure type's CanContainChild rule.
    /// </summary>
    internal override bool IsValidChild(Element element)
    {
      if (!(element is StructureElement))
        return true;
      StructureTypeStandard structureType1 = this.structureType;
      StructureTypeStandard structureType2 = (element as StructureElement).StructureType;
      return structureType1.CanContainChild(structureType2);
    }

    /// <summary>
    /// An MCID already present on the BDC properties is kept. Otherwise a page asks the context via
    /// bzar(page), and a form takes the larger of context.bzap() and ContentHelper.fojb(...) + 1;
    /// for example, 3 and 5 + 1 give 6. A BDC owned by neither a page nor a form returns null and
    /// appends nothing.
    /// </summary>
    public override MCRElement Tag(DraneZo.Operators.BDC bdc)
    {
      DocumentContext context = this.hgol().cfmx();
      int structParentsIndex = 0;
      OperatorCollection contents1 = (OperatorCollection) null;
      MCRElement mcrElement = (MCRElement) null;
      if (bdc.hhhk.owner is Page page)
      {
        structParentsIndex = bdc.Properties == null || !bdc.Properties.MCID.HasValue ? context.bzar(page) : bdc.Properties.MCID.Value;
        mcrElement = MarkedContentFactory.ghad(context, structParentsIndex, page);
        contents1 = page.Contents;
      }
      else if (bdc.hhhk.owner is XForm form)
      {
        structParentsIndex = bdc.Properties == null || !bdc.Properties.MCID.HasValue ? Math.Max(context.bzap(), ContentHelper.fojb(bdc.hhhk) + 1) : bdc.Properties.MCID.Value;
        mcrElement = MarkedContentFactory.ghad(context, structParentsIndex, form);
        contents1 = form.Contents;
      }
      if (mcrElement != null)
      {
        // The operator is rewritten only when this method chose the MCID, so an MCID already
        // present on the properties is left untouched.
        if (bdc.Properties == null || !bdc.Properties.MCID.HasValue)
          this.UpdateBdcOperator(contents1, bdc, structParentsIndex);
        this.AppendChild((Element) mcrElement, true);
      }
      return mcrElement;
    }

    /// <summary>
    /// When bdc.hhhq() is true, the MCID and tag are set on the existing operator. Otherwise a
    /// replacement built by hhhr() gets them, takes the original's place at bdc.Index, and the
    /// collection is committed so the change reaches the content.
    /// </summary>
    private void UpdateBdcOperator(OperatorCollection contents, DraneZo.Operators.BDC bdc, int mcid)
    {
      if (bdc.hhhq())
      {
        bdc.Properties.hdtn(new int?(mcid));
        bdc.Tag = this.structureType.Tag;
      }
      else
      {
        DraneZo.Operators.BDC oper = (DraneZo.Operators.BDC) bdc.hhhr();
        oper.Properties.hdtn(new int?(mcid));
        oper.Tag = this.structureType.Tag;
        contents.Remove(bdc);
        ((BaseOperatorCollection) contents).Insert(bdc.Index, oper);
        contents.CommitChanges();
      }
    }

    /// <summary>
    /// Returns null when the form cannot supply a page reference. A structure-parent index is
    /// assigned only if the form has none yet. The object reference then records the form object
    /// and its page before being appended as a child.
    /// </summary>
    public override OBJRElement Tag(XForm form)
    {
      DocumentContext context = this.hgol().cfmx();
      StructTreeRootElement structTreeRootElement = context.bzav();
      if (form.hkpa() == null || form.hkpa().hkpq == null || form.hkpa().hkpq.hilc() == null)
        return (OBJRElement) null;
      PdfObjectReference pageReference = form.hkpa().hkpq.hilc();
      if (!form.hkoy().HasValue)
        form.hkoz(new int?(structTreeRootElement.hgqf(form.hkov)));
      OBJRElement objrElement = MarkedContentFactory.ghae(context, null);
      objrElement.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480146537), (PdfObject) form.hkov);
      objrElement.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480547762), (PdfObject) pageReference);
      this.AppendChild((Element) objrElement, true);
      return objrElement;
    }

    /// <summary>
    /// Works like the form overload, but reads the image dictionary directly. The number is written
    /// only when the key is absent, so tagging the same image again keeps its first index.
    /// </summary>
    public override OBJRElement Tag(XImage image)
    {
      DocumentContext context = this.hgol().cfmx();
      StructTreeRootElement structTreeRootElement = context.bzav();
      if (image.hkqj() == null || image.hkqj().hkth() == null || image.hkqj().hkth().hilc() == null)
        return (OBJRElement) null;
      PdfObjectReference pageReference = image.hkqj().hkth().hilc();
      IPdfDictionary imageDictionary = image.hkrf().__n1fc074184ec6d0c8d1fa7a2c();
      if (!imageDictionary.__nb94a0d23bf64166ccedf2baf(StringTable.fnyf(-1480395950)))
      {
        int num = structTreeRootElement.hgqf(image.hkrf());
        imageDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480395950), (PdfObject) new PdfNumber((double) num));
      }
      OBJRElement objrElement = MarkedContentFactory.ghae(context, null);
      objrElement.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480146537), (PdfObject) image.hkrf());
      objrElement.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480547762), (PdfObject) pageReference);
      this.AppendChild((Element) objrElement, true);
      return objrElement;
    }

    /// <summary>
    /// The MCID is one above ContentHelper.fojb's result for the page contents; for example, 4
    /// gives 5. It is written into the artifact's dictionary before the MCR is created. An artifact
    /// without a page returns null.
    /// </summary>
    public override MCRElement Tag(Artifact artifact)
    {
      DocumentContext context = this.hgol().cfmx();
      Page page = artifact.hcos().hcqd();
      if (page == null)
        return (MCRElement) null;
      int num = ContentHelper.fojb(page.Contents) + 1;
      artifact.hcow().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480333186), (PdfObject) PdfObjectFactory.akww(num));
      MCRElement element = MarkedContentFactory.ghad(context, num, page);
      this.AppendChild((Element) element, true);
      return element;
    }

    /// <summary>
    /// Unlike the image overload, the index from hgqf is computed from this element's reference and
    /// always written into the annotation dictionary, replacing any earlier value. The object
    /// reference records the page's hhuq and the annotation's hbvt().
    /// </summary>
    public override OBJRElement Tag(DraneZo.Annotations.Annotation annotation)
    {
      DocumentContext context = this.hgol().cfmx();
      StructTreeRootElement structTreeRootElement = context.bzav();
      Page page = annotation.hbwc();
      int num = structTreeRootElement.hgqf(this.hgol().cfna());
      annotation.hbvu().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480395950), (PdfObject) new PdfNumber((double) num));
      OBJRElement objrElement = MarkedContentFactory.ghae(context, null);
      objrElement.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480547762), (PdfObject) page.hhuq);
      objrElement.hgol().cfnb().__n6ef9a7d31799fd4990cacc3a(StringTable.fnyf(-1480146537), (PdfObject) annotation.hbvt());
      this.AppendChild((Element) objrElement, true);
      return objrElement;
    }

    /// <summary>
    /// Formats the structure type, the current tag object (which differs from the type after
    /// SetTag) and the base text.
    /// </summary>
    public override string ToString() => string.Format(StringTable.fnyf(-1480144270), (object) this.StructureType, (object) this.GetTagObject(), (object) base.ToString());
  }
}
