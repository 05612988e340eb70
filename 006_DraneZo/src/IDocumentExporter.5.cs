/// <summary>
/// Two methods, Export and Save, with identical parameters: a Document, an aof and a string.
/// </summary>
interface IDocumentExporter
{
    
    void Export(DraneZo.Document p0, aof p1, string p2);
    
    void Save(DraneZo.Document p0, aof p1, string p2);
}
