namespace Dorronix.Src.Protocol.Operate
{
    /// <summary>
    /// One input file of a multi-file request.
    /// </summary>
    class KFilePointer
    {
        public string path = "";
    }
}
