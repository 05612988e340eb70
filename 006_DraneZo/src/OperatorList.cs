using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo;

/// <summary>
/// Operator collection backed by a List that uses one-based indexing. Index 1 maps to contents[0],
/// so index 0 throws ArgumentOutOfRangeException.
/// </summary>
internal sealed class OperatorList : BaseOperatorCollection
{
    private List<Operator> contents;
    private bool fastTextExtractionMode;
    private DocumentContext pdfPage;

    public OperatorList()
    {
        contents = new List<Operator>();
    }

    /// <summary>
    /// The list passed in is kept, not copied, so changes made through this collection are visible
    /// to the caller's list and the reverse.
    /// </summary>
    public OperatorList(List<Operator> contents)
    {
        this.contents = contents;
    }

    public OperatorList(DocumentContext page, List<Operator> contents)
    {
        this.contents = contents;
        pdfPage = page;
    }

    public OperatorList(OperatorCollection source)
    {
        // The source's operators are copied into a new list, while the owner page is shared with
        // the source.
        this.contents = new List<Operator>(source.GetOperatorSequence().ToArray());
        pdfPage = source.GetOwner();
    }

    /// <summary>
    /// Gets or sets operator at the specified index
    /// </summary>
    /// <param name="index">Index of operator, witch need to set or get</param>
    /// <returns>Operator, containded in collection</returns>
    public override Operator this[int index]
    {
        get { return contents[index - 1]; }
        set { contents[index - 1] = value; }
    }

    /// <summary>
    /// Gets enumerator that can be used to iterate through collection (to be implemented according to IEnumerable interface)
    /// </summary>
    public override IEnumerator<Operator> GetEnumerator()
    {
        return contents.GetEnumerator();
    }

    public override void CopyTo(Operator[] array, int arrayIndex)
    {
        contents.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Gets count of operators in collection (to be implemented according to IEnumerable interface) 
    /// </summary>
    public override int Count
    {
        get { return contents.Count; }
    }

    /// <summary>
    /// Gets sign, if result collection can be used for fast text extraction  
    /// </summary>
    public override bool IsFastTextExtractionMode
    {
        get { return fastTextExtractionMode; }
    }

    internal override void SetFastTextExtractionMode(bool value)
    {
        fastTextExtractionMode = value;
    }

    /// <summary>
    /// The update-batching hooks do nothing here because there is no page content to rewrite on
    /// change.
    /// </summary>
    public override void SuppressUpdate()
    {
    }

    public override void ResumeUpdate()
    {
    }

    public override void Insert(int index, Operator item)
    {
        // The index is one-based. Insert(Count + 1, x) appends.
        contents.Insert(index - 1, item);
    }

    public override void Add(Operator item)
    {
        contents.Add(item);
    }

    public void AddRange(OperatorList collection)
    {
        this.contents.AddRange(collection.contents);
    }

    /// <summary>
    /// Returns operator by index
    /// </summary>
    /// <param name="index">Operator index</param>
    /// <returns>Operator</returns>
    internal override Operator GetOperatorAt(int index)
    {
        return contents[index - 1];
    }

    internal override void Reset()
    {
    }

    /// <summary>
    /// Removes the operator at specified index
    /// </summary>
    /// <param name="index"></param>
    internal override void RemoveAt(int index)
    {
        contents.RemoveAt(index - 1);
    }

    public override void CancelUpdate()
    {
    }

    /// <summary>
    /// Returns collection content
    /// </summary>
    /// <returns></returns>
    internal override List<Operator> GetOperators()
    {
        // Returns the live backing list, not a copy.
        return contents;
    }


    public override bool Remove(Operator item)
    {
        return contents.Remove(item);
    }

    public override bool Contains(Operator item)
    {
        return contents.Contains(item);
    }

    public override void Clear()
    {
        contents.Clear();
    }

    internal override DocumentContext GetOwner()
    {
        return pdfPage;
    }

    internal override bool IsEmpty()
    {
        return Count == 0;
    }

    public override bool IsReadOnly
    {
        get { return false; }
    }
}
