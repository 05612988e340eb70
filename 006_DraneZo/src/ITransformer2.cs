/// <summary>
/// Maps one ProtocolMessage to another ProtocolMessage through Resolve.
/// </summary>
internal interface ITransformer2 {
    ProtocolMessage Resolve(ProtocolMessage message);
}
