/*
 * Keeps a page's annotations as wrappers that track the entries of the attribute array on the page
 * dictionary's root, and builds each Annotation object only when it is first read. The constructor
 * fills the wrapper list from the array, and Add, Delete and Remove change the array and the
 * wrapper list together. Public indexes are 1-based and checked against Count, while both lists
 * are 0-based underneath. Enumeration builds every annotation up front into a snapshot.
 * ProcessAnnotations passes each annotation's actions, including widget and link actions, the
 * page's hbcw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace DraneZo.Annotations;

public sealed class AnnotationCollection : ICollection<Annotation>
{
    /// <summary>
    /// The page whose Rotate, RotationMatrix, hbcv and hbcw are used when adding, copying and
    /// processing annotations.
    /// </summary>
    private Page ownerPage;

    /// <summary>
    /// Taken from page.hbcw. The attribute array on its root holds the annotation entries this
    /// collection edits.
    /// </summary>
    internal INodeDocument pageDictionary;

    private AnnotationEntryList annotations;

    /// <summary>
    /// Only exposed through SyncRoot. IsSynchronized reports false, and no method here locks on it.
    /// </summary>
    private readonly object syncRoot;

    public bool IsSynchronized => false;

    public object SyncRoot => syncRoot;

    public int Count => annotations.Count;

    public bool IsReadOnly => false;

    /// <summary>
    /// A wrapper is made only for items whose __n7357433a765929c19182e2ef result is non-null and
    /// passes IsAnnotationDictionary, so skipped items have no wrapper. No Annotation object is
    /// built yet. A root without an attribute array leaves the collection empty.
    /// </summary>
    internal AnnotationCollection(Page page)
    {
        syncRoot = new object();
        annotations = new AnnotationEntryList();
        pageDictionary = page.hbcw;
        ownerPage = page;
        if (page.hbcw.GetRoot().GetAttributesCopy() != null)
        {
            foreach (PdfObject item in pageDictionary.GetRoot().GetAttributesCopy())
            {
                if (item.__n7357433a765929c19182e2ef() != null && IsAnnotationDictionary(item.__n7357433a765929c19182e2ef()))
                {
                    annotations.Add(new LazyAnnotation(NumberHelper.fblr(item, pageDictionary), page));
                }
            }
        }        
    }

    /// <summary>
    /// Add calls this before appending, so a page with no attribute array gets one on first use.
    /// </summary>
    internal void EnsureAnnotationList()
    {
        if (pageDictionary.GetRoot().GetAttributesCopy() == null)
        {
            pageDictionary.GetRoot().SetAttributes(new ObjectReference(pageDictionary));
        }
    }

    /// <summary>
    /// A dictionary counts as an annotation unless it has the keyed entry and that entry resolves
    /// to a name other than the expected one. A missing key, or an entry whose
    /// __n001a7ec2e0f0515ff0fb69f6 result is null, is accepted. Null input returns false.
    /// </summary>
    private bool IsAnnotationDictionary(IDocumentCollection ann)
    {
        if (ann == null)
        {
            return false;
        }

        if (ann.__n74655e28256c12454c1bc034(StringTable.alfo(-1309891752)))
        {
            if (ann[StringTable.alfo(-1309891752)].__n001a7ec2e0f0515ff0fb69f6() != null && ann[StringTable.alfo(-1309891752)].__n001a7ec2e0f0515ff0fb69f6().__n302a289e8379c57f6ec58a5c() != StringTable.alfo(-1310431658))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Add an Annotation item to the collection.
    /// </summary>
    /// <param name="annotation">Annotation to add</param>
    /// <param name="considerRotation">if true then any rotation of the associated page is considered in positioning.</param>
    public void Add(Annotation annotation, bool considerRotation)
    {
        // The reverse of the page rotation matrix maps Rect back into unrotated page space before
        // adding. When considerRotation is false or Rotate is None, Rect is not touched.
        if (considerRotation == true && ownerPage.Rotate != DraneZo.Rotation.None)
        {
            Rectangle r = ownerPage.RotationMatrix.Reverse().Transform(annotation.Rect);
            annotation.Rect = r;
        }

        Add(annotation);
    }

    /// <summary>
    /// Add a new Annotation item to the collection.
    /// </summary>
    /// <param name="annotation">Annotation to add</param>
    public void Add(Annotation annotation)
    {
        // A widget annotation passes only when its runtime type name equals the one allowed name.
        // Any other widget subclass throws ArgumentException before anything is changed.
        if (annotation is WidgetAnnotation && annotation.GetType().Name != StringTable.alfo(-1310432008))
        {
            throw new ArgumentException(StringTable.alfo(-1310432031));
        }

        EnsureAnnotationList();
        // A node from another document namespace is copied into this page's document through hbcv,
        // and only the copy is linked in.
        if (!ReferenceEquals(annotation.gvrj().GetNamespace(), pageDictionary.GetNamespace()))
        {
            IStyledNode copy = ownerPage.hbcv.gxgs().fveq(annotation.gvrj()) as IStyledNode;
            // When the source has the keyed entry, the copy's entry is set to ownerPage.hbcw,
            // which is the object pageDictionary also holds.
            if (annotation.gvrk().__n74655e28256c12454c1bc034(StringTable.alfo(-1309889671)))
            {
                copy.__n7357433a765929c19182e2ef().__ncf24face025476edee95ca0b(StringTable.alfo(-1309889671), ownerPage.hbcw);
            }

            pageDictionary.GetRoot().GetAttributesCopy().Add(copy);
            annotations.Add(new LazyAnnotation(copy, ownerPage));
            return;
        }

        pageDictionary.GetRoot().GetAttributesCopy().Add(annotation.gvrj());
        // The wrapper is given only the node, not the caller's Annotation instance, so GetOrCreate
        // later produces an object through Annotation.gvry.
        annotations.Add(new LazyAnnotation(annotation.gvrj(), ownerPage));
    }

    public void Delete(int index)
    {
        IBrushList dict = pageDictionary.GetRoot().GetAttributesCopy();
        // The index is 1-based and checked against the page array length. Only the page array
        // entry and its wrapper are removed.
        if (index < 1 || index > dict.GetLength())
        {
            throw new ArgumentOutOfRangeException(StringTable.alfo(-1310430398), StringTable.alfo(-1310430345));
        }

        // GetCheckedAnnotation also requires index <= Count. For example, with an array length of
        // 3 and 2 wrappers, index 3 passes the check above but throws IndexOutOfRangeException
        // here, before anything is removed.
        GetCheckedAnnotation(index).__n9c515f06772ca32dc01a0d18();
        dict.RemoveAt(index - 1);
        annotations.RemoveAt(index - 1);
    }

    public void Delete()
    {
        // A 3D annotation's preview image is cleared before its entry is dropped. The wrapper list
        // is shrunk alongside the array and cleared at the end, even when the page has no array.
        if (pageDictionary.GetRoot().GetAttributesCopy() != null)
        {
            while (pageDictionary.GetRoot().GetAttributesCopy().GetLength() > 0)
            {
                // Array entries beyond the wrapper count are still dropped once Count reaches
                // zero.
                if (Count > 0)
                {
                    GetCheckedAnnotation(1).__n9c515f06772ca32dc01a0d18();
                    if (GetCheckedAnnotation(1) is PDF3DAnnotation)
                    {
                        (GetCheckedAnnotation(1) as PDF3DAnnotation).ClearImagePreview();
                    }

                    annotations.RemoveAt(0);
                }

                pageDictionary.GetRoot().GetAttributesCopy().RemoveAt(0);
            }
        }

        annotations.Clear();
    }

    /// <summary>
    /// The valid range is 1..Count, so 0 or Count + 1 throws IndexOutOfRangeException.
    /// </summary>
    private Annotation GetCheckedAnnotation(int index)
    {
        if (index <= 0 || index > Count)
        {
            throw new IndexOutOfRangeException(StringTable.alfo(-1310430453));
        }

        return GetAnnotation(index);
    }

    /// <summary>
    /// Has no bounds check of its own. The first read builds the Annotation and caches it in the
    /// wrapper, and later reads return that cached object.
    /// </summary>
    internal Annotation GetAnnotation(int index)
    {
        return annotations[index - 1].GetOrCreate();
    }

    /// <summary>
    /// Writes items in enumeration order starting at index, with no room check, so SetValue throws
    /// if the array is too short. Items the enumerator skips leave no slot.
    /// </summary>
    public void CopyTo(Annotation[] array, int index)
    {
        foreach (Annotation item in this)
        {
            array.SetValue(item, index++);
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new AnnotationEnumerator(annotations, ownerPage);
    }

    public IEnumerator<Annotation> GetEnumerator()
    {
        // Each call builds a fresh snapshot of built annotations, so later Add or Delete calls do
        // not change an iteration already under way.
        return new AnnotationEnumerator(annotations, ownerPage);
    }

    public void Accept(AnnotationSelector visitor)
    {
        if (Count > 0)
        {
            foreach (Annotation annotation in this)
            {
                if (annotation != null)
                {
                    annotation.Accept(visitor);
                }
            }
        }
    }

    /// <summary>
    /// The wrapper is matched by node weight and removed even when the page has no attribute array.
    /// </summary>
    public void Delete(Annotation annotation)
    {
        annotations.RemoveAnnotation(annotation);
        int num = -1;
        if (pageDictionary.GetRoot().GetAttributesCopy() != null)
        {
            for (int i = 0; i < pageDictionary.GetRoot().GetAttributesCopy().GetLength(); i++)
            {
                // An entry matches when its __nbb39e8cce5667b142d711a12 result is non-null and has
                // the same GetWeight as the annotation's node. Only the first match is removed.
                if (pageDictionary.GetRoot().GetAttributesCopy()[i].__nbb39e8cce5667b142d711a12() != null && pageDictionary.GetRoot().GetAttributesCopy()[i].__nbb39e8cce5667b142d711a12().GetWeight() == annotation.gvrj().GetWeight())
                {
                    num = i;
                    break;
                }
            }

            if (num != -1)
            {
                pageDictionary.GetRoot().GetAttributesCopy().RemoveAt(num);
            }

            // The widget's parent field gets gzhl with the annotation only when the page has an
            // attribute array.
            if (annotation is WidgetAnnotation widgetAnnotation)
            {
                DraneZo.Forms.Field parent = widgetAnnotation.Parent;
                parent?.gzhl(annotation);
            }
        }
    }

    /// <summary>
    /// Goes through Delete(), so 3D previews are cleared and the page array is emptied as well as
    /// the wrappers.
    /// </summary>
    public void Clear()
    {
        Delete();
    }

    public bool Contains(Annotation annotation)
    {
        return annotations.IndexOfAnnotation(annotation) >= 0;
    }

    /// <summary>
    /// Contains compares by node weight, so an annotation whose node has the same weight as a
    /// wrapper's node counts as present. Otherwise this returns false and changes nothing.
    /// </summary>
    public bool Remove(Annotation annotation)
    {
        if (Contains(annotation))
        {
            Delete(annotation);
            return true;
        }

        return false;
    }

    public Annotation this[int index] => GetCheckedAnnotation(index);

    /// <summary>
    /// Builds annotations in order until one's Name equals name with string ==, so every annotation
    /// before the match gets built. Returns null when nothing matches.
    /// </summary>
    public Annotation FindByName(string name)
    {
        Annotation result = null;
        for (int i = 1; i <= Count; i++)
        {
            Annotation annotation = GetAnnotation(i);
            if (annotation.Name == name)
            {
                result = annotation;
                break;
            }
        }

        return result;
    }

    internal void ProcessAnnotations()
    {
        // Count is reread on each pass. For each annotation, its actions are handled first and
        // then gvrq is called.
        int num = 1;
        while (num <= Count)
        {
            Annotation annotation = GetAnnotation(num);
            ProcessActions(annotation);
            annotation.gvrq();
            num++;
        }
    }

    /// <summary>
    /// Each non-null entry of Actions is handled first. A widget then gets OnActivated and its
    /// fourteen event actions, and a link gets its Action. Each of these receives ownerPage.hbcw.
    /// </summary>
    private void ProcessActions(Annotation a)
    {
        foreach (PdfAction action in a.Actions)
        {
            if (action != null)
            {
                action.__n989458f91d6516221591f86c(ownerPage.hbcw);
            }
        }

        if (a is WidgetAnnotation widgetAnnotation)
        {
            if (widgetAnnotation != null && widgetAnnotation.OnActivated != null)
            {
                widgetAnnotation.OnActivated.__n989458f91d6516221591f86c(ownerPage.hbcw);
            }

            ProcessWidgetActions(widgetAnnotation);
        }

        if (a is LinkAnnotation linkAnnotation && linkAnnotation.Action != null)
        {
            linkAnnotation.Action.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }
    }

    /// <summary>
    /// The fourteen properties are checked in this fixed order, and null ones are skipped.
    /// </summary>
    private void ProcessWidgetActions(WidgetAnnotation a)
    {
        if (a.Actions.OnCalculate != null)
        {
            a.Actions.OnCalculate.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnEnter != null)
        {
            a.Actions.OnEnter.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnExit != null)
        {
            a.Actions.OnExit.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnFormat != null)
        {
            a.Actions.OnFormat.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnValidate != null)
        {
            a.Actions.OnValidate.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnClosePage != null)
        {
            a.Actions.OnClosePage.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnHidePage != null)
        {
            a.Actions.OnHidePage.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnLostFocus != null)
        {
            a.Actions.OnLostFocus.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnModifyCharacter != null)
        {
            a.Actions.OnModifyCharacter.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnOpenPage != null)
        {
            a.Actions.OnOpenPage.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnReceiveFocus != null)
        {
            a.Actions.OnReceiveFocus.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnShowPage != null)
        {
            a.Actions.OnShowPage.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnPressMouseBtn != null)
        {
            a.Actions.OnPressMouseBtn.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }

        if (a.Actions.OnReleaseMouseBtn != null)
        {
            a.Actions.OnReleaseMouseBtn.__n989458f91d6516221591f86c(ownerPage.hbcw);
        }
    }

    /// <summary>
    /// Holds a node and builds its Annotation on the first GetOrCreate, then returns that same
    /// object each time. The Annotation constructor starts with the object already present.
    /// </summary>
    private sealed class LazyAnnotation
    {
        private Annotation annotation;

        private IStyledNode node;

        private Page page;

        public LazyAnnotation(IStyledNode a, Page pg)
        {
            node = a;
            page = pg;
        }

        public LazyAnnotation(Annotation a, Page pg)
        {
            annotation = a;
            page = pg;
            node = annotation.gvrj();
        }

        public Annotation GetOrCreate()
        {
            if (annotation == null)
            {
                annotation = Annotation.gvry(node, page);
            }

            return annotation;
        }

        public IStyledNode GetObject()
        {
            return node;
        }
    }

    private sealed class AnnotationEnumerator : IEnumerator<Annotation>, IDisposable, IEnumerator
    {
        private readonly List<Annotation> items;

        private int position;

        private readonly Page page;

        public Annotation Current => items[position];

        object IEnumerator.Current => Current;

        /// <summary>
        /// Every wrapper is built here. When a build throws, the item is left out only if pg.hbdj()
        /// returns true; otherwise the exception is rethrown and the enumerator is never created.
        /// </summary>
        public AnnotationEnumerator(List<LazyAnnotation> annots, Page pg)
        {
            items = new List<Annotation>();
            position = -1;
            foreach (LazyAnnotation annot in annots)
            {
                try
                {
                    items.Add(annot.GetOrCreate());
                }
                catch (Exception)
                {
                    if (!pg.hbdj())
                    {
                        throw;
                    }
                }
            }

            page = pg;
        }

        public bool MoveNext()
        {
            // Position advances even past the end. Reading Current before the first MoveNext or
            // after the last one throws from the List indexer.
            int num = position + 1;
            position = num;
            return num < items.Count;
        }

        public void Reset()
        {
            position = -1;
        }

        public void Dispose()
        {
        }
    }

    private sealed class AnnotationEntryList : List<LazyAnnotation>
    {
        public int IndexOfAnnotation(Annotation a)
        {
            int result = -1;
            for (int i = 0; i < Count; i++)
            {
                // Wrappers are compared by the GetWeight of their nodes, not by reference, and the
                // first equal weight wins.
                if (base[i].GetObject().GetWeight() == a.gvrj().GetWeight())
                {
                    result = i;
                    break;
                }
            }

            return result;
        }

        public bool RemoveAnnotation(Annotation a)
        {
            int num = IndexOfAnnotation(a);
            if (num != -1)
            {
                RemoveAt(num);
            }

            return num != -1;
        }
    }
}
