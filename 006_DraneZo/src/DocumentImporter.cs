/*
 * Loads document nodes from a file path or a stream. The input bytes are rewritten with runs of
 * spaces collapsed and line breaks normalized, and the result is either written to a temporary
 * file or kept in context.stream. A ScriptParser is built on that path and configured from the
 * LoadContext, and ElementConverter turns the parser's ReadAll output into the returned
 * collection. StripFile must run before ApplyOperations, because ApplyOperations hands the
 * context.stream that StripFile creates to the parser. Any temporary file is deleted after
 * conversion, whether it succeeds or throws, and an IOException from the deletion is swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class DocumentImporter
{
    public ICollection<Node5> LoadFromPath(string path, LoadContext context)
    {
        // A wrong extension is reported without throwing and yields null. A missing file throws
        // unless the context supplies an error handler.
        if (!ValidateParameters(path, context))
        {
            return null;
        }

        // Null here means the context is not enabled and the bytes live only in context.stream, so
        // the parser gets a null path and nothing is deleted afterwards.
        var strippedFilePath = StripFile(path, context);
        ScriptParser parser = new ScriptParser(strippedFilePath);

        ApplyOperations(context, parser);

        try
        {
            return ExtractDocuments(parser);
        }
        finally
        {
            try
            {
                // Delete temporary stripped PDF file 
                if (strippedFilePath != null)
                {
                    File.Delete(strippedFilePath);
                }
            }
            catch (IOException)
            {
                // *** WARNING: The specified file could not be deleted.
                //                  Delete this file manually to free up disk space. 
            }
        }
    }

    public ICollection<Node5> LoadFromStream(Stream sourceStream, LoadContext context)
    {
        // Resetting stream position before copying to memory stream.
        sourceStream.Seek(0, SeekOrigin.Begin);

        // A null temporary path places any stripped copy in the system temp directory instead of
        // beside a source file.
        var strippedFilePath = StripFile(sourceStream, null, context);
        ScriptParser parser = new ScriptParser(strippedFilePath);

        ApplyOperations(context, parser);

        try
        {
            return ExtractDocuments(parser);
        }
        finally
        {
            try
            {
                // Delete temporary stripped PDF file 
                if (strippedFilePath != null)
                {
                    File.Delete(strippedFilePath);
                }
            }
            catch (IOException)
            {
                // *** WARNING: The specified file could not be deleted.
                //                  Delete this file manually to free up disk space. 
            }
        }
    }

    private ICollection<Node5> ExtractDocuments(ScriptParser parser)
    {
        ICollection<Node5> convertionResult;
        Exception firstException;
        try
        {
            // Any failure while reading or converting closes the parser input, prints the stack
            // trace to the console and is rethrown as ParseException3, carrying the caught message
            // and the caught exception's InnerException.
            convertionResult = ElementConverter.Convert(parser.ReadAll());
        }
        catch (Exception e)
        {
            firstException = e;
            parser.CloseInput();
            string stackTrace = firstException.StackTrace;
            Console.WriteLine(stackTrace);
            throw new ParseException3(firstException.Message, firstException.InnerException);
        }

        return convertionResult;
    }

    private bool ValidateParameters(string path, LoadContext context)
    {
        ValidationHelpers.ThrowIfNull(path, StringDecoder2.DecodeString(1579456271));

        // A missing file is reported with throwException set to true. If the context has an error
        // handler, the handler receives the error instead and validation goes on to the extension
        // check.
        if (!File.Exists(path))
        {
            HandleExtractionException(new SourceReference2(ErrorCode.None
                , string.Concat(StringDecoder2.DecodeString(1580695831), path, StringDecoder2.DecodeString(1579456284))), context, true);
        }

        // check correct extension
        var extension = Path.GetExtension(path);
        // A path without an extension passes. Otherwise the upper-cased extension must equal the
        // decoded expected text exactly.
        if (!string.IsNullOrEmpty(extension))
        {
            if (!StringDecoder2.DecodeString(1579456299).Equals(extension.ToUpper()))
            {
                HandleExtractionException(new SourceReference2(ErrorCode.None
                    , StringDecoder2.DecodeString(1579456316)), context, false);
                return false;
            }
        }
        return true;
    }

    private void HandleExtractionException(SourceReference2 error, LoadContext context, bool throwException)
    {
        // A non-null options object acts as the error handler. It receives every error and nothing
        // is thrown, whatever throwException says. Without it, only errors marked throwException
        // become ParseException3, and the rest are dropped.
        if (context.GetOptions() != null)
        {
            IResultConverter exceptionHandler = context.GetOptions();
            exceptionHandler.Convert(error);
            return;
        }

        if (throwException)
        {
            throw new ParseException3(error.GetText());
        }
    }

    private static void ApplyOperations(LoadContext context, ScriptParser parser)
    {
        // Source, name and label are forwarded only when set. The remaining settings are always
        // passed, nulls included, and the input stream is the MemoryStream that StripFile left on
        // the context.
        if (context.GetSource() != null)
        {
            parser.WriteOpen(context.GetSource());
        }
        if (context.GetName() != null)
        {
            parser.WriteClose(context.GetName());
        }
        if (context.GetLabel() != null)
        {
            parser.WriteMarker(context.GetLabel());
        }
        parser.SetFilter(context.GetOptions());
        parser.SetFormatter(context.GetMetadata());
        parser.ApplySettings(context.GetHeader());
        parser.SetInputStream(context.stream);
        parser.LastUpdated(context.GetTimestamp());
    }

    /// <summary>
    /// Removes extra spaces in text by modifing bytes stream
    /// </summary>
    /// <param name="path">The path to the file.</param>
    /// <param name="context">The load context.</param>
    /// <returns>The path to the stripped temporary file.</returns>
    private string StripFile(string path, LoadContext context)
    {
        string strippedPath;

        using (Stream input = File.OpenRead(path))
        {
            string result = StripFile(input, path, context);
            strippedPath = result;
        }

        return strippedPath;
    }

    /// <summary>
    /// Strips the file.
    /// </summary>
    /// <param name="sourceStream">The source strean.</param>
    /// <param name="temporaryFilePath">The temporary file path.</param>
    /// <param name="context">The load context.</param>
    /// <returns>The path to the stripped temporary file.</returns>
    private string StripFile(Stream sourceStream, string temporaryFilePath, LoadContext context)
    {
        // The whole source is read into memory first, and context.stream is replaced by a new
        // MemoryStream on every call.
        var sourceFileInBytes = ConvertSteamToBytes(sourceStream, temporaryFilePath);
        context.stream = new MemoryStream();
        // When the context is not enabled, the stripped bytes go into the memory stream and no
        // file is made. When it is enabled, that stream stays empty and the bytes go to disk.
        if (!context.IsEnabled())
        {
            context.stream.Write(sourceFileInBytes, 0, sourceFileInBytes.Length);
            return null;
        }

        string tempFilePath = null;
        string directoryPath;
        if (temporaryFilePath != null)
        {
            // The file name is formatted from the source directory, the separator, the base file
            // name, Environment.TickCount and the managed thread id. FileMode.Create below
            // overwrites any file of the same name.
            directoryPath = Path.GetDirectoryName(temporaryFilePath);
            //generate new path for stripped file writing
            tempFilePath = string.Format(StringDecoder2.DecodeString(1579456475)
                , directoryPath, Path.DirectorySeparatorChar
                , Path.GetFileNameWithoutExtension(temporaryFilePath)
                                                      , Environment.TickCount
                                                      , Thread.CurrentThread.ManagedThreadId);
        }
        else
        {
            tempFilePath = string.Format(Path.GetTempPath() + StringDecoder2.DecodeString(1579456511), Environment.TickCount, Thread.CurrentThread.ManagedThreadId);
        }

        Stream outputFileStream = new FileStream(tempFilePath, FileMode.Create);

        try
        {
            //write bytes from source stream to target stream without change
            outputFileStream.Write(sourceFileInBytes, 0, sourceFileInBytes.Length);
        }
        finally
        {
            outputFileStream.Dispose();
        }

        return tempFilePath;
    }

    /// <summary>
    /// Reads the stream and removes extra spaces in text by modifing bytes stream
    /// </summary>
    /// <param name="sourceStream">This stream.</param>
    /// <param name="temporaryFilePath">The temporary file path.</param>
    /// <returns>Stripped stream to compute hashcode</returns>
    private byte[] ConvertSteamToBytes(Stream sourceStream
     , string temporaryFilePath)
    {
        int i;
        byte[] strippedBytes = new byte[sourceStream.Length];
        i = 0;

        int j = 0;
        IList<int> insertPositions = new List<int>();
        // The first byte is read before the loop and each later byte by the loop condition, so
        // continue drops the current byte. An empty stream reads -1 at once and yields an empty
        // array.
        int current = sourceStream.ReadByte();
        do
        {
            //If several space characters are encountered, they are replaced by a single space character.
            if (i > 0 && current == 32)
            {
                if (strippedBytes[i - 1] == 32)
                {
                    continue;
                }

                strippedBytes[i++] = 32;
                while ((current = sourceStream.ReadByte()) == 32 && current != -1) ;
            }

            // Every CR or LF is written as LF, and the line-break bytes that follow are consumed
            // here, so CR LF x becomes LF x. A second LF after a run starting with LF is written
            // too, and its index is recorded: LF LF x records 1 and ends as LF space LF x after
            // the insertion pass.
            if (current == 10 || current == 13)
            {
                strippedBytes[i++] = 10;
                int sepChar = current;
                current = sourceStream.ReadByte();
                while ((current == 10 || current == 13) && current != -1)
                {
                    if (sepChar == 10 && current == 10)
                    {
                        insertPositions.Add(i);
                        strippedBytes[i++] = 10;
                        j++;
                    }

                    current = sourceStream.ReadByte();
                    // On the first pass, a further line-break byte makes a space and an LF be
                    // written, so CR CR CR becomes LF space LF.
                    if (++j == 1)
                    {
                        if (current == 10 || current == 13)
                        {
                            if (current != -1)
                            {
                                strippedBytes[i++] = 32;
                                strippedBytes[i++] = 10;
                            }
                        }
                    }
                }

                j = 0;
            }

            //Reads pdf contents except EOF character.
            if (current != -1)
            {
                strippedBytes[i++] = (byte)current;
            }
        }
        while ((current = sourceStream.ReadByte()) != -1);

        // For each recorded position p, a space is inserted before the byte at p, by copying into
        // an array longer by the number of positions. Contains is a linear search for every byte.
        if (insertPositions.Count > 0)
        {
            byte[] data = new byte[strippedBytes
                .Length + insertPositions.Count];
            int newIndex = 0;
            i = 0;

            for (; i < strippedBytes.Length; i++)
            {
                data[newIndex] = strippedBytes[i];
                newIndex++;
                if (insertPositions.Contains(i + 1))
                {
                    data[newIndex] = 32;
                    newIndex++;
                }
            }

            strippedBytes = data;
        }

        return strippedBytes;
    }
}
