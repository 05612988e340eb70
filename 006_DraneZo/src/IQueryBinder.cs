/// <summary>
/// Eight Render overloads, each taking a RemoteStreamReader first and returning a Failure2. The
/// second argument is a DataSource2, Signer3, Codec or Compressor2, and each of these appears once
/// with a string name and once with a ContentSource2.
/// </summary>
internal interface IQueryBinder {
    Failure2 Render(RemoteStreamReader reader, DataSource2 source, string name);
    Failure2 Render(RemoteStreamReader reader, DataSource2 source, ContentSource2 content);
    Failure2 Render(RemoteStreamReader reader, Signer3 signer, string name);
    Failure2 Render(RemoteStreamReader reader, Signer3 signer, ContentSource2 content);
    Failure2 Render(RemoteStreamReader reader, Codec codec, string name);
    Failure2 Render(RemoteStreamReader reader, Codec codec, ContentSource2 content);
    Failure2 Render(RemoteStreamReader reader, Compressor2 compressor, string name);
    Failure2 Render(RemoteStreamReader reader, Compressor2 compressor, ContentSource2 content);
}
