/*
 * Property container that is also enumerable as string-to-von pairs, with a parent, nqp properties
 * and a settable nqp next link.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyContainer: upb, von, kvd, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, von>>, System.Collections.IEnumerable
{
    nqp GetProperties();
    IDocumentNode GetParent();
    nqp GetNext();
		void SetNext(nqp value);
}
