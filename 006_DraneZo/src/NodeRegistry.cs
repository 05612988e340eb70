[System.SerializableAttribute]
internal class NodeRegistry: ArgumentHandler {

    private static System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
    private static PerThreadCache<ArgumentHandler[]> handlers = new PerThreadCache<ArgumentHandler[]>(NodeFactory.Instance.CreateNodes);

    public override ArgumentHandler[] GetChildren () {
        ArgumentHandler[] children = handlers.GetValue ();
        return children;
    }

    public override bool Process (ExecutionContext context) {
        // Always throws, with a decoded message followed by the runtime type name.
        throw new System.Exception(StringDecoder2.GetString(1580233120) + (GetType() == null ? null : GetType().ToString()));
    }

    public static long UnixTimeMillis() {
        // Milliseconds since the Unix epoch in UTC, with the fraction dropped by the cast to long.
        System.TimeSpan elapsed = System.DateTime.UtcNow - epoch;
        long milliseconds = (long)elapsed.TotalMilliseconds;
        return milliseconds;
    }

    [System.SerializableAttribute]
    private sealed class NodeFactory {

        public static readonly NodeFactory Instance = new NodeFactory();

        internal ArgumentHandler[] CreateNodes() {
            ArgumentHandler[] nodes = new ArgumentHandler[] {new ElementRecord(), new ReplyAction(), new ExecuteDefaultAction(), new ContextAction(), new ArgumentAction(), new WriteMarkerCommand(), new MarkerSerializer(), new DefaultSerializationCheck(), new NoOpRule2(), new OpenWindowCommand()};
            return nodes;
        }
    }
}
