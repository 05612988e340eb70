/// <summary>
/// Saves an element, returning a long, and loads one by ref from a text reader.
/// </summary>
internal interface IDocumentWriter2 {
    System.Threading.Tasks.Task<long> SaveAsync(IBinaryWriter writer, IDomElement element);
    long Save(IBinaryWriter writer, IDomElement element);
    void Load(ITextReader reader, ref IDomElement element);
}
