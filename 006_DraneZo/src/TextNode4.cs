/// <summary>
/// Stores a command string for VectorFontDecoder. Parsing keeps the text after its first two
/// characters and enables the node, while text of two characters or fewer changes nothing. Accept
/// runs the commands on the context's target when commands are set. ToString wraps the commands in
/// fixed strings, or returns a fallback string when the node is disabled.
/// </summary>
internal sealed class TextNode4 : NumberFormatterBase
{
	private string commands;
	
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197174);
	}

	
	
	public string GetValue()
	{
		return commands;
	}

    public void SetValue(string value)
    {
        commands = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        if (text.Length > 2)
        {
            commands = text.Substring(2);
            IsEnabled = true;
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (commands != null)
        {
            VectorFontDecoder.RunCommands(context.__na319ac8a7cbbde6d27a2be11(), commands);
        }
    }

    public override string ToString()
    {
        return IsEnabled ? StringDecoder2.GetString(1581197174) + new string(commands.ToCharArray()) + StringDecoder2.GetString(1580697006) : StringDecoder2.GetString(1581197065);
    }
}
