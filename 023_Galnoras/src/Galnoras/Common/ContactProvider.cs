namespace Galnoras.Common
{
    public enum ContactProvider : byte
    {
        Local,

        /// <summary>
        /// Galnoras aliases Local, so both are 0 and Google is 1.
        /// </summary>
        Galnoras = Local,

        Google
    }
}
