/*
 * Context for a rendering pass. It reads and writes string tokens, resolves relative paths,
 * registers named bkh handlers, and formats or transforms values by name. It also holds font
 * state, several flags (enabled, visible, closed, modified, dirty, content, read-only), Token
 * items, a title, metrics, settings and a timestamp.
 */
using System.Collections.Generic;
internal interface IRenderContext
{
	/// <summary>
	/// text is passed by ref, so the callee can replace the caller's string.
	/// </summary>
	List<string> ReadTokens(ref string text, gjb.gjd mode);
	void WriteTokens(List<string> tokens);
	string ResolvePath(string basePath, string relativePath);
	void Reset();
	void Register(string name, bkh handler);
	string FormatValue(string name, string value);
	string TransformValue(string name, string value);
	string ReadLine();
	void Append(string text);
	cfc GetFontState();
	void SetFontState(cfc state);
	bool IsEnabled();
	void SetEnabled(bool value);
	void SetVisible(bool value);
	bool IsClosed();
	void SetClosed(bool value);
	void SetModified(bool value);
	void SetDirty(bool value);
	void ApplyOptions(nov options);
	void Flush();
	IList<Token> GetItems();
	void AddItem(Token item);
	string GetTitle();
	tsy GetMetrics();
	void SetValues(string name, List<string> values);
	bool HasContent();
	void SetHasContent(bool value);
	bool IsReadOnly();
	void SetReadOnly(bool value);
	System.DateTime GetTimestamp();
	void SetTimestamp(System.DateTime value);
	cqp GetSettings();
}
