/// <summary>
/// Tree node with text that can be read and written and a parent container that can be read and
/// written.
/// </summary>
internal interface IWritableNode : ITreeNode3
    {
        string GetText();

        void SetText(string text);

        NodeContainer GetParent();

        void SetParent(NodeContainer parent);
    }
