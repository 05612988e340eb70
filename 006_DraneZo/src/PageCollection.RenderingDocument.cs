using Aspose.Rendering;

using Pdf = DraneZo;

/// <summary>
/// Represents the rendering document.
/// </summary>
internal sealed partial class PageCollection : System.Collections.CollectionBase, System.Collections.IEnumerator, System.Collections.IEnumerable {
    #region Public members

    #region Methods

    /// <summary>
    /// Initializes a new instance of <see cref="PageCollection"/> class.
    /// </summary>
    public PageCollection() {
    }

    /// <summary>
    /// Adds the specified <see cref="Aspose.Rendering.GarmenixPage"/> to the collection.
    /// </summary>
    /// <param name="value">The value to add.</param>
    internal int AddPage(GarmenixPage value) {
        return this.List.Add(value);
    }

    /// <summary>
    /// Saves the rendering document into a file.
    /// </summary>
    /// <param name="path">The path to where save rendering document.</param>
    public void Save(string path) {
        // File.Create overwrites any existing file at path.
        using (System.IO.Stream stream = System.IO.File.Create(path)) {
            ExportContext w = new ExportContext();
            NodeWriter bw = new NodeWriter(stream, w);

            for (int i = 0; i < this.Count; i++) {
                // Pages are written in index order, and every item must cast to GarmenixNode.
                bw.Write((GarmenixNode)this[i]);
            }

            // Runs once, after the last page and while the stream is still open, so it has to stay
            // after the loop and inside the using block.
            bw.Write();
        }
    }

    #endregion


    #region IEnumerator implementation

    void System.Collections.IEnumerator.Reset() {
        this.__Enumenrator__.Reset();
    }

    bool System.Collections.IEnumerator.MoveNext() {
        return this.__Enumenrator__.MoveNext();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        // Each call replaces the shared enumerator, so Reset, MoveNext and Current always act on
        // the one most recently returned.
        this.__Enumenrator__ = this.List.GetEnumerator();
        this.__Enumenrator__.Reset();
        return this.__Enumenrator__;
    }

    #endregion


    #region Properties

    /// <summary>
    /// Returns <see cref="GarmenixPage"/> at the specified index.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public GarmenixPage this[int index] {
        get {
            return (GarmenixPage)List[index];
        }

        set {
            List[index] = value;
        }
    }

    #endregion


    #region IEnumerator properties

    object System.Collections.IEnumerator.Current {
        get {
            return this.__Enumenrator__.Current;
        }
    }

    #endregion

    #endregion
}
