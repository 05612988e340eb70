/*
 * Keeps a page's annotations as a list of entries that mirror the annotation array stored in the
 * page's contents, building each Annotation object only when it is first read. The constructor
 * fills the list from the existing array and skips items whose stream data is missing or fails the
 * subtype check. Add, Delete and Remove then change the list and the array together. Public
 * indexing is 1-based and maps to list position index - 1. BindActions walks every annotation to
 * point its actions at the page node and then finalize its content.
 */
namespace DraneZo.Annotations;

using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Forms;

/// <summary>
/// Represents annotation collection.
/// </summary>
public sealed class AnnotationCollection : ICollection<Annotation>
{
    private Page page;
    /// <summary>
    /// Entries in the same order as the annotations accepted from the page array; Count and all
    /// indexing read this list, not the array.
    /// </summary>
    private AnnotationEntryList list;
    /// <summary>
    /// The page's node, whose contents hold the annotation array; that array may be null until
    /// EnsureAnnotationArray creates it.
    /// </summary>
    internal IPdfContentItem pageNode;
    private readonly object syncRoot = new();

    /// <summary>
    /// Entries start with only their dictionary, so no Annotation objects are built while the
    /// collection is constructed.
    /// </summary>
    internal AnnotationCollection(Page page)
    {
        this.list = new AnnotationEntryList();
        this.pageNode = page.PageNode;
        this.page = page;
        // When the page has no annotation array, the list stays empty and no array is created.
        if (page.PageNode.GetContents().GetClip() != null)
        {
            foreach (IPdfObject item in this.pageNode.GetContents().GetClip())
            {
                if (item.GetStreamData() == null || !this.IsValidSubtype(item.GetStreamData()))
                {
                    continue;
                }

                // The entry stores the result of ResolveReference on the item and the page node,
                // not the raw array item.
                this.list.Add(new AnnotationEntry(MathUtil.ResolveReference(item, this.pageNode), page));
            }
        }
    }

    /// <summary>
    /// Creates an empty annotation array on first need so that Add can append to it; an existing
    /// array is left as it is.
    /// </summary>
    internal void EnsureAnnotationArray()
    {
        if (this.pageNode.GetContents().GetClip() == null)
        {
            this.pageNode.GetContents().SetClip(new AnnotationArray((IKeyedSource)this.pageNode));
        }
    }

    /// <summary>
    /// Gets a value indicating whether is synchronized.
    /// </summary>
    public bool IsSynchronized => false;

    /// <summary>
    /// Gets a value indicating whether synchronization.
    /// </summary>
    public object SyncRoot => this.syncRoot;

    /// <summary>
    /// Null attributes are rejected. Attributes with no entry under the looked-up key, or whose
    /// entry has no reference, are accepted. Otherwise they are accepted only when that reference's
    /// GetPrevious value equals a second fixed string.
    /// </summary>
    private bool IsValidSubtype(IAttributeMap3 attributes)
    {
        if (attributes == null)
        {
            return false;
        }

        if (!attributes.Contains(StringTable.GetString(1487066504)) || attributes[StringTable.GetString(1487066504)].GetReference() == null)
        {
            return true;
        }

        if (attributes[StringTable.GetString(1487066504)].GetReference().GetPrevious() != StringTable.GetString(1487549288))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Add a annotation to the collection with consideration of the page rotation.
    /// </summary>
    /// <param name="annotation">Annotation for add.</param>
    /// <param name="considerRotation">considerRotation.</param>
    public void Add(Annotation annotation, bool considerRotation)
    {
        // When considerRotation is false or the page rotation is None, the rectangle is stored
        // unchanged.
        if (considerRotation && this.page.Rotate != Rotation.None)
        {
            var rect = annotation.Rect;
            // The reversed rotation matrix maps a rectangle given in the rotated view back into
            // unrotated page space before the plain Add stores it.
            rect = this.page.RotationMatrix.Reverse().Transform(rect);
            annotation.Rect = rect;
        }

        this.Add(annotation);
    }

    /// <summary>
    /// Add an annotation to the collection.
    /// </summary>
    /// <param name="annotation">Annotation to add.</param>
    public void Add(Annotation annotation)
    {
        // Widget annotations are rejected unless their runtime type name equals a fixed string, so
        // only one exact widget type passes.
        if (annotation is WidgetAnnotation && annotation.GetType().Name != StringTable.GetString(1487551491))
        {
            throw new ArgumentException(StringTable.GetString(1487551594));
        }

        this.EnsureAnnotationArray();
        // A dictionary owned by another document is imported into this page's document first. The
        // imported copy, not the caller's dictionary, goes into the array and the list, so the
        // indexer later resolves a new Annotation rather than returning the caller's object.
        if (annotation.GetEngineDict().GetOwnerDocument() != this.pageNode.GetOwnerDocument())
        {
            var pdfAnnotation = this.page.EngineDocument.GetObjectImporter().ImportObject((IPdfObject)annotation.GetEngineDict()) as IListNode;
            if (annotation.GetEngineAttributes().Contains(StringTable.GetString(1487068567)))
            {
                // If the source carries this key, the copy's entry is pointed at this page's node
                // instead of the value imported with it.
                pdfAnnotation.GetStreamData().Set(StringTable.GetString(1487068567), (IPdfObject)this.page.PageNode);
            }

            this.pageNode.GetContents().GetClip().Add((IPdfObject)pdfAnnotation);
            this.list.Add(new AnnotationEntry(pdfAnnotation, this.page));
        }
        else
        {
            // An annotation from the same document shares the caller's dictionary between the
            // array and the entry.
            this.pageNode.GetContents().GetClip().Add((IPdfObject)annotation.GetEngineDict());
            this.list.Add(new AnnotationEntry(annotation.GetEngineDict(), this.page));
        }
    }

    /// <summary>
    /// Delete an annotation from the collection.
    /// </summary>
    /// <param name="index">Index of annotation to delete.</param>
    public void Delete(int index)
    {
        var annotations = this.pageNode.GetContents().GetClip();
        // The index is 1-based against the list: 1 is the first annotation.
        if (index < 1 || index > this.Count)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString(1487552393), StringTable.GetString(1487552388));
        }

