/// <summary>
/// IsWidgetFactoryValid calls WidgetFactory.Init again on every read and returns its result.
/// </summary>
internal sealed class WidgetFactoryValidator : WidgetFactoryBase
{
    public WidgetFactoryValidator()
    {
    }

    public bool IsWidgetFactoryValid
    {
        get
        {
            return Galnoras.Assembly.WidgetFactory.Init();
        }
    }
}
