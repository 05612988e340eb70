/*
 * Returns session, logger, reader, context, buffer and writer objects, and accepts an igs encoder.
 */
using System.Runtime.CompilerServices;

       internal interface IContextFactory
    {
        fgq GetSession();
        ipl GetLogger();
        ILogger GetDiagnosticLogger();
        pdn GetReader();
        pxh GetContext();
        vb GetBuffer();
        vwc GetWriter();
        void SetEncoder(igs encoder);
    }
