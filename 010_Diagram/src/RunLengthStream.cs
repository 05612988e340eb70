//Encodes a byte array into a run-length format.
internal sealed partial class RunLengthStream : WriteOnlyStreamWrapper
{
    //Initializes a new instance over the target stream.
    //
    //  The stream that receives the encoded data.
    internal RunLengthStream(System.IO.Stream stream) : base(stream)
    {
    }

    //Encodes a block of bytes.
    //
    //  The buffer from which to encode the data.
    //  The position in the buffer at which to begin encoding.
    //  The maximum number of bytes to encode.
    public override void Write(byte[] buffer, int offset, int count)
    {
        //Holds the run count.
        int runCount;
        //Current encoder state.
        RunLengthStream.RleState state;

        int current, previous;
        byte[] literals = new byte[128];
        runCount = 0;
        current = 0;
        previous = 0;
        state = RunLengthStream.RleState.Initial;

        int index, position;
        RunLengthStream.RleState currentState;

        // Each byte is compared with the one before it, so a block can be classified only once a
        // second byte has been seen.
        for (index = 0; index < count; index++)
        {
            position = offset + index;

            // In the Initial state nothing has been read before this byte, so position - 1 is read
            // only once a block has started.
            if (state != RunLengthStream.RleState.Initial)
            {
                current = buffer[position];
                previous = buffer[position - 1];
            }

            //Switch the encoder state.
            currentState = state;
            switch (currentState)
            {
                //Start a new block.
                case RunLengthStream.RleState.Initial:
                    current = buffer[position];
                    state = RunLengthStream.RleState.Started;
                    runCount = 0;

                    break;

                //Decide between a literal block and a run.
                case RunLengthStream.RleState.Started:
                    // Two equal bytes start a run with a count of 2, and two different bytes start
                    // a literal block that holds the earlier byte.
                    if (current == previous)
                    {
                        state = RunLengthStream.RleState.Run;
                        runCount = 2;
                    }
                    else
                    {
                        state = RunLengthStream.RleState.Literal;
                        literals[0] = (byte)previous;
                        runCount = 1;
                    }

                    break;

                //Collecting literal bytes.
                case RunLengthStream.RleState.Literal:
                    if (current == previous)
                    {
                        // A repeat ends the literal block, so the pending literals are flushed
                        // first and the repeated pair becomes a new run.
                        dog(literals, runCount);
                        state = RunLengthStream.RleState.Run;
                        runCount = 2;
                    }
                    else
                    {
                        literals[runCount] = (byte)previous;
                        runCount++;

                        // A literal block holds at most 128 bytes, which is the size of the
                        // literals buffer, so a full block is flushed at once.
                        if (runCount == 128)
                        {
                            dog(literals, runCount);
                            state = RunLengthStream.RleState.Started;
                            runCount = 0;
                        }
                    }

                    break;

                //Collecting a run of equal bytes.
                case RunLengthStream.RleState.Run:
                    // A run ends at the first byte that differs, and that byte opens the next
                    // block in the Started state.
                    if (current != previous)
                    {
                        dog(previous, runCount);
                        state = RunLengthStream.RleState.Started;
                        runCount = 0;
                    }
                    else
                    {
                        runCount++;

                        // A run is capped at 128 bytes. For example, 130 equal bytes give one run
                        // of 128 and then a new block for the last 2.
                        if (runCount == 128)
                        {
                            dog(current, runCount);
                            state = RunLengthStream.RleState.Initial;
                        }
                    }

                    break;

                default:
                    throw new System.InvalidOperationException(StringTable.GetString2(-231355780));
            }
        }

        //Flush what's left in the buffer.
        RunLengthStream.RleState finalState = state;

        switch (finalState)
        {
            //Nothing is pending.
            case RunLengthStream.RleState.Initial:
                break;

            //Pending literal bytes.
            case RunLengthStream.RleState.Started:
            case RunLengthStream.RleState.Literal:
                // The last byte read is never stored during the loop, so it is added here before
                // the pending literals are flushed.
                literals[runCount] = (byte)current;
                runCount++;
                dog(literals, runCount);

                break;

            //Pending run of equal bytes.
            case RunLengthStream.RleState.Run:
                dog(current, runCount);

                break;

            default:
                throw new System.InvalidOperationException(StringTable.GetString2(-231355780));
        }

        //Write the end of data marker.
        innerStream.WriteByte((byte)128);
    }
}
