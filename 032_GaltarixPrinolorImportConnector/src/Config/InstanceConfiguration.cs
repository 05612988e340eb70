/*
 * Carries one Count setting, which starts at 1.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class InstanceConfiguration
    {
        public int Count= 1;
    }
}
