using MoBaSRCP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MoBaSRCP.Tests
{
    public class CodecTests
    {
        [Fact]
        public void PowerCommandIsWrittenAndItsInfoParsedBack()
        {
            var cmd = new TSRCPCmd
            {
                SRCPVersion = TSRCPCommandVersion.cv082,
                Bus = 1,
                DeviceGroup = TSRCPDeviceGroup.dgPower,
                CommandType = TSRCPCommandType.ctSet
            };
            cmd.DevPower.PowerOn = true;
            Assert.Equal("SET 1 POWER ON", cmd.Command);

            var answer = new TSRCPCmd { SRCPVersion = TSRCPCommandVersion.cv082 };
            Assert.True(answer.ExamineAnswer("1734600000.123 100 INFO 1 POWER ON"));
            Assert.Equal(1, answer.Bus);
            Assert.Equal(TSRCPDeviceGroup.dgPower, answer.DeviceGroup);
            Assert.Equal(TSRCPCommandType.ctInfoGet, answer.CommandType);
            Assert.True(answer.DevPower.PowerOn);
        }
    }
}
