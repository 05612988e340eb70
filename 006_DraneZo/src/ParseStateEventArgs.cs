/// <summary>
/// Event data carrying a parser's position: a path stack, a state item, and the current and
/// previous nodes, each set and read through plain get and set pairs with no checks.
/// </summary>
[System.Serializable]
sealed class ParseStateEventArgs : System.EventArgs
{
    /// <summary>
    /// Stored by reference, so later pushes or pops by whoever passed the stack show up here too.
    /// </summary>
    System.Collections.Generic.Stack<string> pathStack;
    ItemBase3 state;
    ConfigContext currentNode;
    /// <summary>
    /// Set independently of currentNode; nothing here moves the current node into it.
    /// </summary>
    ConfigContext previousNode;

    public System.Collections.Generic.Stack<string> GetPathStack()
    {
        ParseStateEventArgs args = this;
        var result = args.pathStack;
        return result;
    }

    public void SetPathStack(System.Collections.Generic.Stack<string> value)
    {
        pathStack = value;
    }

    public ItemBase3 GetState()
    {
        ParseStateEventArgs args = this;
        var result = args.state;
        return result;
    }

    public void SetState(ItemBase3 value)
    {
        state = value;
    }

    public ConfigContext GetCurrentNode()
    {
        ParseStateEventArgs args = this;
        var result = args.currentNode;
        return result;
    }

    public void SetCurrentNode(ConfigContext value)
    {
        currentNode = value;
    }

    public ConfigContext GetPreviousNode()
    {
        ParseStateEventArgs args = this;
        var result = args.previousNode;
        return result;
    }

    public void SetPreviousNode(ConfigContext value)
    {
        previousNode = value;
    }
}
