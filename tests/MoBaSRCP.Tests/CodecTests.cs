/*
 * Round-trips SRCP 0.8.2 protocol lines through TSRCPCmd in both directions. Tests fill the Dev*
 * part for a device group and command type and compare the resulting Command text. Other tests
 * feed a server line to ExamineAnswer, or a client line to ExamineCommand, and check the parsed
 * fields. Both helpers set the version to cv082 before anything else, because every line here is
 * in 0.8.2 form. Most tests reuse one TSRCPCmd for several lines, which also checks that changing
 * CommandType or parsing a new line rebuilds the text and fields rather than keeping the previous
 * ones.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using MoBaSRCP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MoBaSRCP.Tests
{
    public class CodecTests
    {
        /// <summary>
        /// Builds a command on the given bus, defaulting to bus 1; the TIME, SESSION and
        /// DESCRIPTION cases below pass bus 0.
        /// </summary>
        static TSRCPCmd Cmd(TSRCPDeviceGroup group, TSRCPCommandType type, int bus = 1)
        {
            var cmd = new TSRCPCmd { SRCPVersion = TSRCPCommandVersion.cv082, Bus = bus, DeviceGroup = group, CommandType = type };
            return cmd;
        }

        /// <summary>
        /// Parses a server line into a fresh command and fails the test, with the line as the
        /// message, if ExamineAnswer rejects it. Callers therefore always get a parsed object.
        /// </summary>
        static TSRCPCmd Answer(string line)
        {
            var cmd = new TSRCPCmd { SRCPVersion = TSRCPCommandVersion.cv082 };
            Assert.True(cmd.ExamineAnswer(line), line);
            return cmd;
        }

        [Fact]
        public void PowerCommandIsWrittenAndItsInfoParsedBack()
        {
            var cmd = Cmd(TSRCPDeviceGroup.dgPower, TSRCPCommandType.ctSet);
            cmd.DevPower.PowerOn = true;
            // Command reflects the fields as they stand when it is read, as the later
            // reassignments of CommandType in these tests show.
            Assert.Equal("SET 1 POWER ON", cmd.Command);

            // The 100 after the timestamp marks a plain INFO report and maps to ctInfoGet; the bus
            // and group follow it.
            var answer = Answer("1734600000.123 100 INFO 1 POWER ON");
            Assert.Equal(1, answer.Bus);
            Assert.Equal(TSRCPDeviceGroup.dgPower, answer.DeviceGroup);
            Assert.Equal(TSRCPCommandType.ctInfoGet, answer.CommandType);
            Assert.True(answer.DevPower.PowerOn);
        }

        [Fact]
        public void CommandsOfEveryDeviceGroupAreWrittenAsTheProtocolSays()
        {
            var gl = Cmd(TSRCPDeviceGroup.dgLoco, TSRCPCommandType.ctInit);
            gl.DevLoco.Address = 3;
            gl.DevLoco.Protocol = TSRCPProtocols.spNMRA;
            gl.DevLoco.SubProtocol = 1;
            gl.DevLoco.MaxSpeedStep = 28;
            gl.DevLoco.FunctionCount = 5;
            // Init line: address 3, protocol letter N for NMRA, subprotocol 1, 28 speed steps and
            // 5 functions.
            Assert.Equal("INIT 1 GL 3 N 1 28 5", gl.Command);
            gl.CommandType = TSRCPCommandType.ctSet;
            gl.DevLoco.DriveMode = TSRCPDriveMode.dmForward;
            gl.DevLoco.Speed = 50;
            gl.DevLoco.MaxSpeed = 100;
            gl.DevLoco.CopyFunctions(new List<int> { 1, 0, 1, 0, 0 });
            // After the address come drive mode 1 for forward, speed 50, maximum speed 100, then
            // one 0 or 1 per function, in the list order given to CopyFunctions.
            Assert.Equal("SET 1 GL 3 1 50 100 1 0 1 0 0", gl.Command);
            gl.DevLoco.DriveMode = TSRCPDriveMode.dmEmergencyStop;
            // Emergency stop is written as drive mode 2; only the prefix is compared, so the
            // function flags are left unchecked.
            Assert.StartsWith("SET 1 GL 3 2 50 100", gl.Command);
            gl.CommandType = TSRCPCommandType.ctGet;
            // GET and TERM carry only the address; the drive and function fields are dropped.
            Assert.Equal("GET 1 GL 3", gl.Command);
            gl.CommandType = TSRCPCommandType.ctTerm;
            Assert.Equal("TERM 1 GL 3", gl.Command);

            var ga = Cmd(TSRCPDeviceGroup.dgAccessoire, TSRCPCommandType.ctInit);
            ga.DevAccessoire.Address = 5;
            ga.DevAccessoire.Protocol = TSRCPProtocols.spMotorola;
            Assert.Equal("INIT 1 GA 5 M", ga.Command);
            ga.CommandType = TSRCPCommandType.ctSet;
            ga.DevAccessoire.Port = 1;
            ga.DevAccessoire.Value = 1;
            ga.DevAccessoire.Delay = 200;
            // Set writes port 1, value 1 and delay 200 after address 5.
            Assert.Equal("SET 1 GA 5 1 1 200", ga.Command);
            ga.CommandType = TSRCPCommandType.ctGet;
            // GET of an accessory also names the port, while TERM below names only the address.
            Assert.Equal("GET 1 GA 5 1", ga.Command);
            ga.CommandType = TSRCPCommandType.ctTerm;
            Assert.Equal("TERM 1 GA 5", ga.Command);

            var fb = Cmd(TSRCPDeviceGroup.dgFeedback, TSRCPCommandType.ctInit);
            fb.DevFeedback.Data = "S88";
            // Feedback init writes Data verbatim as the bus description.
            Assert.Equal("INIT 1 FB S88", fb.Command);
            fb.CommandType = TSRCPCommandType.ctGet;
            fb.DevFeedback.Address = 3;
            Assert.Equal("GET 1 FB 3", fb.Command);

            var power = Cmd(TSRCPDeviceGroup.dgPower, TSRCPCommandType.ctGet);
            Assert.Equal("GET 1 POWER", power.Command);
            power.CommandType = TSRCPCommandType.ctInit;
            Assert.Equal("INIT 1 POWER", power.Command);

            var time = Cmd(TSRCPDeviceGroup.dgTime, TSRCPCommandType.ctInit, 0);
            time.DevTime.Multiplicator = 4;
            time.DevTime.Divisor = 1;
            Assert.Equal("INIT 0 TIME 4 1", time.Command);
            time.CommandType = TSRCPCommandType.ctSet;
            time.DevTime.Days = 2460664;
            time.DevTime.Hour = 17;
            time.DevTime.Minute = 45;
            time.DevTime.Second = 3;
            // The day is a plain number, here Julian day 2460664, followed by hour, minute and
            // second.
            Assert.Equal("SET 0 TIME 2460664 17 45 3", time.Command);
            time.CommandType = TSRCPCommandType.ctGet;
            Assert.Equal("GET 0 TIME", time.Command);

            var lck = Cmd(TSRCPDeviceGroup.dgLock, TSRCPCommandType.ctSet);
            lck.DevLock.LockDevGroup = TSRCPDeviceGroup.dgLoco;
            lck.DevLock.Address = 3;
            lck.DevLock.Duration = 20;
            // The locked group is named by its protocol word GL, then address 3 and duration 20;
            // TERM drops the duration.
            Assert.Equal("SET 1 LOCK GL 3 20", lck.Command);
            lck.CommandType = TSRCPCommandType.ctTerm;
            Assert.Equal("TERM 1 LOCK GL 3", lck.Command);

            var session = Cmd(TSRCPDeviceGroup.dgSession, TSRCPCommandType.ctTerm, 0);
            session.DevSession.SessionID = 7;
            Assert.Equal("TERM 0 SESSION 7", session.Command);

            var description = Cmd(TSRCPDeviceGroup.dgDescription, TSRCPCommandType.ctGet, 0);
            // With dgInvalid the description covers the whole bus. With a group set, DevAddress on
            // the command itself supplies the address.
            description.DevDescription.DescriptionDevGroup = TSRCPDeviceGroup.dgInvalid;
            Assert.Equal("GET 0 DESCRIPTION", description.Command);
            description.DevDescription.DescriptionDevGroup = TSRCPDeviceGroup.dgLoco;
            description.DevAddress = 3;
            Assert.Equal("GET 0 DESCRIPTION GL 3", description.Command);

            // Handshake lines carry no bus at all, although Cmd set bus 1.
            var handshake = Cmd(TSRCPDeviceGroup.dgHandshake, TSRCPCommandType.ctSetVersion);
            handshake.DevHandshake.Version = TSRCPCommandVersion.cv082;
            Assert.Equal("SET PROTOCOL SRCP 0.8.2", handshake.Command);
            handshake.CommandType = TSRCPCommandType.ctSetMode;
            handshake.DevHandshake.Mode = TSRCPConnectionModeType.cmtInfo;
            Assert.Equal("SET CONNECTIONMODE SRCP INFO", handshake.Command);
            handshake.CommandType = TSRCPCommandType.ctGo;
            Assert.Equal("GO", handshake.Command);
        }

        [Fact]
        public void InfoAnswersAreParsedIntoTheirParts()
        {
            // Fields after GL 3: drive mode 0 (backwards), speed step 14, max step 28, then five
            // function flags, so FunctionCount comes from how many flags follow. GetFunction(2) is
            // the third flag, 1. Command returns the parsed line unchanged.
            var gl = Answer("1734600000.123 100 INFO 1 GL 3 0 14 28 1 0 1 0 0");
            Assert.Equal(3, gl.DevLoco.Address);
            Assert.Equal(TSRCPDriveMode.dmBackwards, gl.DevLoco.DriveMode);
            Assert.Equal(14, gl.DevLoco.SpeedStep);
            Assert.Equal(28, gl.DevLoco.MaxSpeedStep);
            Assert.Equal(5, gl.DevLoco.FunctionCount);
            Assert.Equal(1, gl.DevLoco.GetFunction(2));
            Assert.Equal(100, gl.ResponseCode);
            Assert.Equal("1734600000.123 100 INFO 1 GL 3 0 14 28 1 0 1 0 0", gl.Command);

            // Code 101 marks an init report: protocol M, subprotocol 2, 14 steps, with the
            // trailing 5 as function count.
            var glInit = Answer("1734600000.124 101 INFO 1 GL 4 M 2 14 5");
            Assert.Equal(TSRCPCommandType.ctInfoInit, glInit.CommandType);
            Assert.Equal(101, glInit.ResponseCode);
            Assert.Equal(TSRCPProtocols.spMotorola, glInit.DevLoco.Protocol);
            Assert.Equal(2, glInit.DevLoco.SubProtocol);
            Assert.Equal(14, glInit.DevLoco.MaxSpeedStep);

            // Code 102 reports the end of the loco, with only its address left.
            var glTerm = Answer("1734600000.125 102 INFO 1 GL 4");
            Assert.Equal(TSRCPCommandType.ctInfoTerm, glTerm.CommandType);
            Assert.Equal(102, glTerm.ResponseCode);
            Assert.Equal(4, glTerm.DevLoco.Address);

            var ga = Answer("1734600000.126 100 INFO 1 GA 5 1 1");
            Assert.Equal(5, ga.DevAccessoire.Address);
            Assert.Equal(1, ga.DevAccessoire.Port);
            Assert.Equal(1, ga.DevAccessoire.Value);
            // An accessory init report carries only the protocol letter after the address.
            var gaInit = Answer("1734600000.126 101 INFO 1 GA 5 N");
            Assert.Equal(TSRCPProtocols.spNMRA, gaInit.DevAccessoire.Protocol);

            var fb = Answer("1734600000.127 100 INFO 1 FB 3 1");
            Assert.Equal(3, fb.DevFeedback.Address);
            Assert.Equal(1, fb.DevFeedback.Value);

            var time = Answer("1734600000.128 100 INFO 0 TIME 2460664 17 45 3");
            Assert.Equal(0, time.Bus);
            Assert.Equal(2460664, time.DevTime.Days);
            Assert.Equal(17, time.DevTime.Hour);
            Assert.Equal(45, time.DevTime.Minute);
            Assert.Equal(3, time.DevTime.Second);
            // The same TIME group under code 101 carries the speed ratio 4:1 instead of a date.
            var timeInit = Answer("1734600000.128 101 INFO 0 TIME 4 1");
            Assert.Equal(4, timeInit.DevTime.Multiplicator);
            Assert.Equal(1, timeInit.DevTime.Divisor);

            // An info lock adds the holding session, 2, after the duration.
            var lck = Answer("1734600000.129 100 INFO 1 LOCK GL 3 20 2");
            Assert.Equal(TSRCPDeviceGroup.dgLoco, lck.DevLock.LockDevGroup);
            Assert.Equal(3, lck.DevLock.Address);
            Assert.Equal(20, lck.DevLock.Duration);
            Assert.Equal(2, lck.DevLock.SessionID);
            var unlock = Answer("1734600000.130 102 INFO 1 LOCK GA 5");
            Assert.Equal(TSRCPCommandType.ctInfoTerm, unlock.CommandType);
            Assert.Equal(TSRCPDeviceGroup.dgAccessoire, unlock.DevLock.LockDevGroup);
            Assert.Equal(5, unlock.DevLock.Address);
            // Parsing a new line into the same object clears the lock group left by the previous
            // parse, so it falls back to dgInvalid.
            Assert.True(unlock.ExamineAnswer("1734600000.130 100 INFO 1 POWER ON"));
            Assert.Equal(TSRCPDeviceGroup.dgInvalid, unlock.DevLock.LockDevGroup);

            // Each word after DESCRIPTION is one group, in order: GL 0, GA 1, FB 2, POWER 3, LOCK
            // 4, DESCRIPTION 5. Index 3 therefore yields dgPower.
            var description = Answer("1734600000.131 100 INFO 1 DESCRIPTION GL GA FB POWER LOCK DESCRIPTION");
            Assert.Equal(6, description.DevDescription.DevGroupListCount);
            Assert.Equal(TSRCPDeviceGroup.dgPower, description.DevDescription.GetDevGroupList(3));

            Assert.Equal(TSRCPServerState.ssRunning, Answer("1734600000.132 100 INFO 0 SERVER RUNNING").DevServer.ServerState);
        }

        [Fact]
        public void ConfirmationsErrorsAndTheWelcomeAreParsed()
        {
            var ok = Answer("1734600000.123 200 OK");
            Assert.Equal(TSRCPCommandType.ctCmdOK, ok.CommandType);
            Assert.Equal(200, ok.ResponseCode);
            // Only the start is compared, so anything after the OK word goes unchecked.
            Assert.StartsWith("1734600000.123 200 OK", ok.Command);

            // The number after OK GO is the session id.
            var go = Answer("1734600000.123 200 OK GO 12");
            Assert.Equal(TSRCPCommandType.ctCmdOKGo, go.CommandType);
            Assert.Equal(12, go.DevHandshake.SessionID);

            // Codes 201 and 202 tell the protocol confirmation apart from the connection-mode
            // confirmation.
            Assert.Equal(TSRCPCommandType.ctOKProtocol, Answer("1734600000.123 201 OK PROTOCOL SRCP").CommandType);
            Assert.Equal(TSRCPCommandType.ctOKConnectionMode, Answer("1734600000.123 202 OK CONNECTIONMODE").CommandType);

            // Error lines map to a command type by their code, here 416 to ctENoData, and
            // IsErrorCmd reports them as errors.
            var error = Answer("1734600000.123 416 ERROR no data");
            Assert.Equal(TSRCPCommandType.ctENoData, error.CommandType);
            Assert.Equal(416, error.ResponseCode);
            Assert.True(error.IsErrorCmd());
            Assert.Equal(TSRCPCommandType.ctEDeviceLocked, Answer("1734600000.123 414 ERROR device locked").CommandType);
            Assert.Equal(TSRCPCommandType.ctEUnsupportedDevGroup, Answer("1734600000.123 422 ERROR unsupported device group").CommandType);

            // The welcome has no timestamp or code. It splits on semicolons into the server text
            // and one version per remaining part, kept in order.
            var welcome = Answer("SRCPServer V1.0; SRCP 0.8.2; SRCPOTHER 0.7.3");
            Assert.Equal(TSRCPCommandType.ctWelcome, welcome.CommandType);
            Assert.Equal("SRCPServer V1.0", welcome.DevWelcome.Welcome);
            Assert.Equal(2, welcome.DevWelcome.VersionCount);
            Assert.Equal(TSRCPCommandVersion.cv082, welcome.DevWelcome.GetVersions(0));
            Assert.Equal(TSRCPCommandVersion.cv073, welcome.DevWelcome.GetVersions(1));
        }

        [Fact]
        public void InfoAnswerBuiltFromFieldsGetsTheCodeOfItsType()
        {
            // For info answers built locally, ResponseCode follows the command type: 100 for get,
            // 101 for init and 102 for term.
            var info = Cmd(TSRCPDeviceGroup.dgPower, TSRCPCommandType.ctInfoGet);
            Assert.Equal(100, info.ResponseCode);
            info.CommandType = TSRCPCommandType.ctInfoInit;
            Assert.Equal(101, info.ResponseCode);
            info.CommandType = TSRCPCommandType.ctInfoTerm;
            Assert.Equal(102, info.ResponseCode);
            // EndsWith leaves whatever is written before the code unchecked.
            Assert.EndsWith(" 102 INFO 1 FB", Cmd(TSRCPDeviceGroup.dgFeedback, TSRCPCommandType.ctInfoTerm).Command);

            var groups = Cmd(TSRCPDeviceGroup.dgDescription, TSRCPCommandType.ctInfoGet);
            groups.DevDescription.DescriptionDevGroup = TSRCPDeviceGroup.dgInvalid;
            // Groups added with AddDeviceGroup are written in the order they were added.
            groups.DevDescription.AddDeviceGroup(TSRCPDeviceGroup.dgLoco);
            groups.DevDescription.AddDeviceGroup(TSRCPDeviceGroup.dgAccessoire);
            Assert.EndsWith(" 100 INFO 1 DESCRIPTION GL GA", groups.Command);
        }

        [Fact]
        public void CommandsAreParsedIntoTheirParts()
        {
            // One object parses several client commands in turn, and each parse replaces the
            // group, type and fields of the one before.
            var cmd = new TSRCPCmd { SRCPVersion = TSRCPCommandVersion.cv082 };
            Assert.True(cmd.ExamineCommand("SET 1 GL 3 1 50 100 1 0 1 0 0"));
            Assert.Equal(TSRCPCommandType.ctSet, cmd.CommandType);
            Assert.Equal(TSRCPDeviceGroup.dgLoco, cmd.DeviceGroup);
            Assert.Equal(3, cmd.DevLoco.Address);
            Assert.Equal(50, cmd.DevLoco.Speed);
            Assert.Equal(1, cmd.DevLoco.GetFunction(2));

            Assert.True(cmd.ExamineCommand("SET 1 POWER OFF"));
            Assert.Equal(TSRCPDeviceGroup.dgPower, cmd.DeviceGroup);
            Assert.False(cmd.DevPower.PowerOn);

            Assert.True(cmd.ExamineCommand("SET 1 LOCK GA 5 20"));
            Assert.Equal(TSRCPDeviceGroup.dgAccessoire, cmd.DevLock.LockDevGroup);
            Assert.Equal(20, cmd.DevLock.Duration);

            // An unknown verb makes ExamineCommand return false.
            Assert.False(cmd.ExamineCommand("JUMP 1 GL 3"));

            // In the service-mode line the last number, 6, is the value.
            Assert.True(cmd.ExamineCommand("SET 1 SM 3 CV 29 6"));
            Assert.Equal(6, cmd.DevServiceMode.Value);
            // Only the resulting type is checked; the return value of this call is not asserted.
            cmd.ExamineCommand("GO");
            Assert.Equal(TSRCPCommandType.ctGo, cmd.CommandType);
        }

        [Fact]
        public void AnswersAreReadTheSameUnderAnotherCulture()
        {
            // The culture is saved and restored in finally, so a failing assertion does not leave
            // fr-FR on the thread.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // fr-FR writes decimals with a comma, so the dotted timestamp parses only if
                // parsing does not follow the current culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                var answer = Answer("1734600000.123 100 INFO 1 POWER OFF");
                Assert.Equal(TSRCPCommandType.ctInfoGet, answer.CommandType);
                // Compared to three decimal places, which covers the millisecond part.
                Assert.Equal(1734600000.123, answer.TimeStamp.TimeStampValue, 3);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
