/*
 * Holds settable strings and a timeout, plus a static shared instance. BuildRequestUrl cuts 32
 * characters off its input, takes two regex groups from the rest, and puts the formatted result
 * into the shared instance's endpoint.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class ServiceConfig
{
    public string Tag = "http://schema.org/updateTime/";

	private string endpoint;
	private string template;
	private string category;
	private string region;
	private int timeout;
	private string label;
	private static ServiceConfig instance;

	public ServiceConfig()
	{
		this.SetTimeout(300000);
	}


	public string GetEndpoint()
	{
		return endpoint;
	}

    public void SetEndpoint(string value)
	{
		endpoint = value;
	}

	public string GetTemplate()
	{
		return template;
	}

	public void SetTemplate(string value)
	{
		template = value;
	}

	public string GetCategory()
	{
		return category;
	}

	public void SetCategory(string value)
	{
		category = value;
	}

	public string GetRegion()
	{
		return region;
	}

	public void SetRegion(string value)
	{
		region = value;
	}

	public int GetTimeout()
	{
		return timeout;
	}

    public void SetTimeout(int value)
	{
		timeout = value;
	}

	public string GetLabel()
	{
        return this.label;
	}

    public void SetLabel(string value)
	{
		this.label = value;
	}

	public static ServiceConfig GetInstance()
	{
		return instance;
	}

	public static void SetInstance(ServiceConfig value)
	{
		instance = value;
	}

    /// <summary>
    /// Reads the endpoint from the static instance rather than this object, so SetInstance must
    /// have stored one that has an endpoint. A null or unmatched input yields the placeholder
    /// string itself, so the endpoint text is unchanged before the suffix is added.
    /// </summary>
    internal string BuildRequestUrl(string str)
    {
        string salt = TrimTrailingHash(str);
        string hash = ExtractHash(salt);

        string defaultStr = GetInstance().GetEndpoint().Replace(StringTable.xjd(-301933310), hash) + StringTable.xjd(-301933199);

        // When the result ends with that table string, only its final character is removed.
        if (defaultStr.EndsWith(StringTable.xjd(-301357307), StringComparison.Ordinal))
            return defaultStr.Substring(0, defaultStr.Length - 1);

        return defaultStr;

    }

    private string ExtractHash(string str)
    {
        if (str == null)
        {
            return StringTable.xjd(-301933310);
        }


        Match hashStrRegex = Regex.Match(str, StringTable.xjd(-301933203));

        if (hashStrRegex.Success)
        {
            string cryptProviderValue = hashStrRegex.Groups[1].Value;
            string saltValue = hashStrRegex.Groups[2].Value;
            return string.Format(StringTable.xjd(-301935941), cryptProviderValue, CleanValue(saltValue));
        }

        return StringTable.xjd(-301933310);

    }

    /// <summary>
    /// Removes every occurrence of one table string; null or empty input returns a different table
    /// default.
    /// </summary>
    private static string CleanValue(string sHash)
    {
        if (!string.IsNullOrEmpty(sHash))
        {
            return sHash.Replace(StringTable.xjd(-301303474), string.Empty);
        }
        return StringTable.xjd(-301935947);
    }

    /// <summary>
    /// Example: a 40-character string keeps its first 8 characters. Null, empty or input of 32
    /// characters or fewer gives null.
    /// </summary>
    public string TrimTrailingHash(string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;

        int len = str.Length - 32;

        if (len <= 0)
            return null;

        return str.Substring(0, len);

    }
}
