/*
 * Maps one string to another through a single Transform call.
 */
using System.Linq.Expressions;

internal interface ITextTransformer
{
    string Transform( string text );
}
