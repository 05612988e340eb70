/*
 * Named record store with an owner and a list of long IDs.
 */
using System;
using System.Collections.Generic;
internal interface IRecordStore
{
    qhq GetOwner();
    string GetName();
    void SetName(string p0);
    /// <summary>
    /// Name and Ids have setters, but the owner can only be read.
    /// </summary>
    global::System.Collections.Generic.List<global::System.Int64> GetIds();
    void SetIds(global::System.Collections.Generic.List<global::System.Int64> p0);
}
