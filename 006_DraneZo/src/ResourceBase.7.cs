/*
 * Abstract qwn subclass that requires a validity check and an ebx source.
 */
using System.Resources;
using DraneZo.Operators;

internal abstract class ResourceBase : qwn
{
    public abstract bool IsValid();
    public abstract ebx GetSource();
}
