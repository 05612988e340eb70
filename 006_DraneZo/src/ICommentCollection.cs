/*
 * Disposable contract built on IScopeBuilder and INode, with get and set for a tte list and a veu
 * date, but only a getter for the lcf author.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

internal interface ICommentCollection: IScopeBuilder, INode, System.IDisposable
{
    System.Collections.Generic.List<tte> GetComments();
    void SetComments( System.Collections.Generic.List<tte> comments );
    lcf GetAuthor();
    veu GetDate();
    void SetDate( veu date );
}
