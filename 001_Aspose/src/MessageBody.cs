/// <summary>
/// After ReadLengthAndPush, reads tags until kind 0, building FirstPart for kind 1 and SecondPart
/// for kind 2; a repeated tag replaces the earlier part.
/// </summary>
internal sealed class MessageBody
{
    internal PartMessage FirstPart;
    internal SeriesGroup SecondPart;

    internal MessageBody()
    {
    }

    internal void ReadFrom(RecordReader4 originalResidualReader)
    {
        originalResidualReader.ReadLengthAndPush();
        while (true)
        {
            var cr = originalResidualReader.ReadTag();
            switch (cr.Kind)
            {
                case 0:
                    return;
                case 1:
                    FirstPart = new PartMessage();
                    FirstPart.MergeFrom(originalResidualReader);
                    continue;
                case 2:
                    SecondPart = new SeriesGroup();
                    SecondPart.ReadItems(originalResidualReader);
                    continue;
            }

            // Any other kind is skipped by its payload so the remaining fields can still be read.
            originalResidualReader.SkipField(cr.Payload);
        }
    }
}
