/*
 * Answers a request with an HTTP 200 response holding fixed encoded text and attaches it to the
 * context. It then updates the context's data with a configured token and passes the context on
 * through Dispatch.
 */
using System.Net;

internal sealed class OkResponseHandler : BindingHost
{
    public override void Accept(RequestContext2 context)
    {
        ResponseWrapper response = new ResponseWrapper(HttpStatusCode.OK);
        response.SetRequest(context.__n96d0c27ae53213e1587cb07a());
        response.SetContent(new TextEncodingHelper(StringDecoder2.GetString(1580272927)));
        context.__n799fcb03979c9057308ad22b(response);
        context.__nd4c526c222663ad2c8b56b81().GetData().dhng().chdu(Config2.Tokens.Token01);
        Dispatch(context);
    }
}
