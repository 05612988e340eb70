/*
 * Fills a RevisionLogCollection from XML read through an XmlTokenReader. ReadLogs copies the root
 * element's attributes onto collection fields, then walks its child elements and hands each
 * matching one to ReadLog. ReadLog creates and registers a RevisionLog, fills its RevisionHeader
 * from attributes and passes two kinds of child element to ReadHeaderIds and ReadHeaderIndexes,
 * which size an int array from a count attribute and fill it from children. Each element method
 * reads attributes, calls ResetToRoot, then Read, so it expects the reader on its element's start.
 */
using Aspose.Cells.Revisions;

sealed class RevisionLogCollectionReader {
    /// <summary>
    /// Target of every read; set once by the constructor.
    /// </summary>
    RevisionLogCollection collection;
    internal RevisionLogCollectionReader(RevisionLogCollection collection) {
        this.collection = collection;
    }

    internal void ReadLogs(XmlTokenReader notdoc) {
        notdoc.MoveToContent();
        // Attributes are matched by qualified name; unknown names are ignored and absent ones
        // leave their field unchanged. Bool reads pass false and int reads pass 0 as defaults, and
        // both GUID attributes are stored as byte arrays.
        if (notdoc.HasAttributes()) {
            while (notdoc.MoveToNextAttribute()) {
                string localname = notdoc.GetQualifiedName();
                if (localname == null)
                    continue;
                if (localname == StringTable.xjd(-301127935))
                    this.collection.chmm = notdoc.ReadValueBool(false);
                else if (localname == StringTable.xjd(-301333826))
                    this.collection.chmq = notdoc.ReadValueBool(false);
                else if (localname == StringTable.xjd(-301116643))
                    this.collection.chmn = notdoc.ReadValueBool(false);
                else if (localname == StringTable.xjd(-301424990))
                    this.collection.chmu = notdoc.ReadValueInt(0);
                else if (localname == StringTable.xjd(-301116596))
                    this.collection.chml = notdoc.ReadValueBool(false);
                else if (localname == StringTable.xjd(-301123371))
                    this.collection.chmw = notdoc.ReadValueGuid().ToByteArray();
                else if (localname == StringTable.xjd(-301146979))
                    this.collection.chmx = notdoc.ReadValueGuid().ToByteArray();
                else if (localname == StringTable.xjd(-301116558))
                    this.collection.chmo = notdoc.ReadValueBool(false);
                else if (localname == StringTable.xjd(-301116582))
                    this.collection.chmp = notdoc.ReadValueInt(0);
                else if (localname == StringTable.xjd(-301117264))
                    this.collection.chmt = notdoc.ReadValueInt(0);
                else if (localname == StringTable.xjd(-301116638))
                    this.collection.chmr = notdoc.ReadValueBool(false);
                else if (localname == StringTable.xjd(-301116657))
                    this.collection.chms = notdoc.ReadValueBool(false);
            }
            // Comes after the attribute loop and before Read, so reading continues from the
            // element rather than from its last attribute.
            notdoc.ResetToRoot();
        }

        notdoc.Read();

        // Each child start element is visited; non-matching children are skipped whole, so their
        // descendants are never taken for logs.
        while (DocumentHelpers.AdvanceToStart(notdoc))
        {
            if (notdoc.GetQualifiedName() == StringTable.xjd(-301241481)) ReadLog(notdoc);
            else
                notdoc.SkipElementContent();
        }
    }

    internal void ReadLog(XmlTokenReader notdoc) {
        RevisionLog revisionlog = new RevisionLog(this.collection);
        // The log is added through chnh before its attributes are read, so it is kept even when
        // its header stays at defaults.
        this.collection.chnh(revisionlog);
        RevisionHeader header = revisionlog.chmi;
        if (notdoc.HasAttributes()) {
            while (notdoc.MoveToNextAttribute()) {
                string localname = notdoc.GetQualifiedName();
                if (localname == null)
                    continue;
                // The date is parsed from raw text, one GUID becomes a byte array, and the int
                // attributes pass 1 as their default.
                if (localname == StringTable.xjd(-301353531))
                    header.chlj = DateTimeHelper.ParseDateTimeText(notdoc.GetValue());
                else if (localname == StringTable.xjd(-301123371))
                    header.chlk = notdoc.ReadValueGuid().ToByteArray();
                else if (localname == StringTable.xjd(-301379500))
                    header.chls = notdoc.ReadValueString();
                else if (localname == StringTable.xjd(-301117273))
                    header.chln = notdoc.ReadValueInt(1);
                else if (localname == StringTable.xjd(-301117198))
                    header.chll = notdoc.ReadValueInt(1);
                else if (localname == StringTable.xjd(-301117305)) {
                    header.chlm = notdoc.ReadValueInt(1);
                    // Raises chll to at least chlm, e.g. chll 3 and chlm 5 give chll 5; this only
                    // applies when this attribute follows the chll one, since a later chll
                    // attribute overwrites the value.
                    if (header.chll < header.chlm)
                        header.chll = header.chlm;
                }
                else if (localname == StringTable.xjd(-301117290))
                    header.chlo = notdoc.ReadValueString();
            }
            notdoc.ResetToRoot();
        }

        notdoc.Read();

        while (DocumentHelpers.AdvanceToStart(notdoc))
        {
            // Only these two child kinds are read; any other child is skipped with its content.
            if (notdoc.GetQualifiedName() == StringTable.xjd(-301117203)) ReadHeaderIds(notdoc, header);
            else if (notdoc.GetQualifiedName() == StringTable.xjd(-301117220)) ReadHeaderIndexes(notdoc, header);
            else
                notdoc.SkipElementContent();
        }
    }

    internal void ReadHeaderIds(XmlTokenReader notdoc, RevisionHeader header) {
        int num = notdoc.GetAttributeInt(StringTable.xjd(-301096491), (string) null, 0);
        // Negative counts are clamped, e.g. -1 yields an empty array.
        if (num < 0)
            num = 0;
        header.chlp = new int[num];
        int count = 0;

        notdoc.Read();

        while (DocumentHelpers.AdvanceToStart(notdoc))
        {
            // Matching children fill slots in document order while room remains: with a count of 2
            // and three children the third is dropped, and with fewer children the trailing slots
            // stay 0.
            if (notdoc.GetQualifiedName() == StringTable.xjd(-301130338) && count < header.chlp.Length)
                    header.chlp[count++] = notdoc.GetAttributeInt(StringTable.xjd(-301377566), (string) null, 0);
            // Every child is skipped after its attribute is taken so the loop moves on to the next
            // sibling.
            notdoc.SkipElementContent();
        }
    }

    internal void ReadHeaderIndexes(XmlTokenReader notdoc, RevisionHeader header) {
        // Same sizing and filling as ReadHeaderIds, but into chlq from a different child element
        // and attribute.
        int num = notdoc.GetAttributeInt(StringTable.xjd(-301096491), (string) null, 0);
        if (num < 0)
            num = 0;
        header.chlq = new int[num];
        int count = 0;

        notdoc.Read();

        while (DocumentHelpers.AdvanceToStart(notdoc))
        {
            if (notdoc.GetQualifiedName() == StringTable.xjd(-301117247) && count < header.chlq.Length)
                    header.chlq[count++] = notdoc.GetAttributeInt(StringTable.xjd(-301383331), (string) null, 0);
            notdoc.SkipElementContent();
        }
    }
}
