/*
 * Keeps the ParameterSet it receives; its HttpWebRequest field starts as null.
 */
using System.Net;

internal sealed class WebRequestHolder
{
    private HttpWebRequest request;
    private ParameterSet parameters;

    public WebRequestHolder(ParameterSet parameters)
    {
        this.parameters = parameters;
    }
}
