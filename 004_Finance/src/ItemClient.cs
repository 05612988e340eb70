/*
 * Builds query path strings from a version prefix read from the session at construction. It passes
 * them to the ApiClient to fetch one item, search a list, or read and post a subscription by
 * transaction id. Search joins the id list into one string and may replace the tag name based on
 * the start date.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemClient
{
    private readonly ApiClient header;
    private readonly string version;

    public ItemClient(ApiClient header)
    {
        this.header = header;
        this.version = header.GetSession().nic();
    }

    public RecordInfo2 GetItem(long transactionId)
    {
        return header.FetchDetail(string.Format(@"//{0}STATUS|*[@id={1}]", version, transactionId));
    }

    public SectionCollection Search(string tagName, List<string> pos, int? min, int? max, string dateStart, string dateEnd)
    {
        string idStr = ArrayToString(pos);
        // dateStart must not be null. The first matching bracket prefix overrides tagName; for
        // example, "[+x" makes it "[+". Any other value keeps the caller's tagName.
        string lowerDateStart = dateStart.ToLower();
        if (lowerDateStart.StartsWith("[-"))
        {
            tagName = "[-";
        }
        else if (lowerDateStart.StartsWith("[+"))
        {
            tagName = "[+";
        }
        else if (lowerDateStart.StartsWith("[."))
        {
            tagName = "[.";
        }
        else if (lowerDateStart.StartsWith("[:"))
        {
            tagName = "[:";
        }

        // Null min or max values format as empty text in the path.
        return header.FetchList(string.Format(@"//{0}{1}RS[@id={2}]|{1}RS[@mintrnseq = {3}][@maxtrnseq = {4}][@dtstart = {5}][@dtend = {6}]", version, tagName, idStr, min, max, dateStart, dateEnd));
    }

    private string ArrayToString(List<string> al)
    {
        String joined = string.Empty;
        if (al != null)
        {
            // Each entry gets a trailing semicolon, so ["a","b"] gives "a;b;", and a null or empty
            // list gives an empty string.
            al.ForEach(delegate(string text) { joined += (text + ";"); });
        }
        return joined.ToString();
    }

    public void Subscribe(long transactionId, NodeCollection nodes)
    {
        header.PostRequest($"//{version}STATUS|*[@id={transactionId}]", nodes);
    }

    public NodeCollection GetSubscription(long transactionId)
    {
        return header.FetchCollection($"//{version}STATUS|*[@id={transactionId}]");
    }
}
