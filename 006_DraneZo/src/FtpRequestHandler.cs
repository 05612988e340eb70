/*
 * Runs one FTP request for a RequestContext2 and stores the outcome on it. Accept builds an
 * FtpWebRequest from the context's request data, falling back to the primary HttpMethod and
 * default credentials, writes any body, buffers the whole response and records a ResponseWrapper
 * with status, content and headers. A failure that isn't a cancellation becomes a BadRequest
 * carrying the exception message, and Dispatch runs in both cases.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Scope((ElementKind)3)]
internal sealed class FtpRequestHandler : BindingHost
{
	/// <summary>
	/// Keeps the request reachable so the cancellation callback can abort it.
	/// </summary>
	private sealed class FtpState
	{
		public FtpWebRequest Request;

		internal void AbortRequest()
		{
			Request.Abort();
		}
	}

	public override void Accept(RequestContext2 context)
	{
		FtpState state = new FtpState();
		CancellationToken token = AuthenticatedHttpHandler.GetCancellationToken(context);
		// Cancels before any request is created.
		token.ThrowIfCancellationRequested();
		state.Request = (FtpWebRequest)WebRequest.Create(context.__n96d0c27ae53213e1587cb07a().aoyh().Href);
		state.Request.Method = ((context.__n96d0c27ae53213e1587cb07a().aoyf() != null) ? context.__n96d0c27ae53213e1587cb07a().aoyf().GetStoredValue() : HttpMethod.GetPrimary().GetStoredValue());
		state.Request.Credentials = context.__n96d0c27ae53213e1587cb07a().aoyq() ?? CredentialCache.DefaultCredentials;
		state.Request.PreAuthenticate = context.__n96d0c27ae53213e1587cb07a().aoyu();
		// The TimeSpan is cast down to whole milliseconds, e.g. 2.5 seconds gives 2500.
		state.Request.Timeout = (int)context.__n96d0c27ae53213e1587cb07a().aoym().TotalMilliseconds;
		AuthenticatedHttpHandler.ApplyHeaders(context.__n96d0c27ae53213e1587cb07a().aoyj(), state.Request);
		try
		{
			// While registered, cancelling the token aborts the in-flight request; the
			// registration ends with this block.
			using (token.Register(new Action(state.AbortRequest)))
			{
				AuthenticatedHttpHandler.WriteRequestBody(state.Request, context, token);
				using (FtpWebResponse response = (FtpWebResponse)state.Request.GetResponse())
				using (Stream stream = response.GetResponseStream())
				using (MemoryStream ms = new MemoryStream())
				{
					DataHelpers.CopyStream(stream, ms, token);
					RequestContext2 target = context;
					ResponseWrapper obj = new ResponseWrapper((HttpStatusCode)response.StatusCode);
					obj.SetRequest(context.__n96d0c27ae53213e1587cb07a());
					obj.SetContent(new ByteContent(ms.ToArray()));
					target.__n799fcb03979c9057308ad22b(obj);
					AuthenticatedHttpHandler.CopyHeaders(response, context.__nd4c526c222663ad2c8b56b81());
				}
			}
		}
		catch (Exception ex)
		{
			// An aborted request surfaces as an exception, so a cancelled token is rethrown as
			// OperationCanceledException instead of reported as BadRequest.
			token.ThrowIfCancellationRequested();
			RequestContext2 target2 = context;
			ResponseWrapper obj2 = new ResponseWrapper(HttpStatusCode.BadRequest);
			obj2.SetContent(new TextEncodingHelper(ex.Message));
			target2.__n799fcb03979c9057308ad22b(obj2);
		}
		Dispatch(context);
	}
}
