/// <summary>
/// Six numbered getters, each returning a different service type.
/// </summary>
internal interface IServiceLocator2
{
    IMapper2 GetService1();
    IChildProvider GetService2();
    ITextCodec GetService3();
    mid GetService4();
    IRecordList GetService5();
    IValueConverter4 GetService6();
}
