using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    public class CentroidTests
    {
        [Fact]
        public void EstimatesEachSensorAsTheMeanOfTheAnchorsItHears()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(folder, NoSensors: 20, combo1: 2, LocatorRadius: 300);
            string report = Path.Combine(folder, "centroid.csv");
            using (Bitmap bitmap = new Bitmap(600, 600))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                new centroid.centroid(null, new PaintEventArgs(g, new Rectangle(0, 0, 600, 600)), net.aSensors, net.aLocators,
                    true, true, true, true, false, false, false, net.LocatorRadius, report);
            }

            string[] rows = File.ReadAllLines(report);
            WirelessSensor heard = net.aSensors.Cast<WirelessSensor>().First(s => s.apkts.Count >= 2 && s.apkts.Count <= 5);
            int index = net.aSensors.IndexOf(heard);
            var anchors = heard.apkts.Cast<AnchorPacket>().ToList();
            int xm = anchors.Sum(p => p.x) / anchors.Count, ym = anchors.Sum(p => p.y) / anchors.Count;
            Assert.Contains(rows, r => r.EndsWith(index + "," + xm + "," + ym + "," + heard.x + "," + heard.y + "," + System.Math.Abs(xm - heard.x) + "," + System.Math.Abs(ym - heard.y) + "," + (int)System.Math.Sqrt((xm - heard.x) * (xm - heard.x) + (ym - heard.y) * (ym - heard.y))));
        }
    }
}
