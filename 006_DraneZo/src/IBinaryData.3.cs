/*
 * Contract for a byte payload that can be read, replaced and traced back to its qhq owner.
 */
using System;
using DraneZo.Text;
internal interface IBinaryData
{
    global::System.Byte[] GetBytes();
    void SetBytes(global::System.Byte[] p0);
    qhq GetOwner();
}
