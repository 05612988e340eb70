/*
 * Copies the leading bytes of the aayf() stream from the wrapped DataSourceStream into an int
 * array sized to that stream's length. Each copied byte is checked against the matching entry of
 * aayk().xfz(), and any difference sets the shared static LastMismatchCode. After a non-empty,
 * readable copy, ReaderSettings.SetEnabled(false) is called.
 */
using System.Linq;

sealed class ConfigStore
{
    internal static int LastMismatchCode;
    DataSourceStream dataSource = null;

    internal ConfigStore(DataSourceStream source)
    {
        this.dataSource = source;
    }

    internal int[] ReadPrefix(uint first, uint second)
    {
        int[] result = new int[dataSource.aayf().Length];
        result[0] = (int)(first + second);
        if (dataSource.aayf().Length > 0L && dataSource.aayf().CanRead)
        {
            // Copies half the length plus one, so a 10-byte stream copies indices 0 to 5; copying
            // index 0 replaces the first + second sum stored there.
            int count = (int)dataSource.aayf().Length / 2 + 1;
            byte[] bytes = dataSource.aayf().ToArray();

            for (int index = 0; index < count; index++)
            {
                if (bytes[index] != (byte)dataSource.aayk().xfz()[index])
                {
                    LastMismatchCode = 0x000096;
                }
                result[index] = bytes[index];
            }
            ReaderSettings.SetEnabled(false);
        }

        return result;
    }

    internal DataSourceStream DataSource() {
        return dataSource;
    }
    internal void DataSource(DataSourceStream source) {
         dataSource = source;
    }
}
