/// <summary>
/// Adds an element's reference to an array entry, stored under a fixed key, on the parent structure
/// element, and creates the array when the entry is absent. An existing array gains the reference
/// only if no item shares its object number. The array is then wrapped in a new lazy object and
/// stored back on the parent under the same key.
/// </summary>
internal static class StructureTreeExtensions {
    internal static void AddStructureReference(this IStructureNode node, DraneZo.LogicalStructure.StructureElement element) {
        DraneZo.LogicalStructure.StructureElement parent = node.GetElement();
        IChannelState mcid = element.GetEngineDictionary().GetReference();
        IChannelState get = parent.GetEngineDictionary().GetValue(StringDecoder2.GetString(1581160872));
        IMutableNodeList array = null;
        int baseObjectNum = -1;
        if (get != null) {
            IMutableNodeList array2 = get.GetSdl();
            bool add = false;
            foreach (IStreamObject item in array2) {
                if (item.GetWav().GetObjectNumber() == mcid.GetObjectNumber()) {
                    add = true;
                    break;
                }
            }
            if (!add) {
                array2.Add((IStreamObject)mcid);
            }
            array = array2;
            baseObjectNum = get.GetObjectNumber();
        } else {
            JsonArrayNode baseObject = new JsonArrayNode(parent.GetEngineDocument(), new IStreamObject[0]);
            baseObject.Add((IStreamObject)mcid);
            array = baseObject;
            // A newly created array gets a freshly allocated object number, while an existing
            // array keeps its previous number, which the wrapped entry below reuses.
            baseObjectNum = parent.GetEngineDocument().GetRegistry().AllocateObjectNumber();
        }
        IChannelState reference = new LazyPdfObject(parent.GetEngineDocument(), baseObjectNum, 0, (IStreamObject)array);
        parent.GetEngineDictionary().SetValue(StringDecoder2.GetString(1581160872), reference);
    }
}
