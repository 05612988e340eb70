/*
 * RemoteStore sends metadata requests for one account through a SignedHttpClient. The account id
 * is read once from the client's token in the constructor. Each method fills a format template
 * from StringTable with that id and its arguments, then returns or posts the client's result.
 */
using System;
using System.Collections.Generic;

internal sealed partial class RemoteStore
{
	public RemoteStore(SignedHttpClient client)
	{
		this.client = client;
		this.accountId = client.GetToken().GetId();
	}

	public DocumentInfo2 GetItem(long id)
	{
		return this.client.GetMetadata(string.Format(StringTable.GetTagName(-510270585), this.accountId, id));
	}

	/// <summary>
	/// Lowercases query, so a null query throws. If it starts with one of four table prefixes, that
	/// prefix replaces kind.
	/// </summary>
	public ElementList Query(string kind, List<string> fields, int? offset, int? count, string query, string order)
	{
		string text = this.JoinNames(fields);
		string text2 = query.ToLower();
		if (text2.StartsWith(StringTable.GetTagName(-510270568)))
		{
			kind = StringTable.GetTagName(-510270568);
		}
		else if (text2.StartsWith(StringTable.GetTagName(-510270605)))
		{
			kind = StringTable.GetTagName(-510270605);
		}
		else if (text2.StartsWith(StringTable.GetTagName(-510270646)))
		{
			kind = StringTable.GetTagName(-510270646);
		}
		else if (text2.StartsWith(StringTable.GetTagName(-510270687)))
		{
			kind = StringTable.GetTagName(-510270687);
		}
		return this.client.GetList(string.Format(StringTable.GetTagName(-510270672), new object[] { this.accountId, kind, text, offset, count, query, order }));
	}

	/// <summary>
	/// Returns an empty string when names is null. Otherwise it returns whatever Accumulator.Append
	/// collects into Text.
	/// </summary>
	private string JoinNames(List<string> names)
	{
		RemoteStore.Accumulator accumulator = new RemoteStore.Accumulator();
		accumulator.Text = string.Empty;
		if (names != null)
		{
			names.ForEach(new Action<string>(accumulator.Append));
		}
		return accumulator.Text;
	}

	/// <summary>
	/// SetItem and FindItem use the same path template: SetItem posts records and FindItem reads
	/// them back.
	/// </summary>
	public void SetItem(long id, RecordBatch records)
	{
		this.client.PostXml(string.Format(StringTable.GetTagName(-510270755), this.accountId, id), records);
	}

	public RecordBatch FindItem(long id)
	{
		return this.client.GetRecords(string.Format(StringTable.GetTagName(-510270755), this.accountId, id));
	}

	private readonly SignedHttpClient client;

	private readonly string accountId;

	private sealed partial class Accumulator
	{
		public string Text;
	}
}
