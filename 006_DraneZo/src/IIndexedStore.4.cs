/*
 * Indexed slot store: Store writes a cww at an integer index along with a Boolean option, and
 * Fetch reads by the same index.
 */
using System;
using DraneZo.Text;
using DraneZo.Devices;
using DraneZo.Annotations;
using DraneZo.Tagged;
internal interface IIndexedStore
{
    void Store(global::System.Int32 p0, cww p1, global::System.Boolean p2);
    cww Fetch(global::System.Int32 p0);
}
