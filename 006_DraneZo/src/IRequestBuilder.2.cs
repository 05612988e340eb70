/// <summary>
/// Builds image encoder options from a dictionary of string parameters.
/// </summary>
internal interface IRequestBuilder {
    ImageEncoderOptions BuildRequest(System.Collections.Generic.Dictionary<string, string> parameters);
}
