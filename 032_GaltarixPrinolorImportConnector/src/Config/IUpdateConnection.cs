namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Interface to update a connection. When adding new GUI to a connection (vacart) to the IConnection interface
    /// there is an internal need to have a class that can update the result xml
    /// </summary>
    public interface IUpdateConnection
    {
        /// <summary>
        /// Writes the connection's edited settings into the given ConfigInfo.
        /// </summary>
        void Update(ConfigInfo config);
    }
}
