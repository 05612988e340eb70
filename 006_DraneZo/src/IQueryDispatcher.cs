/// <summary>
/// Six Handle overloads, each taking an IQueryHandler; the overload is chosen at compile time from
/// the first argument's static type.
/// </summary>
internal interface IQueryDispatcher
{
    void Handle(ifk p0, IQueryHandler p1);
    void Handle(kgu p0, IQueryHandler p1);
    void Handle(bgf p0, IQueryHandler p1);
    void Handle(uyv p0, IQueryHandler p1);
    void Handle(mnt p0, IQueryHandler p1);
    void Handle(ggx p0, IQueryHandler p1);
}
