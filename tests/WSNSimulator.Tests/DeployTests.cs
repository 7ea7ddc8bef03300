/*
 * Deploys 12 sensors with layout 1 and checks that every sensor's x falls within 5..494, that
 * there are eight anchors, and that the last anchor sits at (520,520), outside the sensors' x
 * range.
 */
using System.Linq;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    public class DeployTests
    {
        [Fact]
        public void DeploysSensorsAndTheEightEdgeAnchorsOfLayoutOne()
        {
            WirelessSensorNetwork net = Network.Deploy(NoSensors: 12, combo1: 1);

            Assert.Equal(12, net.aSensors.Count);
            Assert.All(net.aSensors.Cast<WirelessSensor>(), s => Assert.InRange(s.x, 5, 494));
            Assert.Equal(8, net.aLocators.Count);
            Locator corner = (Locator)net.aLocators[7];
            Assert.Equal(520, corner.x);
            Assert.Equal(520, corner.y);
        }
    }
}
