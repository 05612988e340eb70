/// <summary>
/// Finds an svl entry by its name.
/// </summary>
internal interface IStyleLookup {
    svl Find(string name);
}
