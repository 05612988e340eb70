/// <summary>
/// Writes one relationships XML part for the package's own relationships and one for each part that
/// has relationships, then appends each new part to the package. Parts with relationships are
/// gathered into a separate list first, because WriteRelationships appends to the parts collection,
/// which must not change while it is being enumerated. Each relationship becomes an element
/// carrying its id, type and target, plus an extra attribute when it is external. For
/// "word/document.xml", LastIndexOf gives 4, so the folder is "word/" and the file name is
/// "document.xml"; an empty path gives -1, so both are empty.
/// </summary>
internal static class DirectoryIndexWriter {
    public static void WriteDirectoryIndex(Package modelDoc, bool asChild) {
        WriteRelationships(modelDoc, modelDoc.GetRelationships(), string.Empty, asChild);
        global::System.Collections.Generic.List<PackagePart> list = new global::System.Collections.Generic.List<PackagePart>();
        foreach (PackagePart part in modelDoc.GetParts()) {
            if (part.GetRelationships().GetCount() > 0) {
                list.Add(part);
            }
        }
        foreach (PackagePart part in list) {
            WriteRelationships(modelDoc, part.GetRelationships(), part.GetName(), asChild);
        }
    }

    private static void WriteRelationships(Package modelDoc, RelationshipCollection rows, string parentDocPath, bool asChild) {
        XmlOutputWriter writer;
        int num = parentDocPath.LastIndexOf('/');
        string folder = parentDocPath.Substring(0, num + 1);
        PackagePart part;
        string fileName = parentDocPath.Substring(num + 1);
        string name = string.Format(StringTable2.GetString2(2122028718), (!folder.StartsWith(StringTable2.GetString2(2122301610))) ? StringTable2.GetString2(2122301610) : string.Empty, folder, fileName);
        part = new PackagePart(name, StringTable2.GetString2(2122299917));
        writer = new XmlOutputWriter(part.GetStream(), asChild);
        writer.StartDocument(StringTable2.GetString2(2122029026));
        writer.WriteAttribute(StringTable2.GetString2(2122300136), StringTable2.GetString2(2122028681));
        foreach (Relationship relationship in rows) {
            writer.StartElement(StringTable2.GetString2(2122028975));
            writer.WriteAttribute(StringTable2.GetString2(2122290738), relationship.GetId());
            writer.WriteAttribute(StringTable2.GetString2(2122290902), relationship.GetRelationshipType());
            writer.WriteAttribute(StringTable2.GetString2(2122290941), relationship.GetTarget());
            if (relationship.IsExternal()) {
                writer.WriteAttribute(StringTable2.GetString2(2122028930), StringTable2.GetString2(2122029043));
            }
            writer.EndElement();
        }
        writer.EndDocument();
        modelDoc.GetParts().Append(part);
    }
}
