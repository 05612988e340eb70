/*
 * Value-type key wrapping one EntityToken; equality, both operators and the hash all defer to the
 * token.
 */
using System;

internal readonly struct EntityKey : IEquatable<EntityKey>, IKey
{
    private readonly EntityToken token;

    private EntityKey(EntityToken aToken)
    {
        this.token = aToken;
    }
    
    public bool Equals(EntityKey aKey)
    {
        return  this.token == aKey.token;
    }

    public override bool Equals(object? aObject)
    {
        if(Guard.bhl(aObject))
        {
            return false;
        }

        // Any object that is not a boxed EntityKey, including a bare token, compares unequal.
        return aObject is EntityKey && this.Equals((EntityKey)aObject);
    }

    public static bool operator ==(EntityKey aKey, EntityKey aKey2)
    {
        return aKey.Equals(aKey2);
    }

    public static bool operator !=(EntityKey aKey, EntityKey aKey2)
    {
        return !aKey.Equals(aKey2);
    }

    /// <summary>
    /// Hashing the same token that Equals compares keeps equal keys in the same bucket.
    /// </summary>
    public override int GetHashCode()
    {
        return this.token.GetHashCode();
    }
}
