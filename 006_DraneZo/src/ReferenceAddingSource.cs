/*
 * Each call to the enumeration method passes the stored von item to a list taken from the
 * context's flp service. It then returns the base enumeration, so every call adds the item again.
 */
using System.Collections.Generic;




internal sealed partial class ReferenceAddingSource : nfc
{
    internal ReferenceAddingSource(DocumentNodeBase a, von b) : base(a)
    {
        this.extraItem = b;
    }

    internal override IEnumerable<luk> __n3edfe852c1f79b94252ff766(tst a, DocumentNodeBase b)
    {
        var tagList = ((bzm)this.__n92f4bdfe4fe23bfef8512f87().Context).__nc39ac3192daa44cbb7dcb2df<flp>().__n62e8fdccfff1d62a542eb2fe();
        tagList.__n8b7e51a1aa2c307e999aefb7(this.extraItem);
        return base.__n3edfe852c1f79b94252ff766(a, b);
    }
}
