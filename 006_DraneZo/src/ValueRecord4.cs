/*
 * Stores a ContextInfo and four strings and reports them as five key/value entries in a fixed
 * order through GetTablesA, while GetTablesB returns an empty array.
 */
using System.Collections.Generic;

internal sealed class ValueRecord4 : IGlyphTables
{
	/// <summary>
	/// Null until SetContext is called; GetTablesA passes it as it is to
	/// KeywordConverter.ToKeyword.
	/// </summary>
	private ContextInfo m_textDataPassword;

	/// <summary>
	/// The four strings start empty, so an unset one reaches GetTablesA as "" rather than null.
	/// </summary>
	private string m_pwdFormat = "";

	private string m_caseSensitivity = "";

	private string m_numericalOnly = "";

	private string m_alphabeticalOnly = "";

	internal ContextInfo GetContext()
	{
		ContextInfo m_textDataPassword = this.m_textDataPassword;
		return m_textDataPassword;
	}

	internal void SetContext(ContextInfo value)
	{
		m_textDataPassword = value;
	}

	/// <summary>
	/// Backed by m_pwdFormat. In the same way, GetSubject, GetLocation and GetReason read
	/// m_caseSensitivity, m_numericalOnly and m_alphabeticalOnly.
	/// </summary>
	internal string GetTitle()
	{
		string m_pwdFormat = this.m_pwdFormat;
		return m_pwdFormat;
	}

	internal void SetTitle(string value)
	{
		m_pwdFormat = value;
	}

	internal string GetSubject()
	{
		string m_caseSensitivity = this.m_caseSensitivity;
		return m_caseSensitivity;
	}

	internal void SetSubject(string value)
	{
		m_caseSensitivity = value;
	}

	internal string GetLocation()
	{
		string m_numericalOnly = this.m_numericalOnly;
		return m_numericalOnly;
	}

	internal void SetLocation(string value)
	{
		m_numericalOnly = value;
	}

	internal string GetReason()
	{
		string m_alphabeticalOnly = this.m_alphabeticalOnly;
		return m_alphabeticalOnly;
	}

	internal void SetReason(string value)
	{
		m_alphabeticalOnly = value;
	}

	/// <summary>
	/// The entries come in order: the context, then the values behind GetTitle, GetSubject,
	/// GetLocation and GetReason. Each key comes from StringDecoder2.
	/// </summary>
	public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> list = new List<PropertyEntry2>();
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719340), KeywordConverter.ToKeyword(m_textDataPassword)));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719329), m_pwdFormat));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719349), m_caseSensitivity));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719241), m_numericalOnly));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719262), m_alphabeticalOnly));
		return list.ToArray();
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
