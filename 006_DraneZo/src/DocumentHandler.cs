/*
 * Handles a successful stream response whose data kind matches one of three configured tokens: it
 * copies the content bytes into a rewound memory stream, binds that stream to the scope's active
 * document, stores the stream's bytes back as the new content and dispatches the context onward.
 */
using System.IO;

internal sealed class DocumentHandler : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        return context.GetHandle() != null && context.GetHandle().IsSuccessStatusCode() && (context.GetHandle().GetData().dhng().chdt() == Config2.Tokens.Token12 || context.GetHandle().GetData().dhng().chdt() == Config2.Tokens.Token13 || context.GetHandle().GetData().dhng().chdt() == Config2.Tokens.Token14);
    }

    public override void Process(StreamContext context)
    {
        byte[] buffer = context.GetHandle().GetContent().bfbn();
        MemoryStream memoryStream = new MemoryStream(buffer.Length);
        memoryStream.Write(buffer, 0, buffer.Length);
        memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
        using (Registrations.CollectionRegistrations.BindMemoryStream(context.GetScope().cetz().ActiveDocument, memoryStream))
        {
        }

        context.GetHandle().SetContent(new ByteContent(StreamFactory.ToByteArray(memoryStream)));
        this.Dispatch(context);
    }
}
