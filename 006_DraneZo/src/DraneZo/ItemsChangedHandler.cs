/*
 * COM-visible callback type that receives a list of changed items and a ChangeInfo value.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace DraneZo;

[ComVisible(true)]
[RemoteAccess(AccessFlags.All)]
internal delegate void ItemsChangedHandler(IList<IChangeItem> items, ChangeInfo info);
