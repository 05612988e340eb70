/// <summary>
/// Holds four SegmentedBuffer objects and one ValueHolder16, all created in the constructor, along
/// with the ScriptSession they were built for. Every buffer is built with that same session. Each
/// getter returns the object created at construction, and this class never reassigns the fields, so
/// every caller shares the same buffers and registry.
/// </summary>
internal sealed class ChannelHub {
    private SegmentedBuffer firstChannel;

    private SegmentedBuffer secondChannel;

    private SegmentedBuffer thirdChannel;

    private SegmentedBuffer fourthChannel;

    private ValueHolder16 registry;

    private ScriptSession owner;

    public ChannelHub(ScriptSession session) {
        this.registry = new ValueHolder16();
        this.firstChannel = new SegmentedBuffer(session);
        this.secondChannel = new SegmentedBuffer(session);
        this.thirdChannel = new SegmentedBuffer(session);
        this.fourthChannel = new SegmentedBuffer(session);
        this.owner = session;
    }

    public ValueHolder16 GetRegistry() {
        return this.registry;
    }

    public SegmentedBuffer GetFirstChannel() {
        return this.firstChannel;
    }

    public SegmentedBuffer GetSecondChannel() {
        return this.secondChannel;
    }

    public SegmentedBuffer GetThirdChannel() {
        return this.thirdChannel;
    }

    public SegmentedBuffer GetFourthChannel() {
        return this.fourthChannel;
    }

    public ScriptSession GetOwner() {
        return this.owner;
    }
}