        // The annotation's own Delete runs while it is still at this position, before it is
        // removed from the list and the array.
        var annotation = this.GetAnnotation(index);
        annotation.Delete();
        this.list.RemoveAt(index - 1);
        // The array slot is matched by the dictionary's GetIndex value through Clone, not by
        // position, and only the first match is removed.
        for (int i = 0; i < annotations.GetCount(); i++)
        {
            if (annotations[i].Clone() != null && annotations[i].Clone().GetIndex() == annotation.GetEngineDict().GetIndex())
            {
                annotations.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Delete all annotations.
    /// </summary>
    public void Delete()
    {
        if (this.pageNode.GetContents().GetClip() != null)
        {
            // The count is re-read each pass, since RemoveAt(0) shifts the remaining items down.
            // The array is emptied after the loop, including items the list skipped.
            while (this.Count > 0)
            {
                this.GetAnnotation(1).Delete();
                if (this.GetAnnotation(1) is PDF3DAnnotation)
                {
                    (this.GetAnnotation(1) as PDF3DAnnotation).ClearImagePreview();
                }

                this.list.RemoveAt(0);
            }

            while (this.pageNode.GetContents().GetClip().GetCount() > 0)
            {
                this.pageNode.GetContents().GetClip().RemoveAt(0);
            }
        }

        // The list is cleared even when there is no array, so Count is 0 afterwards either way.
        this.list.Clear();
    }

    private Annotation GetAnnotation(int index)
    {
        // Valid indices run from 1 to Count; for example with 3 annotations, 0, -1 and 4 all throw
        // IndexOutOfRangeException.
        if (index <= 0 || index > this.Count)
        {
            throw new IndexOutOfRangeException(StringTable.GetString(1487552496));
        }

        return this.GetAnnotationUnchecked(index);
    }

    internal Annotation GetAnnotationUnchecked(int index)
    {
        // No bounds check is made here; callers loop from 1 to Count. The entry builds and caches
        // its Annotation on first access.
        return this.list[index - 1].ResolveAnnotation();
    }

    /// <summary>
    /// Copy collection to array.
    /// </summary>
    /// <param name="array">Array to copy.</param>
    /// <param name="index">Start index.</param>
    public void CopyTo(Annotation[] array, int index)
    {
        // Items are written in enumeration order starting at index. The array needs room from that
        // position onward, or SetValue throws.
        foreach (Annotation annotation in this)
        {
            array.SetValue(annotation, index);
            index++;
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Each enumerator resolves every entry up front into its own list, so changes made to the
        // collection during a foreach do not affect what it yields.
        return new AnnotationEnumerator(this.list, this.page);
    }

    /// <summary>
    /// Returns enumerator for collection.
    /// </summary>
    /// <returns>Enumerator of collection.</returns>
    public IEnumerator<Annotation> GetEnumerator()
    {
        return new AnnotationEnumerator(this.list, this.page);
    }

    /// <summary>
    /// Accept collection visitor.
    /// </summary>
    /// <param name="visitor">Visitor to accept.</param>
    public void Accept(AnnotationSelector visitor)
    {
        // An empty collection returns at once; null items met during enumeration are skipped.
        if (this.Count <= 0)
        {
            return;
        }

        foreach (Annotation annot in this)
        {
            if (annot == null)
            {
                continue;
            }

            annot.Accept(visitor);
        }
    }

    /// <summary>
    /// Delete an annotation from the collection.
    /// </summary>
    /// <param name="annotation">Annotation to delete.</param>
    public void Delete(Annotation annotation)
    {
        // The list entry is removed first by dictionary index; the array slot is then found by the
        // same GetIndex comparison used in Delete(int).
        this.list.RemoveAnnotation(annotation);
        int index = -1;
        if (this.pageNode.GetContents().GetClip() != null)
        {
            for (int i = 0; i < this.pageNode.GetContents().GetClip().GetCount(); i++)
            {
                if (this.pageNode.GetContents().GetClip()[i].Clone() != null
                    && this.pageNode.GetContents().GetClip()[i].Clone().GetIndex() == annotation.GetEngineDict().GetIndex())
                {
                    index = i;
                    break;
                }
            }

            if (index != -1)
            {
                this.pageNode.GetContents().GetClip().RemoveAt(index);
            }

            // The widget is detached from its parent field only inside this branch, that is, only
            // when the page has an annotation array.
            var widgetAnnotation = annotation as WidgetAnnotation;
            if (widgetAnnotation != null)
            {
                var field = widgetAnnotation.Parent;
                field?.RemoveAnnot(annotation);
            }
        }
    }

    /// <summary>
    /// Clear the annotation collection.
    /// </summary>
    public void Clear()
    {
        // Clear goes through Delete(), which deletes each annotation and empties both the list and
        // the array.
        this.Delete();
    }

    /// <summary>
    /// Returns support of annotation in the collection.
    /// </summary>
    /// <param name="annotation">Annotation to search.</param>
    /// <returns>True if in collection, if not - returns false.</returns>
    public bool Contains(Annotation annotation)
    {
        // Membership compares dictionary GetIndex values, so a different Annotation instance over
        // the same dictionary counts as contained.
        return this.list.IndexOfAnnotation(annotation) >= 0;
    }

    /// <summary>
    /// Delete an annotation from the collection.
    /// </summary>
    /// <param name="annotation">Annotation to remove.</param>
    /// <returns>True if removed, if not - returns False.</returns>
    public bool Remove(Annotation annotation)
    {
        // Remove returns false without changing anything when the annotation is not in the list.
        if (this.Contains(annotation))
        {
            this.Delete(annotation);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gets a value indicating whether is read-only.
    /// </summary>
    public bool IsReadOnly => false;

    /// <summary>
    /// Gets count of collection elements.
    /// </summary>
    public int Count => this.list.Count;

    /// <summary>
    /// Gets annotation by index.
    /// </summary>
    public Annotation this[int index] => this.GetAnnotation(index);

    /// <summary>
    /// Finds an annotation by name, searches over all collection.
    /// </summary>
    /// <param name="name">Name that used to search.</param>
    /// <returns>Annotation found.</returns>
    public Annotation FindByName(string name)
    {
        // Returns the first annotation in list order whose Name equals name, or null. Each
        // annotation checked is resolved and cached on the way.
        Annotation result = null;
        for (int i = 1; i <= this.Count; i++)
        {
            Annotation current = this.GetAnnotationUnchecked(i);
            if (current.Name == name)
            {
                result = current;
                break;
            }
        }

        return result;
    }

    internal void BindActions()
    {
        // Each annotation has its actions bound to the page node before its FinalizeContent runs.
        for (int index = 1; index <= this.Count; index++)
        {
            Annotation item = this.GetAnnotationUnchecked(index);
            this.ProcessAnnotationActions(item);
            item.FinalizeContent();
        }
    }

    private void ProcessAnnotationActions(Annotation item)
    {
        // Null entries in Actions are skipped.
        foreach (PdfAction action in item.Actions)
        {
            action?.SetAcroFormPage(this.page.PageNode);
        }

        var widgetAnnotation = item as WidgetAnnotation;
        // The activation action is bound here, apart from the event actions that
        // ProcessWidgetAnnotationActions binds.
        if (widgetAnnotation?.OnActivated != null)
        {
            widgetAnnotation.OnActivated.SetAcroFormPage(this.page.PageNode);
        }

        if (widgetAnnotation != null)
        {
            this.ProcessWidgetAnnotationActions(widgetAnnotation);
        }

        var linkAnnotation = item as LinkAnnotation;
        linkAnnotation?.Action?.SetAcroFormPage(this.page.PageNode);
    }

    private void ProcessWidgetAnnotationActions(WidgetAnnotation widgetAnnotation)
    {
        // Each of the fourteen named action slots is bound to the page node when it is set; empty
        // slots are skipped.
        var node = this.page.PageNode;
        var actions = widgetAnnotation.Actions;
        actions.OnCalculate?.SetAcroFormPage(node);
        actions.OnEnter?.SetAcroFormPage(node);
        actions.OnExit?.SetAcroFormPage(node);
        actions.OnFormat?.SetAcroFormPage(node);
        actions.OnValidate?.SetAcroFormPage(node);
        actions.OnClosePage?.SetAcroFormPage(node);
        actions.OnHidePage?.SetAcroFormPage(node);
        actions.OnLostFocus?.SetAcroFormPage(node);
        actions.OnModifyCharacter?.SetAcroFormPage(node);
        actions.OnOpenPage?.SetAcroFormPage(node);
        actions.OnReceiveFocus?.SetAcroFormPage(node);
        actions.OnShowPage?.SetAcroFormPage(node);
        actions.OnPressMouseBtn?.SetAcroFormPage(node);
        actions.OnReleaseMouseBtn?.SetAcroFormPage(node);
    }

    private sealed class AnnotationEntryList : List<AnnotationEntry>
    {
        public int IndexOfAnnotation(Annotation annotation)
        {
            int index = -1;

            for (int k = 0; k < this.Count; k++)
            {
                // Entries are matched by the GetIndex of their engine dictionaries. The first
                // match wins, and -1 means none was found.
                if (this[k].GetAnnotationDict().GetIndex() == annotation.GetEngineDict().GetIndex())
                {
                    index = k;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Removes at most one entry and returns whether one was found.
        /// </summary>
        public bool RemoveAnnotation(Annotation annotation)
        {
            var index = this.IndexOfAnnotation(annotation);
            if (index != -1)
            {
                this.RemoveAt(index);
            }

            return index != -1;
        }
    }

    private sealed class AnnotationEntry
    {
        private IListNode dictionary;
        private Annotation annotation;
        private Page page;

        /// <summary>
        /// An entry made from a dictionary builds its Annotation lazily in ResolveAnnotation.
        /// </summary>
        public AnnotationEntry(IListNode dictionary, Page page)
        {
            this.dictionary = dictionary;
            this.page = page;
        }

        /// <summary>
        /// An entry made from an Annotation is already resolved and takes its dictionary from that
        /// object.
        /// </summary>
        public AnnotationEntry(Annotation annotation, Page page)
        {
            this.annotation = annotation;
            this.page = page;
            this.dictionary = this.annotation.GetEngineDict();
        }

        public Annotation ResolveAnnotation()
        {
            // CreateFromDict runs at most once per entry; later calls return the cached object.
            if (this.annotation == null)
            {
                this.annotation = Annotation.CreateFromDict(this.dictionary, this.page);
            }

            return this.annotation;
        }

        public IListNode GetAnnotationDict()
        {
            return this.dictionary;
        }
    }

    private sealed class AnnotationEnumerator : IEnumerator<Annotation>
    {
        private readonly List<Annotation> list;
        private readonly Page page;
        private int position = -1;

        public AnnotationEnumerator(List<AnnotationEntry> entries, Page page)
        {
            this.list = new List<Annotation>();
            foreach (AnnotationEntry entry in entries)
            {
                // If an entry fails to resolve and the page ignores corrupted annotations, it is
                // dropped, so enumeration can yield fewer items than Count. Otherwise the
                // exception leaves the constructor and reaches the caller of GetEnumerator.
                try
                {
                    this.list.Add(entry.ResolveAnnotation());
                }
                catch (Exception)
                {
                    if (!page.IgnoresCorruptedAnnotations())
                    {
                        throw;
                    }
                }
            }

            this.page = page;
        }

        public bool MoveNext()
        {
            // Position starts at -1, so the first MoveNext lands on 0. Reading Current before that
            // call or after the end throws from the list indexer.
            this.position++;
            return this.position < this.list.Count;
        }

        public void Reset()
        {
            this.position = -1;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Gets current element.
        /// </summary>
        public Annotation Current => this.list[this.position];

        object IEnumerator.Current => this.Current;
    }
}
