/// <summary>
/// A color filter whose GetTag returns a new DefaultFactory2 on every call.
/// </summary>
internal sealed class DefaultFactory2 : ColorFilterBase {

    public override IChainable2 GetTag() {
        return new DefaultFactory2();
    }
}
