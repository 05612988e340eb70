/*
 * Holds a DeclarationCollection as an IFourStateValue, built empty, from one keyword value, or
 * around a given collection, and counts as equal only to another RequestOptions whose collection
 * is equal.
 */
using System;

internal sealed class RequestOptions : IFourStateValue, IEquatable<IFourStateValue>
{
    private readonly DeclarationCollection declarations;
    public          RequestOptions()
    {
        this.declarations = new DeclarationCollection();
    }

    public        RequestOptions(IKeywordValue2 aKeywordValue)
    {
        if(aKeywordValue == null)
        {
            throw new ArgumentNullException(nameof(aKeywordValue));
        }
        
        this.declarations = new DeclarationCollection(aKeywordValue);
    }
    
    public        RequestOptions(DeclarationCollection aDeclarations)
    {
        if(aDeclarations == null)
        {
            throw new ArgumentNullException(nameof(aDeclarations));
        }
        
        // The given collection is kept by reference, not copied.
        this.declarations = aDeclarations;
    }

    public bool Equals(IFourStateValue aValue)
    {
        if (ReferenceEquals(this, aValue))
        {
            return true;
        }
        if (aValue == null)
        {
            return false;
        }
        
        // Another IFourStateValue type is never equal, even with matching declarations.
        var aOptions =  aValue as RequestOptions;
        
        if (aOptions == null)
        {
            return false;
        }

        // Equality rests on the collection's own Equals.
        return this.declarations.Equals(aOptions.declarations);
    }
}
