/// <summary>
/// Index-based access to names, values and keys, along with a count.
/// </summary>
internal interface IResourceNames {
    int GetCount();
    string GetNameAt(int index);
    string GetValueAt(int index);
    string GetKeyAt(int index);
    string GetIndexOf(int index);
    string GetIndexOfName(string name);
}
