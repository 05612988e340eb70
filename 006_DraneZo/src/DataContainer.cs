/*
 * Holds three data blocks and reads or writes them in one fixed order, primary, then secondary,
 * then extra, through the base class's ReadContent and WriteContent hooks. The part count decides
 * how many blocks take part, so writer and reader must use the same count for the bytes to line
 * up.
 */
using System.IO;

internal sealed class DataContainer : DataContainerBase, IDataContainer
{
    /// <summary>
    /// Starts at 3, so all three blocks are handled; any larger value acts the same, and 0 or a
    /// negative value handles none.
    /// </summary>
    private short length = 3;
    private PrimaryDataBlock primaryData = new PrimaryDataBlock();
    private SecondaryDataBlock secondaryData = new SecondaryDataBlock();
    private ExtraDataBlock extraData = new ExtraDataBlock();

    public DataContainer()
    {
    }

    public PrimaryDataBlock GetPrimaryData()
    {
        return primaryData;
    }

    public void SetPrimaryData(PrimaryDataBlock value)
    {
        primaryData = value;
    }

    public SecondaryDataBlock GetSecondaryData()
    {
        return secondaryData;
    }

    public void SetSecondaryData(SecondaryDataBlock value)
    {
        secondaryData = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        if (length > 0)
        {
            primaryData.__n8bee40b2567ef996cb41d219(reader);
        }
        if (length > 1)
        {
            secondaryData.__n8bee40b2567ef996cb41d219(reader);
        }
        if (length > 2)
        {
            extraData.__n8bee40b2567ef996cb41d219(reader);
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        if (length > 0)
        {
            primaryData.__n54fc0624f9cfc11318395ee4(writer);
        }
        if (length > 1)
        {
            secondaryData.__n54fc0624f9cfc11318395ee4(writer);
        }
        if (length > 2)
        {
            extraData.__n54fc0624f9cfc11318395ee4(writer);
        }
    }

    /// <summary>
    /// Takes effect on the next read or write. With a count of 1, only the primary block's bytes
    /// are produced or consumed.
    /// </summary>
    public void SetPartCount(short length)
    {
        this.length = length;
    }
}
