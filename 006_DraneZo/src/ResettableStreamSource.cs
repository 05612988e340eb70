    /// <summary>
    /// Wraps a session's read stream so it can be opened repeatedly, reusing the current stream
    /// where possible.
    /// </summary>
    internal sealed class ResettableStreamSource
      : StreamSource2
    {
        private IStreamSession session;
        private System.IO.Stream stream;

        public ResettableStreamSource(IStreamSession streamSession)
        {
            session = streamSession;
            stream = streamSession.GetReadStream();
        }

        public void ResetStream()
        {
            stream = session.GetReadStream();
        }

        public override System.IO.Stream OpenStream()
        {
            // An unreadable stream is replaced by a new one from the session, which is returned
            // without the rewind check.
            if (!stream.CanRead)
            {
                ResetStream();
                return stream;
            }
            // A seekable stream is rewound only when it is fully read; a partly read stream is
            // returned at its current position.
            if (stream.CanSeek && (stream.Position) == (stream.Length))
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
            return stream;
        }

        public override bool SupportsRange()
        {
            return false;
        }

        public override object Clone()
        {
            // The clone asks the session for its own stream rather than sharing this one.
            return new ResettableStreamSource(session);
        }
    }
