/// <summary>
/// Reader of short, int and string values, with an ITitled2 record info accessor.
/// </summary>
interface IRecordReader2
{
    short ReadShort();

    int ReadIntA();

    int ReadIntB();

    string ReadString();

    int ReadIntC();

    int ReadIntD();

    ITitled2 GetRecordInfo();
}
