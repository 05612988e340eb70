/*
 * Configurable parsing context: it splits text into string tokens, combines and replaces strings,
 * resolves names with a caller-supplied fallback, registers named handlers and lists, and keeps a
 * base path, scope, timestamp, locale and several boolean switches.
 */
using System;
using System.Collections.Generic;

internal interface IBuildContext {
/// <summary>
/// Text is passed by reference, so an implementation may change the caller's string while parsing.
/// </summary>
List<string> Parse(ref string text, eru.erx mode);
void SetTokens(List<string> tokens);
string Combine(string first, string second);
void Reset();
void Register(string name, nuq handler);
string Resolve(string name, string defaultValue);
string Replace(string source, string replacement);
string GetBasePath();
void SetBasePath(string path);
tws GetScope();
void SetScope(tws scope);
bool IsStrict();
void SetStrict(bool strict);
void SetTraceEnabled(bool enabled);
bool IsTraceEnabled();
/// <summary>
/// Caching, validation and recovery can only be set here; this contract gives no way to read them
/// back.
/// </summary>
void SetCaching(bool enabled);
void SetValidation(bool enabled);
void SetRecovery(bool enabled);
void AddListener(xac listener);
void Clear();
System.Collections.Generic.IList<Element3> GetItems();
void AddItem(Element3 item);
string GetCurrentPath();
IObjectFactory GetProvider();
void SetList(string name, List<string> values);
bool IsEnabled();
void SetEnabled(bool enabled);
bool IsVerbose();
void SetVerbose(bool verbose);
DateTime GetTimestamp();
void SetTimestamp(DateTime timestamp);
tsk GetLocale();
}
