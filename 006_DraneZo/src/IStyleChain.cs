/// <summary>
/// Add and both Set overloads return IStyleChain, so calls can be chained.
/// </summary>
internal interface IStyleChain : INodeFactory
{
    IStyleChain Add(string name);
    IStyleChain Set(string name, int top, int right, int bottom, int left);
    IStyleChain Set(string name, float top, float right, float bottom, float left);
}
