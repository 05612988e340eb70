/*
 * Each member runs code from an embedded resource stream through a fresh invoker, chosen by a
 * fixed token. Arguments are packed into an object array: Execute is used when nothing is
 * returned, and Evaluate's result is cast to the declared return type. A static constructor runs
 * once before the type is first used. Each instance constructor fills its fields through LoadState
 * and only then calls Initialize. GetInstance returns the static Instance field as it stands.
 */
using System.IO;
internal sealed class ServiceLocator2 { internal static ServiceLocator2 Instance;
private SessionState? session;
private string? primaryText;
private string? secondaryText;
private string statusText;
private bool isReady;
private int firstNumber;
private int secondNumber;
/// <summary>
/// LoadState must complete before Initialize, which receives the instance with these fields already
/// set.
/// </summary>
public ServiceLocator2() { LoadState(ref session, ref statusText, ref firstNumber, ref secondNumber);
Initialize();}
static ServiceLocator2() { ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
Stream stream = EmbeddedResources.GetResourceStream();
// The run receives null as its arguments, so it cannot see any instance.
string token = "S4$.J8OuKH"; invoker.Execute(stream, token, null);}
public static ServiceLocator2 GetInstance()
{return Instance;}
static void Register(ServiceLocator2 locator)
{var args = new object[1]{locator}; ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
Stream stream = EmbeddedResources.GetResourceStream();
string token = "j[;m>8OuKI";
invoker.Execute(stream, token, args);}
internal bool Validate(string first, string second)
{var args = new object[3]{this, first, second}; var result = (bool)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "Cd_&o8OuKG", args);
return result;}
internal void Dispose()
{var args = new object[1]{this}; ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
Stream stream = EmbeddedResources.GetResourceStream();
string token = "91r&U8OuLP";
invoker.Execute(stream, token, args);}
internal static ConfigData CreateSettings()
{return (ConfigData)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), ";++2T8OuK?", null);}
internal ActionHandler CreateHandler()
{var args = new object[1]{this}; var result = (ActionHandler)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "%Ra)f8OuKD", args);
return result;}
internal static ConfigData CreateDefaults()
{return (ConfigData)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "dR6l+8OuK?", null);}
internal static void Reset()
{ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
Stream stream = EmbeddedResources.GetResourceStream();
string token = "$q*ld8OuKI"; invoker.Execute(stream, token, null);}
internal decimal GetScaleFactor()
{var args = new object[1]{this}; var result = (decimal)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "-:CX)8OuKE", args);
return result;}
internal decimal GetMargin()
{var args = new object[1]{this}; var result = (decimal)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "dmQu,8OuKB", args);
return result;}
internal void Flush()
{var args = new object[1]{this}; ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
Stream stream = EmbeddedResources.GetResourceStream();
string token = "I7m@28OuLh";
invoker.Execute(stream, token, args);}
static bool CheckOperand(Operand operand)
{var args = new object[1]{operand}; var result = (bool)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "R7'hG8OuKC", args);
return result;}
internal string GetLabel()
{var args = new object[1]{this}; var result = (string)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "D+%/p8OuKX", args);
return result;}
internal RequestContext GetContext()
{var args = new object[1]{this}; var result = (RequestContext)EmbeddedResources.CreateInvoker().Evaluate(EmbeddedResources.GetResourceStream(), ">XV@_8OuKY", args);
return result;}
static void LoadState(ref SessionState? state, ref string text, ref int first, ref int second)
{var args = new object[4]{state, text, first, second}; ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
Stream stream = EmbeddedResources.GetResourceStream();
// Copying back in finally hands whatever the executed code left in args to the ref parameters even
// when it throws. A null left in either int slot makes the unboxing cast throw.
try { invoker.Execute(stream, "6;(*L8OuLV", args); } finally { state = (SessionState)args[0];
text = (string)args[1];
first = (int)args[2];
second = (int)args[3]; }}
void Initialize()
{var args = new object[1]{this}; EmbeddedResources.CreateInvoker().Execute(EmbeddedResources.GetResourceStream(), "o1MkS8OuLL", args);} }
