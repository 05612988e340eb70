/// <summary>
/// Maps a T0 to a dsh of T1, building on abkt, IFactoryBase and IValueReader2.
/// </summary>
internal interface IMapper2<T0, T1> : abkt, IFactoryBase, IValueReader2
{
    dsh<T1> Map(T0 p0);
}
