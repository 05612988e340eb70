using System;

internal sealed class HostPortParser : EndpointBase
{
    public string FetchAlternate()
    {
        return dcej();
    }


    public string GetHost()
    {
        if (dcei().IndexOf(ResourceStrings.dsku(8932530)) != -1)
        {
            return dcei().Split(':', StringSplitOptions.None)[0];
        }
        return string.Empty;
    }


    public string GetPort()
    {
        if (dcei().IndexOf(ResourceStrings.dsku(8932530)) != -1)
        {
            // Anything past a second colon is dropped.
            return dcei().Split(':', StringSplitOptions.None)[1];
        }
        // Without a separator, the whole value counts as the port.
        return dcei();
    }


    public string GetEndpoint()
    {
        return dcei();
    }
}
