/// <summary>
/// Handles a visited indirect object by writing placeholders into the output. Each position is
/// stored in the shared m_positions table, measured from the object's start position. Write emits
/// the bytes TextMeasurer gives for a number, followed by a marker byte. With no m_owner it records
/// up to six positions, and whether the first and last two are written depends on m_fileBlueprint.
/// With an owner it records only one attachment offset.
/// </summary>
internal sealed class TimingWriter : PositionWriterBase
{
    protected override void OnVisitIndirectObject(EncoderState obj, long position)
    {
        if (m_owner == null)
        {
            if (!m_fileBlueprint.GetIsActive())
            {
                m_positions.FirstParameter = Clock2.GetPosition() - position;
                Write(0, 16);
            }
            else
            {
                // The value -1 records that no first value was written while the blueprint is
                // active.
                m_positions.FirstParameter = -1;
            }

            m_positions.SecondParameter = Clock2.GetPosition() - position;
            Write(0, 15);
            m_positions.ThirdParameter = Clock2.GetPosition() - position;
            Write(0, 17);
            m_positions.FourthParameter = GetNumberOfBytesWritten(0, (int)m_positions.Highlights) - position;
            if (m_fileBlueprint.GetIsActive() && m_positions.PermissionGroup.GetEncryptDict() != null)
            {
                m_positions.FifthParameter = Clock2.GetPosition() - position;
                Write(0, (byte)'$', true);
                m_positions.SixthParameter = Clock2.GetPosition() - position;
                Write(0, (byte)'%', true);
                return;
            }
        }
        else
        {
            m_positions.AttachmentsDataPositions[AttachmentPositionIndex].Offset = GetNumberOfBytesWritten(0, (int)m_positions.AttachmentsDataPositions[AttachmentPositionIndex].Position) - position;
        }
    }

    private void Write(long n, byte b, bool containsStream = false)
    {
        byte[] bytes = TextMeasurer.GetBytes((int)n);
        Clock2.WriteBytes(bytes);
        WriteByte(b, containsStream);
    }

    private long GetNumberOfBytesWritten(int offset, int length)
    {
        // Seeks to the length argument, keeps that position as the result, then writes one
        // placeholder after it.
        SetFilePosition((long)length);
        long npos = Clock2.GetPosition();
        Write(offset, 18);
        return npos;
    }
}
