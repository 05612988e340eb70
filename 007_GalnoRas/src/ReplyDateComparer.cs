using System;
using System.Collections.Generic;
using GalnoRas.Annotation.Handler.Input.DataObjects;

/// <summary>
/// Represents replies sorter.
/// </summary>
internal sealed class ReplyDateComparer : IComparer<AnnotationReply>
{
    /// <summary>
    /// Compares the specified values.
    /// </summary>
    /// <param name="x">The first reply.</param>
    /// <param name="y">The second reply.</param>
    /// <returns>The result of comparing the reply dates of the first and the second reply.</returns>
    public int Compare(AnnotationReply x, AnnotationReply y)
    {
        // Sorts ascending by RepliedOn, oldest first. Equal dates compare as 0, so their order
        // depends on the sort used.
        return x.RepliedOn.CompareTo(y.RepliedOn);
    }
}
