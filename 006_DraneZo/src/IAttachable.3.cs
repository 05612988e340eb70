/*
 * Single method that attaches the implementer to any object passed in.
 */
#pragma warning disable

internal interface IAttachable
{
    void Attach(object param);
}
