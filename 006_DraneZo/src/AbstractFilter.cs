/*
 * Base class for filters that decide whether an IPairHolder is accepted.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
internal abstract class AbstractFilter
{
    public abstract bool Accepts(IPairHolder p0);
}
