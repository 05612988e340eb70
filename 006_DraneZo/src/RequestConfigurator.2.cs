/// <summary>
/// Abstract hook that configures a WebRequest using a given header collection.
/// </summary>
internal abstract class RequestConfigurator{public abstract void ConfigureRequest(System.Net.WebRequest request,Aspose.Foundation.UriResolver.RequestHeaderCollection headers);}
