/// <summary>
/// Lazily creates one instance of each of seven services and caches it in a field, passing the host
/// itself to the service's constructor. The first call to a getter builds that service, and every
/// later call returns the same object. The getters can be called in any order.
/// </summary>
abstract class ComponentHost2 : ComponentBase6
{
    private NavigationService navigation;
    
    private RenderService render;
    
    private LayoutService layout;

    private InputService input;

    private OutputService output;

    private TimerService timer;

    private LogService log;



    public NavigationService GetNavigation()
    {
        // The `??` test runs the constructor only while the field is still null, and the
        // assignment stores the result for later calls. Every getter below uses the same pattern.
        return navigation ?? (navigation = new NavigationService(this));
    }

    public RenderService GetRender()
    {
        return render ?? (render = new RenderService(this));
    }

    public LayoutService GetLayout()
    {
        return layout ?? (layout = new LayoutService(this));
    }

    public InputService GetInput()
    {
        return input ?? (input = new InputService(this));
    }

    public OutputService GetOutput()
    {
        return output ?? (output = new OutputService(this));
    }

    public TimerService GetTimer()
    {
        return timer ?? (timer = new TimerService(this));
    }

    public LogService GetLog()
    {
        return log ?? (log = new LogService(this));
    }
}
