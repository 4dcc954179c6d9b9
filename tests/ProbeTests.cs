using System.Text.RegularExpressions;
using FenneLia.Utils;
using Xunit;

namespace CyvoToUpg.Tests
{
    public class ProbeTests
    {
        [Fact]
        public void CheckPortFindsTheDeviceThatAnswersTheConnectCommand()
        {
            SerialportComm probe = new SerialportComm();

            probe.checkPort("COM3");
            Assert.Equal("COM3", probe.devicePort);
        }

        [Fact]
        public void CheckPortOfAMissingPortLeavesDevicePortEmptyAndTheNextPortIsStillHeard()
        {
            SerialportComm probe = new SerialportComm();

            probe.checkPort("COM9");
            Assert.Equal("", probe.devicePort);

            // The same probe still hears the device on a port that opens after one that failed.
            probe.checkPort("COM3");
            Assert.Equal("COM3", probe.devicePort);
        }

        [Fact]
        public void CheckPortWithoutANameProbesEveryPort()
        {
            SerialportComm probe = new SerialportComm();

            probe.checkPort("");
            Assert.Equal("COM3", probe.devicePort);
        }

        [Fact]
        public void ConstantsBuildTheConnectFrameAndLookUpNames()
        {
            string cmd = Constants.getConnectionCmd();
            Assert.Equal(33, cmd.Length);
            Assert.StartsWith(Constants.PRECONN, cmd);
            Assert.Equal(cmd.Length - 7, int.Parse(cmd.Substring(4, 3)));
            Assert.Matches(new Regex(@"^,1,,\d{4}/\d\d/\d\d,\d\d:\d\d:\d\d\+00$"), cmd.Substring(7));

            Assert.Equal("02", Constants.getLangId("中文"));
            // A name or id with no table entry, including an empty one, gives the empty string
            // rather than null.
            Assert.Equal("", Constants.getLangId("English"));
            Assert.Equal("", Constants.getLangId(""));

            Assert.Equal("English", Constants.getLangName("01"));
            Assert.Equal("", Constants.getLangName("08"));
            Assert.Equal("", Constants.getLangName("1"));

            Assert.Equal("2", Constants.getDevType("18A001"));
            Assert.Equal("1", Constants.getDevType("19A001"));
            // A five-character code gives the empty string.
            Assert.Equal("", Constants.getDevType("18A00"));
        }
    }
}
