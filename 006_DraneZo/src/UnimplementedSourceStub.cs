/// <summary>
/// Declares no members, so all behaviour comes from ColorValueBase.
/// </summary>
internal class UnimplementedSourceStub : ColorValueBase {
}
