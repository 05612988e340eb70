/*
 * Declares access to a list of long keys.
 */
using System.Collections.Generic;
internal interface ListenerBase {
    List<long> GetKeyView();
}
