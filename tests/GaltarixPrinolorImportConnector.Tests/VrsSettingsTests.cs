using Galtarix.PRINOLOR.ImportConnector.Config;
using Xunit;

namespace GaltarixPrinolorImportConnector.Tests
{
    public class VrsSettingsTests
    {
        [Fact]
        public void VrsSettingsAreWrittenUnderTheirVrsParameterNames()
        {
            VRSParameters parameters = new VRSParameters();
            string xml = VRSSettingsProcessor.BuildLegacySettingsString(parameters, true);
            Assert.Contains("AutoBrightness", xml);
            Assert.Contains("BGSmoothingAggr", xml);
        }
    }
}
