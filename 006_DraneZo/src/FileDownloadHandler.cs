/*
 * Serves file requests: it reads the target file through a FileWebRequest into memory, wraps the
 * bytes in a 200 response whose headers and content type come from the file response and the file
 * name, then passes the context on through Dispatch. A failure becomes a 400 response carrying the
 * exception, unless the token was cancelled, in which case it rethrows instead. Cancelling the
 * token aborts the underlying request.
 */
using System;
using System.IO;
using System.Threading;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.File)]
internal sealed class FileDownloadHandler : BindingHost
{
    public override void Accept(RequestContext2 cont)
    {
        CancellationToken cancellationToken = AuthenticatedHttpHandler.GetCancellationToken(cont);
        // Checked before any work, so a request that is already cancelled never opens the file.
        cancellationToken.ThrowIfCancellationRequested();
        try
        {
            var state = new FileDownloadHandler.DownloadState();
            var url = new Url(cont.GetRequest().GetUrl().Href);
            url.Search = string.Empty;// URI might have query string info in the URL
            state.Request = (System.Net.FileWebRequest)System.Net.FileWebRequest.Create(url.Href);
            if ((cont.GetRequest().GetMethod()) != null)
            {
                state.Request.Method = cont.GetRequest().GetMethod().ToString();
            }
            state.Request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            // The cast truncates fractional milliseconds, so a 1.5 ms timeout becomes 1.
            state.Request.Timeout = (int)cont.GetRequest().GetTimeout().TotalMilliseconds;
            AuthenticatedHttpHandler.ApplyHeaders(cont.GetRequest().GetHeaders(), state.Request);
            // The registration lets cancellation abort a request blocked in GetResponse or the
            // copy; disposing it at the end of the block unhooks the callback.
            using (cancellationToken.Register(new Action(state.Cancel)))
            using (System.Net.FileWebResponse fileResponse = (System.Net.FileWebResponse)state.Request.GetResponse())
            using (Stream responseStream = fileResponse.GetResponseStream())
            using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
            {
                // The copy also observes the token, so a cancellation during a long read stops it.
                DataHelpers.CopyStream(responseStream, (Stream)buffer, cancellationToken);
                ResponseWrapper response = new ResponseWrapper(System.Net.HttpStatusCode.OK);
                response.SetRequest(cont.GetRequest());
                response.SetContent(new ByteContent(buffer.ToArray()));
                cont.SetResponse(response);
                // translate the response content types to something that standard HTTP clients will understand.
                AuthenticatedHttpHandler.CopyHeaders(fileResponse, cont.GetResponse());
                // The name comes from the URL's path, so the stripped query plays no part in the
                // media type.
                string fileName = System.IO.Path.GetFileName(cont.GetRequest().GetUrl().Pathname);
                cont.GetResponse().GetData().GetContentHeaders().SetContentType(MediaType.FromFilePath(fileName));
                if (System.IO.Path.GetExtension(fileName) == ".js")
                {//.js file content type is application/javascript which wouldn't response output in Chrome
                    ((System.Collections.Specialized.NameValueCollection)cont.GetResponse().GetData())["Content-Type"] = "text/javascript";
                }
            }
        }
        catch (Exception ex)
        {
            // A failure caused by cancellation surfaces as OperationCanceledException rather than
            // being turned into a 400 response.
            cancellationToken.ThrowIfCancellationRequested();
            ResponseWrapper errorResponse = new ResponseWrapper(System.Net.HttpStatusCode.BadRequest);
            errorResponse.SetContent(new WrappedException3(ex));
            cont.SetResponse(errorResponse);
        }
        // Runs on both the success and the error path, with whichever response was set.
        Dispatch(cont);
    }

    /// <summary>
    /// Keeps the request reachable from the cancellation callback, which is registered before
    /// GetResponse returns.
    /// </summary>
    private sealed class DownloadState
    {
        public System.Net.FileWebRequest Request;
        internal void Cancel()
        {
            this.Request.Abort();
        }
    }
}
