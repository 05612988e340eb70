/*
 * Holds connection settings (endpoint, token, username and a FlaggedComponent of parameters)
 * behind plain getters and setters, and exposes them to IGlyphTables consumers as a fixed four-row
 * table through GetTablesA. GetTablesB always returns an empty array.
 */
using System.Text;

internal sealed class ConnectionOptions : IGlyphTables
{
    private string endpoint;

    private string token;

    private string username;

    /// <summary>
    /// Starts as a FlaggedComponent built with false, while the string fields stay null until they
    /// are set.
    /// </summary>
    private FlaggedComponent parameters = new FlaggedComponent(false);

    public ConnectionOptions()
    {
    }

    internal FlaggedComponent GetParameters()
    {
        ConnectionOptions self = this;
        FlaggedComponent result = self.parameters;
        return result;
    }

    internal void SetParameters(FlaggedComponent value)
    {
        parameters = value;
    }

    internal string GetEndpoint()
    {
        ConnectionOptions self = this;
        string result = self.endpoint;
        return result;
    }

    internal void SetEndpoint(string value)
    {
        endpoint = value;
    }

    internal string GetToken()
    {
        ConnectionOptions self = this;
        string result = self.token;
        return result;
    }

    internal void SetToken(string value)
    {
        token = value;
    }

    internal string GetUsername()
    {
        ConnectionOptions self = this;
        string result = self.username;
        return result;
    }

    internal void SetUsername(string value)
    {
        username = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        // Rows are rebuilt on each call from the current field values, in the order parameters,
        // username, endpoint, token, all with an empty first argument and the same last argument.
        // Null strings pass through as null values, but a parameters value set to null would fail
        // when GetDisplayText is called.
        PropertyEntry2[] entries = new PropertyEntry2[4]
        {
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580672082),
                this.parameters.GetDisplayText(), StringDecoder2.GetString(1580665939)),
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580448165),
                this.username, StringDecoder2.GetString(1580665939)),
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580447914),
                this.endpoint, StringDecoder2.GetString(1580665939)),
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580396395),
                this.token, StringDecoder2.GetString(1580665939))
        };

        return entries;
    }

    public ConfigNode2[] GetTablesB()
    {
        // Returns a new empty array on every call, never null.
        ConfigNode2[] tables = new ConfigNode2[0];
        return tables;
    }
}
