/// <summary>
/// Lists paint modes, all or by name, and gives the options for each one.
/// </summary>
interface ILookupCatalog {
    ResourceSource GetSource();

    IPaintMode[] GetAll();

    IPaintMode[] Find(string name);

    IPaintOptions GetLocator(IPaintMode mode);
}
