/// <summary>
/// Values run from 0 to 10 with no gaps. Only the three PCL6 members (8, 9 and 10) have bit 3 set.
/// </summary>
internal enum ImageEncoding
{
    UNENCODED = 0b0000_0000, // UNENCODED
    RUN_LENGTH = 0b0000_0001, // RUN_LENGTH
    TIFF = 0b0000_0010, // TIFF
    DELTA_ROW = 0b0000_0011, // DELTA_ROW
    EMPTY_ROW = 0b0000_0100, // EMPTY_ROW
    ADAPTIVE = 0b0000_0101, // ADAPTIVE
    DUPLICATE_ROW = 0b0000_0110, // DUPLICATE_ROW
    JPEG = 0b0000_0111, // JPEG
    PCL6_UNENCODED = 0b0000_1000, // PCL6_UNENCODED
    PCL6_RUN_LENGTH = 0b0000_1001, // PCL6_RUN_LENGTH
    PCL6_DELTA_ROW = 0b0000_1010, // PCL6_DELTA_ROW
}
