/*
 * Collection of DocumentProperties3 entries that adds insertion at a position and removal of a
 * given entry by passing both straight to the base InnerList.
 */
using System.Collections.Generic;
using Aspose.Diagram;

namespace Aspose.Diagram {
internal sealed class EntryCollection : Collection<DocumentProperties3> {
    public void InsertEntry(int index, DocumentProperties3 entry) {
        InnerList.Insert(index, entry);
    }

    public void RemoveEntry(DocumentProperties3 entry) {
        InnerList.Remove(entry);
    }
}
}
