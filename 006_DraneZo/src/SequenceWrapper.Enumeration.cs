using System.Collections;
using System.Collections.Generic;

#pragma warning disable 660, 661

/// <summary>
/// Preencapsulated `IEnumerable' interface.
/// Provides un-modifiable access to elements.
/// </summary>
/// <typeparam name="T0">Type of elements.</typeparam>
internal partial struct SequenceWrapper
    <
        T0
    > : IEnumerable
            <
                T0
            >, IEnumerable
    where T0: SequenceElement
{
    #region Initialization
    /// <summary>
    /// Initializes new instance of this class by specifying underlying
    /// collection as <see cref="IEnumerable"/> interface.
    /// </summary>
    /// <param name="source">Underlying collection.</param>
    public SequenceWrapper
        (
            IEnumerable<T0> source
        )
    {
        Guard.tzy(source, StringTable.bbft(-1211663035));

        avwl = source;
    }

    static SequenceWrapper()
    {
        // Runs once per element type, giving every closed type its own empty wrapper for the null
        // fallbacks below.
        avwk = new SequenceWrapper
                   <
                       T0
                   > (EmptySequences.aysv<T0>());
    }
    #endregion

    #region Other operations
    /// <summary>
    /// Obtains enumerator associated witht the object.
    /// </summary>
    /// <returns>
    /// Enumerator that can be used for obtaining access to this object
    /// elements.
    /// </returns>
    public IEnumerator<T0> GetEnumerator()
    {
        // A default value of this struct skips the constructor and leaves the source null, so it
        // enumerates as the shared empty instance instead of throwing.
        if (null == avwl)
            return avwk.
                   GetEnumerator();

        return avwl.GetEnumerator();
    }

    /// <summary>
    /// Delegates so the non-generic path also gets the null fallback.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    #endregion

    /// <summary>
    /// Gets indexer to elements.
    /// </summary>
    /// <returns>
    /// Elements selected by the specified index.
    /// </returns>
    [global::System.Runtime.CompilerServices.IndexerName("Elements")]
    public ISequenceView
        <
            SequenceElement
        > this
        [
            object index
        ]
    {
        get
        {
            // A wrapper with no source has nothing to project, so the index is ignored and the
            // empty view is returned.
            if (null == avwl)
                return (ISequenceView<SequenceElement>)
                       SequenceWrapper<SequenceElement>.avwk;

            return (ISequenceView<SequenceElement>)
                   new SequenceWrapper<SequenceElement>
                   (
                       Enumerables.
                       jon
                           <
                               T0,
                               SequenceElement
                           > (avwl, index)
                   );
        }
    }

    #region `IEquatable' support
    /// <summary>
    /// Checks whether this and specified objects are equal or not.
    /// </summary>
    /// <param name="that">Object that should be tested.</param>
    /// <returns>
    /// `True', if both objects are equal; otherwise - `False'.
    /// </returns>
    /// <remarks>
    /// Two objects will be considered equal if and only if underlying
    /// collections are equal or are both `null's.
    /// </remarks>
    public bool Equals (SequenceWrapper
                <
                    T0
                > that)
    {
        // The static object.Equals is true when both sources are null or the same reference;
        // otherwise the source's own Equals decides.
        return Equals
        (
            avwl,
            that.avwl
        );
    }

    /// <summary>
    /// Checks wherher this and another objects are equal or not.
    /// </summary>
    /// <param name="that">Object that should be tested.</param>
    /// <returns>
    /// `True', if both objects have the same type and are equal; otherwise
    /// - `False'.
    /// </returns>
    /// <remarks>
    /// Objects are consider equal if and only if they have the same type,
    /// and are equal as if here would both strongly typed.
    /// </remarks>
    public override bool Equals (object that)
    {
        // A boxed wrapper of a different element type never compares equal, even over the same
        // collection.
        return that is SequenceWrapper
                <
                    T0
                > &&
            Equals
            (
                (SequenceWrapper
                    <
                        T0
                    >) that
            );
    }

    /// <summary>
    /// Gets hash code of the object.
    /// </summary>
    /// <returns>
    /// Hash code of unerlying collection.
    /// If such is `null' - `0' is returned.
    /// </returns>
    public override int GetHashCode()
    {
        // Returns 0 for a null source so that default wrappers, which compare equal, also hash
        // alike.
        if (null == avwl)
            return 0;

        return avwl.GetHashCode();
    }
    #endregion
}
