/*
 * Declares one method that returns an fyx collection.
 */
using DraneZo;

internal interface ICollectionProvider
{
    fyx GetCollection();
}
