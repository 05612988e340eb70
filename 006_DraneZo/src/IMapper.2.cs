/// <summary>
/// Maps a ChannelBase onto a ServiceHost and returns the host.
/// </summary>
internal interface IMapper
{
    ServiceHost Map(ChannelBase channel, ServiceHost host);
}
