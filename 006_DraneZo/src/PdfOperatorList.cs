using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo;

/// <summary>
/// Class representing collection of Operators
/// </summary>
internal sealed class PdfOperatorList : BaseOperatorCollection
{
    #region Fields

    /// <summary>
    /// Indexed members (indexer, Insert, GetOperatorAt, RemoveOperatorAt) are 1-based and subtract
    /// one; Add, CopyTo, enumeration and Count work on the list directly.
    /// </summary>
    private List<Operator> _list;
    private bool _isFastTextExtractionMode;
    /// <summary>
    /// Stays null unless a constructor taking a container or collection sets it, so
    /// GetParentCollection can return null.
    /// </summary>
    private INodeContainer _gs;
    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor
    /// </summary>
    public PdfOperatorList()
    {
        _list = new List<Operator>();
    }

    /// <summary>
    /// Constructor with specified list
    /// </summary>
    /// <param name="list">List of opearators</param>
    public PdfOperatorList(List<Operator> list)
    {
        // Keeps the caller's list itself, so later changes on either side show in both.
        _list = list;
    }

    /// <summary>
    /// Constructor with parent container and list
    /// </summary>
    /// <param name="gs">Parent container</param>
    /// <param name="list">List of operators</param>
    public PdfOperatorList(INodeContainer gs, List<Operator> list)
    {
        _list = list;
        _gs = gs;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="operatorCollection">Operator collection</param>
    public PdfOperatorList(OperatorCollection operatorCollection)
    {
        // Copies the operators into a new list, so edits here leave the source collection
        // unchanged.
        _list = new List<Operator>(operatorCollection.GetOperators().ToArray());
        _gs = operatorCollection.GetResources();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets operator at specified index
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public override Operator this[int index]
    {
        // Position 1 is the first operator; 0 or Count + 1 throws ArgumentOutOfRangeException.
        get { return _list[index - 1]; }
        set { _list[index - 1] = value; }
    }

    /// <summary>
    /// Gets count of operators
    /// </summary>
    public override int Count
    {
        get { return _list.Count; }
    }

    /// <summary>
    /// Gets or sets flag if fast text extraction have to be used
    /// </summary>
    public override bool IsFastTextExtractionMode
    {
        get { return _isFastTextExtractionMode; }
        internal set { _isFastTextExtractionMode = value; }
    }

    /// <summary>
    /// Gets flag if colleciton is read only
    /// </summary>
    public override bool IsReadOnly
    {
        get { return false;}
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets enumerator
    /// </summary>
    /// <returns></returns>
    public override IEnumerator<Operator> GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    /// <summary>
    /// Copies operators to array
    /// </summary>
    /// <param name="array">Target array</param>
    /// <param name="arrayIndex">Starting index</param>
    public override void CopyTo(Operator[] array, int arrayIndex)
    {
        _list.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// No actions needed
    /// </summary>
    public override void SuppressUpdate()
    {
    }

    /// <summary>
    /// No actions needed
    /// </summary>
    public override void ResumeUpdate()
    {
        //no need to do anything
    }

    /// <summary>
    /// Inserts operator at desired position
    /// </summary>
    /// <param name="index">Index</param>
    /// <param name="item">Operator to insert</param>
    public override void Insert(int index, Operator item)
    {
        // Index runs from 1 to Count + 1; Count + 1 appends at the end.
        _list.Insert(index - 1, item);
    }

    /// <summary>
    /// Adds operator to collection
    /// </summary>
    /// <param name="item">Operator to add</param>
    public override void Add(Operator item)
    {
        _list.Add(item);
    }

    /// <summary>
    /// Adds range of operators
    /// </summary>
    /// <param name="op">Operator list to get operators from</param>
    public void AppendCollection(PdfOperatorList op)
    {
        // Copies the other list's operators into this one; both then share the same operator
        // objects.
        _list.AddRange(op._list);
    }

    /// <summary>
    /// Gets operator at specified position
    /// </summary>
    /// <param name="pos">Position</param>
    /// <returns>Operator</returns>
    internal override Operator GetOperatorAt(int pos)
    {
        return _list[pos - 1];
    }

    /// <summary>
    /// Not used
    /// </summary>
    internal override void Optimize()
    {
        //do nothing
    }

    /// <summary>
    /// Removes operator at specified position
    /// </summary>
    /// <param name="pos">Position</param>
    internal override void RemoveOperatorAt(int pos)
    {
        _list.RemoveAt(pos - 1);
    }

    /// <summary>
    /// Cancels update
    /// </summary>
    public override void CancelUpdate()
    {
        //do nothing
    }

    /// <summary>
    /// Returns operator list
    /// </summary>
    /// <returns>Operator list</returns>
    internal override List<Operator> GetOperatorList()
    {
        // Returns the live list, so changes through it affect this collection and are 0-based.
        return _list;
    }

    /// <summary>
    /// Removes operator
    /// </summary>
    /// <param name="item">Operator</param>
    /// <returns></returns>
    public override bool Remove(Operator item)
    {
        return _list.Remove(item);
    }

    /// <summary>
    /// Returns if collection contains operator
    /// </summary>
    /// <param name="item">Operator</param>
    /// <returns>True if contains, false otherwise</returns>
    public override bool Contains(Operator item)
    {
        return _list.Contains(item);
    }

    /// <summary>
    /// Clears colleciton
    /// </summary>
    public override void Clear()
    {
        _list.Clear();
    }

    /// <summary>
    /// Gets parent container
    /// </summary>
    /// <returns></returns>
    internal override INodeContainer GetParentCollection()
    {
        return _gs;
    }

    /// <summary>
    /// Gets flag if collection is empty
    /// </summary>
    /// <returns>True if empty, false otherwise</returns>
    internal override bool IsEmpty()
    {
        return Count == 0;
    }


    #endregion
}
