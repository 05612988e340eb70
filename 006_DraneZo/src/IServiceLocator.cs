/// <summary>
/// Looks up services by type and owner; a named lookup can be marked required.
/// </summary>
internal interface IServiceLocator {
    System.Collections.Generic.IEnumerable<ITraversalSource> GetServices(System.Type serviceType, object owner);
    ITraversalSource GetService(System.Type serviceType, object owner, string name, bool required);
}
