/// <summary>
/// Builds an HTTP 200 response that wraps a table string and attaches it to the context. It then
/// sets an attribute through a call chain and dispatches.
/// </summary>
internal sealed class WriteOkResponse:ComponentHostBase{public override void Process(HttpContextInfo context){DocumentStream2 response=new DocumentStream2(System.Net.HttpStatusCode.OK);response.edbs(context.__na0a990b0651f3ca5cef67c82());response.edbo(new ysi(StringTable5.Lookup(-845109398)));context.__n2c2f169d454821c437de95ce(response);context.__n02662beaaace8abc6746d273().edbm().exli().ftin(AttributeNames.nmo.dirl);Dispatch(context);}}
