/// <summary>
/// Registers factory types by generic parameter, and each type needs a public parameterless
/// constructor. Every method returns an IFactoryRegistry, so registrations can be chained.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Type)]
internal interface IFactoryRegistry
{
    IFactoryRegistry Register<T>() where T : pev, new();
    IFactoryRegistry RegisterOptional<T>() where T : DomVisitorBase, new();
    IFactoryRegistry RegisterDefault<T>() where T : gym, new();
}
