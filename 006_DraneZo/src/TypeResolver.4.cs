/*
 * Looks up two entries by resource-string key through the page context, and when an entry is a
 * RuleOperand whose PrimitiveType is 22, drops the first character of its string form and resolves
 * the rest as a name in the document. ResolvePrimary wraps a qux result in dgz and
 * ResolveSecondary wraps an fda result in tou. Each returns null when the type number differs or
 * the document returns some other type. Dispose does nothing, and neither the context nor the
 * session is released.
 */
using System;

sealed class TypeResolver : ICancellableTask, IDisposable
{
    IPageContext2 pageContext;
    IParserSession session;
    public TypeResolver(IParserSession parserSession, IPageContext2 context) { pageContext = context; session = parserSession; }
    public void Dispose() { }

    dgz ResolvePrimary()
    {
        object c = pageContext.__n8cceff7622e43f1ddf4f2f8c().__n14b83c8086d4276aa4e30696(ResourceStrings.gjzz(1336932466));
        // A direct cast is used, so an entry that is not a RuleOperand throws InvalidCastException
        // here instead of yielding null.
        RuleOperand h = (RuleOperand)c;
        if (h.PrimitiveType == 22)
        {
            string s = h.__n58998f00efc04f14d10025f4();
            // Only the first character is removed, e.g. "/Name" would be looked up as "Name".
            string name = s.Substring(1);
            object n = pageContext.GetDocument().__n5d522637894d34cb6d7c42e9(name);
            qux q = n as qux;
            if (q != null)
                return new dgz(q);
        }
        return null;
    }

    tou ResolveSecondary()
    {
        object c = pageContext.__n8cceff7622e43f1ddf4f2f8c().__n14b83c8086d4276aa4e30696(ResourceStrings.gjzz(1336874578));
        RuleOperand h = (RuleOperand)c;

        if (h.PrimitiveType == 22)
        {
            string s = h.__n58998f00efc04f14d10025f4();
            string name = s.Substring(1);
            object n = pageContext.GetDocument().__n5d522637894d34cb6d7c42e9(name);
            fda q = n as fda;
            if (q != null)
                return new tou(q);
        }
        return null;
    }
}
