/*
 * Builds lookup tables for SRCP messages when the object is constructed, and translates between
 * enum values and their text or numeric codes. Twelve syntax tables, one per device group, give
 * each command type the ordered slots (TSRCPDataPoint values) of its message. DevGroupTable082
 * pairs each device group with its syntax table, and VersionInfos points its 0.8.2 entry at
 * DevGroupTable082, so a lookup runs version, then group, then command type, then slot. Separate
 * arrays map command types to reply codes or keywords, and device groups, service-mode address
 * types, server states and connection modes to their text. All of this sits in public instance
 * arrays that the constructor fills once, with the syntax tables filled before the tables that
 * refer to them.
 */
using System;
using System.Windows.Forms;

namespace MoBaSRCP
{
    /// <summary>
    /// Each instance builds and owns its own copy of every table, because all members except the
    /// Max constants are instance fields. Every array is public and writable, so any code holding
    /// the object can replace entries after construction; nothing here rebuilds or checks them.
    /// </summary>
    public class TSRCPTabls
    {
        /// <summary>
        /// Each Max constant sets the length of one array and bounds the loop in that array's init
        /// method, and the switch in that method has one case per index from 0 to Max-1.
        /// MaxCmdSyntaxFBTabElements (10) has a second job: it sets the width of every data-point
        /// row in all twelve syntax tables, not only the FB rows. C# requires an array initializer
        /// to hold exactly as many elements as the stated size, so changing this value stops every
        /// row literal in this class from compiling until each row is resized.
        /// </summary>
        public const int MaxCmdSyntaxFBTabElements = 10;
        /// <summary>
        /// Raising one of these table sizes without adding a matching switch case still creates a
        /// fresh TCmdSyntax at the new index, because the loop creates the object before the
        /// switch. That entry then keeps whatever CmdType and data points its constructor gives it,
        /// and it lands after the ctInvalid row that currently ends the table.
        /// </summary>
        public const int MaxCmdSyntaxGATabElements = 11;
        public const int MaxCmdSyntaxGLTabElements = 11;
        public const int MaxCmdSyntaxSMTabElements = 12;
        public const int MaxCmdSyntaxLockTabElements = 9;
        public const int MaxCmdSyntaxPowerTabElements = 11;
        public const int MaxCmdSyntaxTimeTabElements = 12;
        public const int MaxCmdSyntaxSessionTabElements = 7;
        public const int MaxCmdSyntaxDescriptionTabElements = 5;
        public const int MaxCmdSyntaxServerTabElements = 8;
        public const int MaxCmdSyntaxHandshakeTabElements = 9;
        public const int MaxCmdSyntaxWelcomeTabElements = 2;
        /// <summary>
        /// MaxNumberDevices sizes DevGroupTable082 and MaxDeviceGroups sizes DeviceGroups; both are
        /// 13. Their init methods list the same device groups in the same order, dgFeedback at 0
        /// through dgInvalid at 12, so index i names the same group in both arrays. Changing one
        /// count or one order without the other breaks that match.
        /// </summary>
        public const int MaxNumberDevices = 13;
        /// <summary>
        /// Sets the number of TSRCPVersionOverview entries; initVersionInfos has cases 0 to 2, one
        /// for each known version and one for cvUnknown.
        /// </summary>
        public const int MaxVersionInfos = 3;
        /// <summary>
        /// Covers cases 0 to 22 in initErrorCommandTypes: a leading ctErrorStart entry, twenty-one
        /// coded errors, and a closing ctInvalid entry.
        /// </summary>
        public const int MaxErrorCommandTypes = 23;
        /// <summary>
        /// The name is singular, unlike its neighbours, but it works the same way: it sizes
        /// ConfirmationCommandTypes and bounds initConfirmationCommandTypes to cases 0 to 5.
        /// </summary>
        public const int MaxConfirmationCommandType = 6;
        public const int MaxInfoCommandTypes = 6;
        public const int MaxCommandCommandTypes = 11;
        public const int MaxDeviceGroups = 13;
        /// <summary>
        /// Sizes SRCPAMAddressTypes, which holds TSRCPSMAddressTypeTranslate entries; the name and
        /// the element type use different letters and are kept as written.
        /// </summary>
        public const int MaxSRCPAMAddressTypes = 4;
        /// <summary>
        /// MaxSRCPServerStates and MaxSRCPConnectionModes each count the named entries plus one
        /// final invalid entry: three states plus ssInvalid, and two modes plus cmtInvalid.
        /// </summary>
        public const int MaxSRCPServerStates = 4;
        public const int MaxSRCPConnectionModes = 3;

        /// <summary>
        /// Field initializers run before the constructor body, so every array below exists at its
        /// declared length before any init method runs. Until the matching init method fills it,
        /// each element is null, and reading it from inside the constructor too early would return
        /// null. CommandCommandTypes itself pairs command types with their keyword text.
        /// </summary>
        public TSRCPTranslate[] CommandCommandTypes = new TSRCPTranslate[MaxCommandCommandTypes];
        /// <summary>
        /// Unlike the Max values these three offsets are ordinary instance fields, not constants:
        /// every instance starts with 19, 24 and 14, and any holder of the object can overwrite
        /// them. No method in this class reads or changes them.
        /// </summary>
        public int ConfirmationCodeOffset = 19;
        /// <summary>
        /// Holds the confirmation entries, each a command type with a two-value RespCode and a
        /// description.
        /// </summary>
        public TSRCPTranslate[] ConfirmationCommandTypes = new TSRCPTranslate[MaxConfirmationCommandType];
        /// <summary>
        /// Each of the twelve TCmdSyntax arrays named with the 082 suffix is one device group's
        /// syntax table. Row i pairs a CmdType with a ten-slot data-point layout. The tables are
        /// reached either directly by field name or through DevGroupTable082[k].Table.
        /// </summary>
        public TCmdSyntax[] DescriptionSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxDescriptionTabElements];
        /// <summary>
        /// Index k pairs the device group at DeviceGroups[k] with its syntax table. The entry at
        /// index 12 is the only one with a null Table.
        /// </summary>
        public TDevGroupInfo[] DevGroupTable082 = new TDevGroupInfo[MaxNumberDevices];
        /// <summary>
        /// Maps each TSRCPDeviceGroup to the short upper-case group name used in message text, such
        /// as "GA" for dgAccessoire.
        /// </summary>
        public TSRCPDevGroupTranslate[] DeviceGroups = new TSRCPDevGroupTranslate[MaxDeviceGroups];
        /// <summary>
        /// Maps error command types to their numeric reply codes and readable text, with the codes
        /// ordered from 400 up to 699.
        /// </summary>
        public TSRCPTranslate[] ErrorCommandTypes = new TSRCPTranslate[MaxErrorCommandTypes];
        public int ErrorcodeOffset = 24;
        public TCmdSyntax[] FBSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxFBTabElements];
        public TCmdSyntax[] GASyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxGATabElements];
        public TCmdSyntax[] GLSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxGLTabElements];
        public TCmdSyntax[] HandshakeSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxHandshakeTabElements];
        /// <summary>
        /// Maps the info command types (welcome, info get, init, term, guess) to reply codes; every
        /// Desc in this table is empty.
        /// </summary>
        public TSRCPTranslate[] InfoCommandTypes = new TSRCPTranslate[MaxInfoCommandTypes];
        public int InfoTypeCodeOffset = 14;
        public TCmdSyntax[] LockSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxLockTabElements];
        public TCmdSyntax[] PowerSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxPowerTabElements];
        public TCmdSyntax[] SMSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxSMTabElements];
        /// <summary>
        /// Pairs each TSRCPServiceModeType with the address keyword used in service-mode messages,
        /// such as "CV" or "CVBIT".
        /// </summary>
        public TSRCPSMAddressTypeTranslate[] SRCPAMAddressTypes = new TSRCPSMAddressTypeTranslate[MaxSRCPAMAddressTypes];
        /// <summary>
        /// SRCPConnectionModes and SRCPServerStates are plain enum-to-text tables, each ending in
        /// an invalid entry.
        /// </summary>
        public TSRCPConnectionModeTranslate[] SRCPConnectionModes = new TSRCPConnectionModeTranslate[MaxSRCPConnectionModes];
        public TSRCPServerStateTranslate[] SRCPServerStates = new TSRCPServerStateTranslate[MaxSRCPServerStates];
        public TCmdSyntax[] ServerSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxServerTabElements];
        public TCmdSyntax[] SessionSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxSessionTabElements];
        public TCmdSyntax[] TimeSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxTimeTabElements];
        /// <summary>
        /// The top of the lookup chain: each entry names a TSRCPCommandVersion and its text, and
        /// may point to a device-group table. Only the 0.8.2 entry points to one; the other two
        /// hold null in Tables.
        /// </summary>
        public TSRCPVersionOverview[] VersionInfos = new TSRCPVersionOverview[MaxVersionInfos];
        public TCmdSyntax[] WelcomeSyntaxTable082 = new TCmdSyntax[MaxCmdSyntaxWelcomeTabElements];

        /// <summary>
        /// Fills every table in a fixed order. The twelve syntax tables come first, then
        /// DevGroupTable082, which stores them as Table values, then VersionInfos, which stores
        /// DevGroupTable082. That order ensures each table is already filled when another table
        /// records it. The translation tables after that do not read one another, so their order
        /// among themselves carries no dependency.
        /// </summary>
        public TSRCPTabls()
        {
            initFBSyntaxTable082();
            initGASyntaxTable082();
            initGLSyntaxTable082();
            initSMSyntaxTable082();
            initLockSyntaxTable082();
            initPowerSyntaxTable082();
            initTimeSyntaxTable082();
            initSessionSyntaxTable082();
            initDescriptionSyntaxTable082();
            initServerSyntaxTable082();
            initHandshakeSyntaxTable082();
            initWelcomeSyntaxTable082();
            // Must follow all twelve syntax-table initializers, so that each Table it assigns
            // already holds its rows, from the FB table through the Welcome table.
            initDevGroupTable();
            // Runs after initDevGroupTable because the 0.8.2 entry stores DevGroupTable082 as its
            // Tables value.
            initVersionInfos();
            // From here on, each call fills one self-contained translation array. None of them
            // refers to a syntax table or to another translation array.
            initErrorCommandTypes();
            initConfirmationCommandTypes();
            initInfoCommandTypes();
            initCommandCommandTypes();
            initDeviceGroups();
            initSRCPAMAddressTypes();
            initSRCPServerStates();
            initSRCPConnectionModes();
        }

        /// <summary>
        /// Fills the feedback group's table with ten rows. It builds a fresh row array inline for
        /// each case, while the other syntax initializers build named row arrays before the loop.
        /// This group has no ctSet or ctCheck row; instead it has ctWait, whose row adds Address,
        /// Value and Delay. Rows 5 to 8 are replies and row 9 is the ctInvalid row that ends every
        /// syntax table.
        /// </summary>
        private void initFBSyntaxTable082()
        {
            // The object is created before the switch, so each index gets its own TCmdSyntax even
            // if no case matches it. The switch then only sets CmdType and the slot layout.
            for (int index = 0; index < MaxCmdSyntaxFBTabElements; index++)
            {
                FBSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctInit;
                        // Every request row in this group begins Command, BusAddress, DevGroup,
                        // which fills slots 0 to 2; only the slots after these differ between
                        // commands. Here Init adds a single AddData slot, and the remaining six
                        // slots are dpDummy padding that brings the row to ten entries.
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddData, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 1:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 2:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 3:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctWait;
                        // Wait is the longest FB request: slots 3 to 5 are Address, Value and
                        // Delay, so a filled message has six meaningful parts followed by four
                        // dpDummy entries.
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDelay, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 4:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctReset;
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddData, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 5:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        // Reply rows shift the request layout right by two. Slot 0 holds
                        // default(TSRCPDataPoint), the enum's zero value, and slot 1 holds
                        // dpResponseCode. For example, Address is at slot 3 in the ctGet row but
                        // at slot 5 here, and this reply adds Value at slot 6.
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 6:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        // InfoInit and InfoTerm replies carry no address or value. Only response
                        // code, command, bus address and device group are set, at slots 1 to 4.
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 7:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 8:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                    case 9:
                        FBSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        // The closing ctInvalid row is all dpDummy, and every syntax table in this
                        // class ends with such a row. Its index is the table's size minus one,
                        // here 9.
                        FBSyntaxTable082[index].setDataPoints(new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy });
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the accessory group's table with eleven rows. Each row is declared once as a local
        /// array before the loop, and the switch only matches each index to its CmdType and its
        /// row. Every row is sized MaxCmdSyntaxFBTabElements, so the same ten-slot width applies
        /// here even though this table's own length is MaxCmdSyntaxGATabElements.
        /// </summary>
        private void initGASyntaxTable082()
        {
            // Init and Reset share one layout: an address and then a protocol slot after the
            // common three-slot head. The two rows are still separate arrays, so either one can
            // change without affecting the other.
            TSRCPDataPoint[] rowInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpPort, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // Set and Check have identical layouts, with Address, Port, Value and Delay in slots 3
            // to 6. Get stops after Port, so requests in this group refer to a port on the
            // addressed device.
            TSRCPDataPoint[] rowSet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpPort, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDelay, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowCheck = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpPort, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDelay, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowReset = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // The odd variable name is kept as written. This reply row mirrors rowGet shifted
            // right by two, so Address moves from slot 3 to 5 and Port from 4 to 6, and it adds
            // Value at slot 7. rowInfoGuess below has exactly the same layout.
            TSRCPDataPoint[] rowInfogGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpPort, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // The InfoInit reply repeats the Init request's Address and Protocol at slots 5 and 6.
            // The InfoTerm reply stops after Address.
            TSRCPDataPoint[] rowInfoInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpPort, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // Case order fixes each row's index, and the index order differs between groups: here
            // ctSet is index 2 and ctCheck index 4, while the FB table has neither. Code that
            // reaches rows by position instead of by CmdType must use each table's own order.
            for (int index = 0; index < MaxCmdSyntaxGATabElements; index++)
            {
                GASyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctInit;
                        GASyntaxTable082[index].setDataPoints(rowInit);
                        break;
                    case 1:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        GASyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 2:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctSet;
                        GASyntaxTable082[index].setDataPoints(rowSet);
                        break;
                    case 3:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        GASyntaxTable082[index].setDataPoints(rowTerm);
                        break;
                    case 4:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctCheck;
                        GASyntaxTable082[index].setDataPoints(rowCheck);
                        break;
                    case 5:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctReset;
                        GASyntaxTable082[index].setDataPoints(rowReset);
                        break;
                    case 6:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        GASyntaxTable082[index].setDataPoints(rowInfogGet);
                        break;
                    case 7:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        GASyntaxTable082[index].setDataPoints(rowInfoInit);
                        break;
                    case 8:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        GASyntaxTable082[index].setDataPoints(rowInfoTerm);
                        break;
                    case 9:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        GASyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    // Index 10 is the closing ctInvalid row, matching MaxCmdSyntaxGATabElements
                    // minus one.
                    case 10:
                        GASyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        GASyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the locomotive group's table. Its rows hold the most data points of any group:
        /// Init and Reset set protocol, sub-protocol, speed steps and function count. Set and Check
        /// carry drive mode, speed, max speed and a function slot.
        /// </summary>
        private void initGLSyntaxTable082()
        {
            // Eight of the ten slots are used: the common head, Address, then Protocol,
            // SubProtocol, SpeedSteps and FunctionCount in slots 4 to 7. rowReset below has
            // exactly this layout.
            TSRCPDataPoint[] rowInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpSubProtocol, TSRCPDataPoint.dpSpeedSteps, TSRCPDataPoint.dpFunctionCount, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // The trailing comma after the last element is legal in a C# array initializer and
            // does not change the element count, which is still ten.
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };
            // A locomotive Set names four values after the address: drive mode, speed, max speed
            // and function. rowCheck has the same layout, so a check request carries the same
            // fields as the set it checks.
            TSRCPDataPoint[] rowSet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDriveMode, TSRCPDataPoint.dpSpeed, TSRCPDataPoint.dpMaxSpeed, TSRCPDataPoint.dpFunction, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };
            TSRCPDataPoint[] rowCheck = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDriveMode, TSRCPDataPoint.dpSpeed, TSRCPDataPoint.dpMaxSpeed, TSRCPDataPoint.dpFunction, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowReset = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpSubProtocol, TSRCPDataPoint.dpSpeedSteps, TSRCPDataPoint.dpFunctionCount, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // This reply fills all ten slots, with no dpDummy padding. Because of the two-slot
            // shift, a reply with more than eight fields after the head would not fit the ten-slot
            // width. It uses dpSpeedStep at slot 7 and dpSpeedSteps at slot 8; the two are
            // different enum members.
            TSRCPDataPoint[] rowInfoGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDriveMode, TSRCPDataPoint.dpSpeedStep, TSRCPDataPoint.dpSpeedSteps, TSRCPDataPoint.dpFunction };
            // The InfoInit reply also fills all ten slots. It mirrors rowInit shifted by two, so
            // FunctionCount moves from slot 7 to slot 9.
            TSRCPDataPoint[] rowInfoInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpSubProtocol, TSRCPDataPoint.dpSpeedSteps, TSRCPDataPoint.dpFunctionCount };
            TSRCPDataPoint[] rowInfoTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // Differs from rowInfoGet at slot 8, which holds dpMaxSpeed instead of dpSpeedSteps.
            // The guess reply therefore reads its eighth field as max speed, where the get reply
            // reads it as speed steps.
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDriveMode, TSRCPDataPoint.dpSpeedStep, TSRCPDataPoint.dpMaxSpeed, TSRCPDataPoint.dpFunction };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            
            // The case order matches the GA table: Init, Get, Set, Term, Check, Reset, then the
            // four Info rows and ctInvalid at index 10.
            for (int index = 0; index < MaxCmdSyntaxGLTabElements; index++)
            {
                GLSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctInit;
                        GLSyntaxTable082[index].setDataPoints(rowInit);
                        break;
                    case 1:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        GLSyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 2:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctSet;
                        GLSyntaxTable082[index].setDataPoints(rowSet);
                        break;
                    case 3:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        GLSyntaxTable082[index].setDataPoints(rowTerm);
                        break;
                    case 4:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctCheck;
                        GLSyntaxTable082[index].setDataPoints(rowCheck);
                        break;
                    case 5:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctReset;
                        GLSyntaxTable082[index].setDataPoints(rowReset);
                        break;
                    case 6:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        GLSyntaxTable082[index].setDataPoints(rowInfoGet);
                        break;
                    case 7:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        GLSyntaxTable082[index].setDataPoints(rowInfoInit);
                        break;
                    case 8:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        GLSyntaxTable082[index].setDataPoints(rowInfoTerm);
                        break;
                    case 9:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        GLSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 10:
                        GLSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        GLSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the service-mode table with twelve rows, the only table that has a ctVerify row.
        /// Init and Reset carry only a protocol, without an address. Get, Set, Check and Verify
        /// share one layout ending in two dpValue slots.
        /// </summary>
        private void initSMSyntaxTable082()
        {
            TSRCPDataPoint[] rowInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };
            // dpValue appears twice, at slots 6 and 7. Code that maps each enum member to one
            // field would see the same member for both slots, so the two are told apart only by
            // position.
            TSRCPDataPoint[] rowGet1 = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpType, TSRCPDataPoint.dpTypeAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowSet1 = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpType, TSRCPDataPoint.dpTypeAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };
            TSRCPDataPoint[] rowCheck1 = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpType, TSRCPDataPoint.dpTypeAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowReset = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowVerify = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpType, TSRCPDataPoint.dpTypeAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // This reply fills all ten slots. With the two-slot shift, Address, Type and
            // TypeAddress land at slots 5 to 7 and the two dpValue entries at slots 8 and 9.
            // rowInfoGuess has the same layout.
            TSRCPDataPoint[] rowInfoGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpType, TSRCPDataPoint.dpTypeAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpValue };
            TSRCPDataPoint[] rowInfoInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpProtocol, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // The InfoTerm reply here has no address. That differs from GA and GL, whose InfoTerm
            // replies include dpAddress at slot 5.
            TSRCPDataPoint[] rowInfoTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpType, TSRCPDataPoint.dpTypeAddress, TSRCPDataPoint.dpValue, TSRCPDataPoint.dpValue };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };

            for (int index = 0; index < MaxCmdSyntaxSMTabElements; index++)
            {
                SMSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctInit;
                        SMSyntaxTable082[index].setDataPoints(rowInit);
                        break;
                    case 1:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        SMSyntaxTable082[index].setDataPoints(rowGet1);
                        break;
                    case 2:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctSet;
                        SMSyntaxTable082[index].setDataPoints(rowSet1);
                        break;
                    case 3:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        SMSyntaxTable082[index].setDataPoints(rowTerm);
                        break;
                    case 4:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctCheck;
                        SMSyntaxTable082[index].setDataPoints(rowCheck1);
                        break;
                    case 5:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctReset;
                        SMSyntaxTable082[index].setDataPoints(rowReset);
                        break;
                    case 6:
                        // ctVerify sits at index 6, which pushes the Info rows to indices 7 to 10
                        // and ctInvalid to 11. The same Info command types sit at indices 6 to 9
                        // in the GA and GL tables.
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctVerify;
                        SMSyntaxTable082[index].setDataPoints(rowVerify);
                        break;
                    case 7:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        SMSyntaxTable082[index].setDataPoints(rowInfoGet);
                        break;
                    case 8:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        SMSyntaxTable082[index].setDataPoints(rowInfoInit);
                        break;
                    case 9:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        SMSyntaxTable082[index].setDataPoints(rowInfoTerm);
                        break;
                    case 10:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        SMSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 11:
                        SMSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        SMSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the lock group's table with nine rows. It has no ctInit or ctReset row, so it
        /// begins with ctGet at index 0. Every row puts dpAddDevGroup between DevGroup and Address,
        /// naming a second device group before the address.
        /// </summary>
        private void initLockSyntaxTable082()
        {
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // Set and Check add a Delay after the address, at slot 5; Get and Term end at Address.
            TSRCPDataPoint[] rowSet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDelay, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowCheck = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDelay, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // The InfoGet reply adds dpSessionID at slot 8 after Delay, one slot before the end of
            // the row. rowInfoGuess has the same layout, while InfoInit stops at Delay.
            TSRCPDataPoint[] rowInfoGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDelay,TSRCPDataPoint.dpSessionID,  TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDelay, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDelay, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };

            // With Init and Reset absent, the indices shift: ctInfoGet is 4, ctInfoGuess is 7 and
            // ctInvalid is 8.
            for (int index = 0; index < MaxCmdSyntaxLockTabElements; index++)
            {
                LockSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        LockSyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 1:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctSet;
                        LockSyntaxTable082[index].setDataPoints(rowSet);
                        break;
                    case 2:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        LockSyntaxTable082[index].setDataPoints(rowTerm);
                        break;
                    case 3:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctCheck;
                        LockSyntaxTable082[index].setDataPoints(rowCheck);
                        break;
                    case 4:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        LockSyntaxTable082[index].setDataPoints(rowInfoGet);
                        break;
                    case 5:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        LockSyntaxTable082[index].setDataPoints(rowInfoInit);
                        break;
                    case 6:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        LockSyntaxTable082[index].setDataPoints(rowInfoTerm);
                        break;
                    case 7:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        LockSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 8:
                        LockSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        LockSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the power group's table. Requests use only the common head plus, for Set and
        /// Check, a dpPwrStatus slot at 3. Replies from Get and Guess return that status at slot 5.
        /// </summary>
        private void initPowerSyntaxTable082()
        {
            // Init, Get, Term and Reset requests carry nothing beyond Command, BusAddress and
            // DevGroup. Slots 3 to 9 are all dpDummy.
            TSRCPDataPoint[] rowInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowSet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpPwrStatus, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};
            TSRCPDataPoint[] rowCheck = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpPwrStatus, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};
            TSRCPDataPoint[] rowReset = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};
            // Returns the power status at slot 5, two slots right of its place in rowSet,
            // following the usual reply shift.
            TSRCPDataPoint[] rowInfoGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpPwrStatus, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpPwrStatus, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };

            // Same index order as the GA and GL tables: Init through Reset at 0 to 5, Info rows at
            // 6 to 9, ctInvalid at 10.
            for (int index = 0; index < MaxCmdSyntaxPowerTabElements; index++)
            {
                PowerSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInit;
                        PowerSyntaxTable082[index].setDataPoints(rowInit);
                        break;
                    case 1:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        PowerSyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 2:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctSet;
                        PowerSyntaxTable082[index].setDataPoints(rowSet);
                        break;
                    case 3:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        PowerSyntaxTable082[index].setDataPoints(rowTerm);
                        break;
                    case 4:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctCheck;
                        PowerSyntaxTable082[index].setDataPoints(rowCheck);
                        break;
                    case 5:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctReset;
                        PowerSyntaxTable082[index].setDataPoints(rowReset);
                        break;
                    case 6:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        PowerSyntaxTable082[index].setDataPoints(rowInfoGet);
                        break;
                    case 7:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        PowerSyntaxTable082[index].setDataPoints(rowInfoInit);
                        break;
                    case 8:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        PowerSyntaxTable082[index].setDataPoints(rowInfoTerm);
                        break;
                    case 9:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        PowerSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 10:
                        PowerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        PowerSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the time group's table, the only syntax table apart from FB with a ctWait row.
        /// Init and Reset carry dpFX and dpFY. Set, Check and Wait carry a day value and hour,
        /// minute and second slots.
        /// </summary>
        private void initTimeSyntaxTable082()
        {
            TSRCPDataPoint[] rowInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpFX, TSRCPDataPoint.dpFY, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // Set, Check and Wait share this four-field layout in slots 3 to 6, but each is its
            // own array. The Get reply returns the same four fields at slots 5 to 8.
            TSRCPDataPoint[] rowSet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpJulDay, TSRCPDataPoint.dpHour, TSRCPDataPoint.dpMinute, TSRCPDataPoint.dpSecond, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowCheck = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpJulDay, TSRCPDataPoint.dpHour, TSRCPDataPoint.dpMinute, TSRCPDataPoint.dpSecond, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowWait = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpJulDay, TSRCPDataPoint.dpHour, TSRCPDataPoint.dpMinute, TSRCPDataPoint.dpSecond, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowReset = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpFX, TSRCPDataPoint.dpFY, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpJulDay, TSRCPDataPoint.dpHour, TSRCPDataPoint.dpMinute, TSRCPDataPoint.dpSecond, TSRCPDataPoint.dpDummy };
            // The InfoInit reply returns FX and FY at slots 5 and 6, matching the Init request
            // shifted by two.
            TSRCPDataPoint[] rowInfoInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpFX, TSRCPDataPoint.dpFY, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpJulDay, TSRCPDataPoint.dpHour, TSRCPDataPoint.dpMinute, TSRCPDataPoint.dpSecond, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};

            for (int index = 0; index < MaxCmdSyntaxTimeTabElements; index++)
            {
                TimeSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInit;
                        TimeSyntaxTable082[index].setDataPoints(rowInit);
                        break;
                    case 1:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        TimeSyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 2:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctSet;
                        TimeSyntaxTable082[index].setDataPoints(rowSet);
                        break;
                    case 3:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        TimeSyntaxTable082[index].setDataPoints(rowTerm);
                        break;
                    case 4:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctCheck;
                        TimeSyntaxTable082[index].setDataPoints(rowCheck);
                        break;
                    case 5:
                        // Wait sits at index 5, between Check and Reset, so Reset is index 6 here
                        // but index 5 in the GA, GL and Power tables.
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctWait;
                        TimeSyntaxTable082[index].setDataPoints(rowWait);
                        break;
                    case 6:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctReset;
                        TimeSyntaxTable082[index].setDataPoints(rowReset);
                        break;
                    case 7:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        TimeSyntaxTable082[index].setDataPoints(rowInfoGet);
                        break;
                    case 8:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        TimeSyntaxTable082[index].setDataPoints(rowInfoInit);
                        break;
                    case 9:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        TimeSyntaxTable082[index].setDataPoints(rowInfoTerm);
                        break;
                    case 10:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        TimeSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 11:
                        TimeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        TimeSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the session group's table with seven rows. It offers only Get and Term requests,
        /// each naming a session ID at slot 3. Every reply carries the session ID and an AddData
        /// slot.
        /// </summary>
        private void initSessionSyntaxTable082()
        {
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // The odd variable names are kept as written. The InfoGet, InfoInit, InfoTerm and
            // InfoGuess replies in this table have identical layouts: SessionID at slot 5 and
            // AddData at slot 6.
            TSRCPDataPoint[] rowInofGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpAddData, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInofInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpAddData, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};
            TSRCPDataPoint[] rowInfoTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpAddData, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpAddData, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };

            for (int index = 0; index < MaxCmdSyntaxSessionTabElements; index++)
            {
                SessionSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        SessionSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        SessionSyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 1:
                        SessionSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        SessionSyntaxTable082[index].setDataPoints(rowTerm);
                        break;
                    case 2:
                        SessionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        SessionSyntaxTable082[index].setDataPoints(rowInofGet);
                        break;
                    case 3:
                        SessionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        SessionSyntaxTable082[index].setDataPoints(rowInofInit);
                        break;
                    case 4:
                        SessionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        SessionSyntaxTable082[index].setDataPoints(rowInfoTerm);
                        break;
                    case 5:
                        SessionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        SessionSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 6:
                        SessionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        SessionSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the description group's table with five rows: one Get request, three replies (no
        /// InfoTerm) and the closing ctInvalid row.
        /// </summary>
        private void initDescriptionSyntaxTable082()
        {
            // The Get request uses the same AddDevGroup-then-Address pattern as the lock table.
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpAddress, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};
            // These replies stop at dpAddDevGroup at slot 5 and carry no address slot, unlike the
            // Get request they answer.
            TSRCPDataPoint[] rowInofGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInofInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy};
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpAddDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };

            for (int index = 0; index < MaxCmdSyntaxDescriptionTabElements; index++)
            {
                DescriptionSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        DescriptionSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        DescriptionSyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 1:
                        DescriptionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        DescriptionSyntaxTable082[index].setDataPoints(rowInofGet);
                        break;
                    case 2:
                        DescriptionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        DescriptionSyntaxTable082[index].setDataPoints(rowInofInit);
                        break;
                    case 3:
                        DescriptionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        DescriptionSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 4:
                        DescriptionSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        DescriptionSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the server group's table with eight rows: Get, Term and Reset requests that carry
        /// only the common head, four replies, and ctInvalid.
        /// </summary>
        private void initServerSyntaxTable082()
        {
            TSRCPDataPoint[] rowGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };
            // Spelled rowTern, but it is the row used for ctTerm at index 1.
            TSRCPDataPoint[] rowTern = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };
            TSRCPDataPoint[] rowReset = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, };
            // Every server reply places dpState at slot 5; the text for each state comes from
            // SRCPServerStates.
            TSRCPDataPoint[] rowInofGet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpState, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInofInit = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpState, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInofTerm = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpState, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInfoGuess = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpBusAddress, TSRCPDataPoint.dpDevGroup, TSRCPDataPoint.dpState, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };

            for (int index = 0; index < MaxCmdSyntaxServerTabElements; index++)
            {
                ServerSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctGet;
                        ServerSyntaxTable082[index].setDataPoints(rowGet);
                        break;
                    case 1:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctTerm;
                        ServerSyntaxTable082[index].setDataPoints(rowTern);
                        break;
                    case 2:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctReset;
                        ServerSyntaxTable082[index].setDataPoints(rowReset);
                        break;
                    case 3:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGet;
                        ServerSyntaxTable082[index].setDataPoints(rowInofGet);
                        break;
                    case 4:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoInit;
                        ServerSyntaxTable082[index].setDataPoints(rowInofInit);
                        break;
                    case 5:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        ServerSyntaxTable082[index].setDataPoints(rowInofTerm);
                        break;
                    case 6:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        ServerSyntaxTable082[index].setDataPoints(rowInfoGuess);
                        break;
                    case 7:
                        ServerSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        ServerSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the handshake table, whose rows leave out BusAddress and DevGroup. Requests start
        /// with dpCommand and may add dpExtendedCmd, then dpSRCP with a version or mode. Replies
        /// add ExtendedCmd, and some replies add a session ID or protocol after it.
        /// </summary>
        private void initHandshakeSyntaxTable082()
        {
            // A Go request is the bare command in slot 0; the other nine slots are dpDummy.
            TSRCPDataPoint[] rowGo = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowSet = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpExtendedCmd, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // SetVersion and SetMode differ only at slot 3, dpVersion against dpMode. Both put
            // dpSRCP at slot 2 after the extended command.
            TSRCPDataPoint[] rowSetVersion = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpExtendedCmd, TSRCPDataPoint.dpSRCP, TSRCPDataPoint.dpVersion, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowSetMode = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpExtendedCmd, TSRCPDataPoint.dpSRCP, TSRCPDataPoint.dpMode, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // rowCmdOK and rowCmdOKConnMode have identical layouts, so the two rows are told apart
            // only by their CmdType.
            TSRCPDataPoint[] rowCmdOK = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpExtendedCmd, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            // The reply to Go carries a session ID at slot 4. It is the only handshake row with a
            // session slot.
            TSRCPDataPoint[] rowCmdOKGo = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpExtendedCmd, TSRCPDataPoint.dpSessionID, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowCmdOKProtocol = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpExtendedCmd, TSRCPDataPoint.dpSRCP, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowCmdOKConnMode = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { default(TSRCPDataPoint), TSRCPDataPoint.dpResponseCode, TSRCPDataPoint.dpCommand, TSRCPDataPoint.dpExtendedCmd, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };

            for (int index = 0; index < MaxCmdSyntaxHandshakeTabElements; index++)
            {
                HandshakeSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    // Index order: Go, Set, SetVersion and SetMode requests at 0 to 3, the four
                    // confirmation rows at 4 to 7, ctInvalid at 8. The confirmation command types
                    // also appear in ConfirmationCommandTypes, which supplies their codes.
                    case 0:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctGo;
                        HandshakeSyntaxTable082[index].setDataPoints(rowGo);
                        break;
                    case 1:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctSet;
                        HandshakeSyntaxTable082[index].setDataPoints(rowSet);
                        break;
                    case 2:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctSetVersion;
                        HandshakeSyntaxTable082[index].setDataPoints(rowSetVersion);
                        break;
                    case 3:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctSetMode;
                        HandshakeSyntaxTable082[index].setDataPoints(rowSetMode);
                        break;
                    case 4:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctCmdOK;
                        HandshakeSyntaxTable082[index].setDataPoints(rowCmdOK);
                        break;
                    case 5:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctCmdOKGo;
                        HandshakeSyntaxTable082[index].setDataPoints(rowCmdOKGo);
                        break;
                    case 6:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctOKProtocol;
                        HandshakeSyntaxTable082[index].setDataPoints(rowCmdOKProtocol);
                        break;
                    case 7:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctOKConnectionMode;
                        HandshakeSyntaxTable082[index].setDataPoints(rowCmdOKConnMode);
                        break;
                    case 8:
                        HandshakeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        HandshakeSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the two-row welcome table. Its only real row holds dpAddData at slot 0 and has no
        /// dpCommand or dpResponseCode, so the welcome text is treated as a single field.
        /// </summary>
        private void initWelcomeSyntaxTable082()
        {
            TSRCPDataPoint[] rowWelcome = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpAddData, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };
            TSRCPDataPoint[] rowInvalid = new TSRCPDataPoint[MaxCmdSyntaxFBTabElements] { TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy, TSRCPDataPoint.dpDummy };

            for (int index = 0; index < MaxCmdSyntaxWelcomeTabElements; index++)
            {
                WelcomeSyntaxTable082[index] = new TCmdSyntax();
                switch (index)
                {
                    case 0:
                        WelcomeSyntaxTable082[index].CmdType = TSRCPCommandType.ctWelcome;
                        WelcomeSyntaxTable082[index].setDataPoints(rowWelcome);
                        break;
                    case 1:
                        WelcomeSyntaxTable082[index].CmdType = TSRCPCommandType.ctInvalid;
                        WelcomeSyntaxTable082[index].setDataPoints(rowInvalid);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the device-group index. Each of the first twelve entries pairs a TSRCPDeviceGroup
        /// with the syntax table filled earlier in the constructor, in the same order as
        /// DeviceGroups.
        /// </summary>
        private void initDevGroupTable()
        {
            for (int index = 0; index < MaxNumberDevices; index++)
            {
                DevGroupTable082[index] = new TDevGroupInfo();
                switch (index)
                {
                    case 0:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgFeedback;
                        DevGroupTable082[index].Table = FBSyntaxTable082;
                        break;
                    case 1:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgAccessoire;
                        DevGroupTable082[index].Table = GASyntaxTable082;
                        break;
                    case 2:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgLoco;
                        DevGroupTable082[index].Table = GLSyntaxTable082;
                        break;
                    case 3:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgServiceMode;
                        DevGroupTable082[index].Table = SMSyntaxTable082;
                        break;
                    case 4:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgLock;
                        DevGroupTable082[index].Table = LockSyntaxTable082;
                        break;
                    case 5:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgPower;
                        DevGroupTable082[index].Table = PowerSyntaxTable082;
                        break;
                    case 6:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgTime;
                        DevGroupTable082[index].Table = TimeSyntaxTable082;
                        break;
                    case 7:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgSession;
                        DevGroupTable082[index].Table = SessionSyntaxTable082;
                        break;
                    case 8:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgDescription;
                        DevGroupTable082[index].Table = DescriptionSyntaxTable082;
                        break;
                    case 9:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgServer;
                        DevGroupTable082[index].Table = ServerSyntaxTable082;
                        break;
                    case 10:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgHandshake;
                        DevGroupTable082[index].Table = HandshakeSyntaxTable082;
                        break;
                    case 11:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgWelcome;
                        DevGroupTable082[index].Table = WelcomeSyntaxTable082;
                        break;
                    // dgInvalid gets a null Table, so any use of Table must handle null here, just
                    // as VersionInfos entries with null Tables must be handled.
                    case 12:
                        DevGroupTable082[index].DevGroupType = TSRCPDeviceGroup.dgInvalid;
                        DevGroupTable082[index].Table = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the three version entries. Only cv082 is linked to syntax data, through
        /// DevGroupTable082. Entries for cv073 and cvUnknown keep Tables null, so a lookup through
        /// them finds no command layouts.
        /// </summary>
        private void initVersionInfos()
        {
            for (int index = 0; index < MaxVersionInfos; index++)
            {
                VersionInfos[index] = new TSRCPVersionOverview();
                switch (index)
                {
                    case 0:
                        VersionInfos[index].Version = TSRCPCommandVersion.cv073;
                        VersionInfos[index].Desc = "0.7.3";
                        VersionInfos[index].Tables = null;
                        break;
                    case 1:
                        VersionInfos[index].Version = TSRCPCommandVersion.cv082;
                        VersionInfos[index].Desc = "0.8.2";
                        VersionInfos[index].Tables = DevGroupTable082;
                        break;
                    case 2:
                        VersionInfos[index].Version = TSRCPCommandVersion.cvUnknown;
                        VersionInfos[index].Desc = "Unknown";
                        VersionInfos[index].Tables = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the error translation table. Each entry pairs an error command type with a
        /// two-element RespCode and readable text. In every entry the two RespCode values are
        /// equal, and the codes rise with the index from 400 at index 1 to 699 at index 22.
        /// </summary>
        private void initErrorCommandTypes()
        {
            for (int index = 0; index < MaxErrorCommandTypes; index++)
            {
                ErrorCommandTypes[index] = new TSRCPTranslate();
                switch (index)
                {
                    // Index 0 holds ctErrorStart with RespCode {0, 0} and an empty Desc. It is the
                    // only entry in this table without a code in the 400 to 699 range.
                    case 0:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctErrorStart;
                        ErrorCommandTypes[index].RespCode = new int[] { 0,0 };
                        ErrorCommandTypes[index].Desc = "";
                        break;
                    case 1:
                        // From here to index 19 the codes run 400 to 402 and then 410 to 425
                        // without gaps in the second run. A new code inserted mid-range means
                        // moving every later case and raising MaxErrorCommandTypes.
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnsupportedProtocol;
                        ErrorCommandTypes[index].RespCode = new int[] { 400, 400 };
                        ErrorCommandTypes[index].Desc = "unsupported protocol";
                        break;
                    case 2:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnsupportedConnectionMode;
                        ErrorCommandTypes[index].RespCode = new int[] { 401,401 };
                        ErrorCommandTypes[index].Desc = "unsupported connection mode";
                        break;
                    case 3:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnsufficientData;
                        ErrorCommandTypes[index].RespCode = new int[] { 402,402 };
                        ErrorCommandTypes[index].Desc = "unsufficient data";
                        break;
                    case 4:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnknownCommand;
                        ErrorCommandTypes[index].RespCode = new int[] { 410,410 };
                        ErrorCommandTypes[index].Desc = "unknown command";
                        break;
                    case 5:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnknownValue;
                        ErrorCommandTypes[index].RespCode = new int[] { 411, 411};
                        ErrorCommandTypes[index].Desc = "unknown value";
                        break;
                    case 6:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEWrongValue;
                        ErrorCommandTypes[index].RespCode = new int[] { 412,412 };
                        ErrorCommandTypes[index].Desc = "wrong value";
                        break;
                    case 7:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctETempProhibited;
                        ErrorCommandTypes[index].RespCode = new int[] { 413, 413 };
                        ErrorCommandTypes[index].Desc = "temporarily prohibited";
                        break;
                    case 8:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEDeviceLocked;
                        ErrorCommandTypes[index].RespCode = new int[] { 414, 414 };
                        ErrorCommandTypes[index].Desc = "device locked";
                        break;
                    case 9:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEForbidden;
                        ErrorCommandTypes[index].RespCode = new int[] { 415, 415 };
                        ErrorCommandTypes[index].Desc = "forbidden";
                        break;
                    case 10:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctENoData;
                        ErrorCommandTypes[index].RespCode = new int[] { 416, 416 };
                        ErrorCommandTypes[index].Desc = "no data";
                        break;
                    case 11:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctETimeout;
                        ErrorCommandTypes[index].RespCode = new int[] { 417, 417 };
                        ErrorCommandTypes[index].Desc = "timeout";
                        break;
                    case 12:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEListToLong;
                        ErrorCommandTypes[index].RespCode = new int[] { 418, 418 };
                        ErrorCommandTypes[index].Desc = "list too long ";
                        break;
                    case 13:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEListToShort;
                        ErrorCommandTypes[index].RespCode = new int[] { 419, 419 };
                        ErrorCommandTypes[index].Desc = "list too short";
                        break;
                    case 14:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnsupportedDevProtocol;
                        ErrorCommandTypes[index].RespCode = new int[] { 420, 420 };
                        ErrorCommandTypes[index].Desc = "unsupported device protocol";
                        break;
                    case 15:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnsuppportedDevice;
                        ErrorCommandTypes[index].RespCode = new int[] { 421, 421 };
                        ErrorCommandTypes[index].Desc = "unsupported device";
                        break;
                    case 16:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnsupportedDevGroup;
                        ErrorCommandTypes[index].RespCode = new int[] { 422, 422 };
                        ErrorCommandTypes[index].Desc = "unsupported device group";
                        break;
                    case 17:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnsuppotedOperation;
                        ErrorCommandTypes[index].RespCode = new int[] { 423, 423 };
                        ErrorCommandTypes[index].Desc = "unsupported operation";
                        break;
                    case 18:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEDeviceReinitialized;
                        ErrorCommandTypes[index].RespCode = new int[] { 424, 424 };
                        ErrorCommandTypes[index].Desc = "device reinitialized";
                        break;
                    case 19:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctENotSupported;
                        ErrorCommandTypes[index].RespCode = new int[] { 425, 425 };
                        ErrorCommandTypes[index].Desc = "not supported";
                        break;
                    case 20:
                        // The last two coded errors are 499 and 500, ctEUnspecifiedError and
                        // ctEOutOfRessources.
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEUnspecifiedError;
                        ErrorCommandTypes[index].RespCode = new int[] { 499, 499 };
                        ErrorCommandTypes[index].Desc = "unspecified error";
                        break;
                    case 21:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctEOutOfRessources;
                        ErrorCommandTypes[index].RespCode = new int[] { 500, 500 };
                        ErrorCommandTypes[index].Desc = "out of resources";
                        break;
                    // The closing entry maps ctInvalid to code 699 with the text "internal error",
                    // so this table ends on ctInvalid like the syntax tables.
                    case 22:
                        ErrorCommandTypes[index].CmdType = TSRCPCommandType.ctInvalid;
                        ErrorCommandTypes[index].RespCode = new int[] { 699, 699 };
                        ErrorCommandTypes[index].Desc = "internal error";
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the confirmation table. Its first entry is ctConfirmation and its last is
        /// ctErrorStart, both with RespCode {0, 0} and an empty Desc. The four real confirmations
        /// sit between them at indices 1 to 4.
        /// </summary>
        private void initConfirmationCommandTypes()
        {
            for (int index = 0; index < MaxConfirmationCommandType; index++)
            {
                ConfirmationCommandTypes[index] = new TSRCPTranslate();
                switch (index)
                {
                    case 0:
                        ConfirmationCommandTypes[index].CmdType = TSRCPCommandType.ctConfirmation;
                        ConfirmationCommandTypes[index].Desc = "";
                        ConfirmationCommandTypes[index].RespCode = new int[] { 0,0 };
                        break;
                    case 1:
                        // ctCmdOK and ctCmdOKGo, at indices 1 and 2, both carry code 200. They
                        // differ only in Desc, empty against "GO", so the code alone does not tell
                        // them apart.
                        ConfirmationCommandTypes[index].CmdType = TSRCPCommandType.ctCmdOK;
                        ConfirmationCommandTypes[index].Desc = "";
                        ConfirmationCommandTypes[index].RespCode = new int[] { 200, 200 };
                        break;
                    case 2:
                        ConfirmationCommandTypes[index].CmdType = TSRCPCommandType.ctCmdOKGo;
                        ConfirmationCommandTypes[index].Desc = "GO";
                        ConfirmationCommandTypes[index].RespCode = new int[] { 200,200 };
                        break;
                    case 3:
                        // Codes 201 and 202 pair with the texts "PROTOCOL SRCP" and
                        // "CONNECTIONMODE", matching the ctOKProtocol and ctOKConnectionMode rows
                        // in the handshake syntax table.
                        ConfirmationCommandTypes[index].CmdType = TSRCPCommandType.ctOKProtocol;
                        ConfirmationCommandTypes[index].Desc = "PROTOCOL SRCP";
                        ConfirmationCommandTypes[index].RespCode = new int[] { 201,201 };
                        break;
                    case 4:
                        ConfirmationCommandTypes[index].CmdType = TSRCPCommandType.ctOKConnectionMode;
                        ConfirmationCommandTypes[index].Desc = "CONNECTIONMODE";
                        ConfirmationCommandTypes[index].RespCode = new int[] { 202, 202 };
                        break;
                    // The final entry, ctErrorStart with {0, 0}, repeats the first entry of
                    // ErrorCommandTypes.
                    case 5:
                        ConfirmationCommandTypes[index].CmdType = TSRCPCommandType.ctErrorStart;
                        ConfirmationCommandTypes[index].Desc = "";
                        ConfirmationCommandTypes[index].RespCode = new int[] { 0,0 };
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the info table. It starts with ctWelcome at {0, 0}, lists the four Info types with
        /// codes in the 100s, and ends with ctConfirmation at {0, 0}, the same type that starts
        /// ConfirmationCommandTypes.
        /// </summary>
        private void initInfoCommandTypes()
        {
            for (int index = 0; index < MaxInfoCommandTypes; index++)
            {
                InfoCommandTypes[index] = new TSRCPTranslate();
                switch (index)
                {
                    case 0:
                        InfoCommandTypes[index].CmdType = TSRCPCommandType.ctWelcome;
                        InfoCommandTypes[index].Desc = "";
                        InfoCommandTypes[index].RespCode = new int[] { 0, 0 };
                        break;
                    case 1:
                        InfoCommandTypes[index].CmdType = TSRCPCommandType.ctInfoGet;
                        InfoCommandTypes[index].Desc = "";
                        InfoCommandTypes[index].RespCode = new int[] { 100,100 };
                        break;
                    case 2:
                        InfoCommandTypes[index].CmdType = TSRCPCommandType.ctInfoInit;
                        InfoCommandTypes[index].Desc = "";
                        InfoCommandTypes[index].RespCode = new int[] { 101,101 };
                        break;
                    case 3:
                        InfoCommandTypes[index].CmdType = TSRCPCommandType.ctInfoTerm;
                        InfoCommandTypes[index].Desc = "";
                        // This entry and the next are the only two in this class whose RespCode
                        // values differ. Here they are 101 and 102, while InfoInit above has 101
                        // in both slots.
                        InfoCommandTypes[index].RespCode = new int[] { 101,102 };
                        break;
                    case 4:
                        InfoCommandTypes[index].CmdType = TSRCPCommandType.ctInfoGuess;
                        InfoCommandTypes[index].Desc = "";
                        // For ctInfoGuess the pair is 100 and 110. The first value matches
                        // ctInfoGet's 100, so code 100 alone can match either entry depending on
                        // which slot is compared.
                        InfoCommandTypes[index].RespCode = new int[] { 100, 110 };
                        break;
                    case 5:
                        InfoCommandTypes[index].CmdType = TSRCPCommandType.ctConfirmation;
                        InfoCommandTypes[index].Desc = "";
                        InfoCommandTypes[index].RespCode = new int[] { 0, 0 };
                        break;
                }
            }        
        }

        /// <summary>
        /// Fills the command keyword table. No entry here gets a RespCode, so each one keeps
        /// whatever its TSRCPTranslate constructor sets. The Desc values are the upper-case
        /// keywords GET, SET, CHECK, WAIT, INIT, TERM, RESET, VERIFY and GO. ctCommands at index 0
        /// and ctHandshake at index 9 have an empty Desc.
        /// </summary>
        private void initCommandCommandTypes()
        {
            for (int index = 0; index < MaxCommandCommandTypes; index++)
            {
                CommandCommandTypes[index] = new TSRCPTranslate();
                switch (index)
                {
                    case 0:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctCommands;
                        CommandCommandTypes[index].Desc = "";
                        break;
                    case 1:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctGet;
                        CommandCommandTypes[index].Desc = "GET";
                        break;
                    case 2:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctSet;
                        CommandCommandTypes[index].Desc = "SET";
                        break;
                    case 3:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctCheck;
                        CommandCommandTypes[index].Desc = "CHECK";
                        break;
                    case 4:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctWait;
                        CommandCommandTypes[index].Desc = "WAIT";
                        break;
                    case 5:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctInit;
                        CommandCommandTypes[index].Desc = "INIT";
                        break;
                    case 6:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctTerm;
                        CommandCommandTypes[index].Desc = "TERM";
                        break;
                    case 7:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctReset;
                        CommandCommandTypes[index].Desc = "RESET";
                        break;
                    case 8:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctVerify;
                        CommandCommandTypes[index].Desc = "VERIFY";
                        break;
                    case 9:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctHandshake;
                        CommandCommandTypes[index].Desc = "";
                        break;
                    case 10:
                        CommandCommandTypes[index].CmdType = TSRCPCommandType.ctGo;
                        CommandCommandTypes[index].Desc = "GO";
                        break;
                }
            }        
        }

        /// <summary>
        /// Fills the device-group name table in the same index order as DevGroupTable082. Index 0
        /// maps dgFeedback to "FB" and index 12 maps dgInvalid to "???".
        /// </summary>
        private void initDeviceGroups()
        {
            for (int index = 0; index < MaxDeviceGroups; index++)
            {
                DeviceGroups[index] = new TSRCPDevGroupTranslate();
                switch (index)
                {
                    case 0:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgFeedback;
                        DeviceGroups[index].Desc = "FB";
                        break;
                    case 1:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgAccessoire;
                        DeviceGroups[index].Desc = "GA";
                        break;
                    case 2:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgLoco;
                        DeviceGroups[index].Desc = "GL";
                        break;
                    case 3:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgServiceMode;
                        DeviceGroups[index].Desc = "SM";
                        break;
                    case 4:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgLock;
                        DeviceGroups[index].Desc = "LOCK";
                        break;
                    case 5:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgPower;
                        DeviceGroups[index].Desc = "POWER";
                        break;
                    case 6:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgTime;
                        DeviceGroups[index].Desc = "TIME";
                        break;
                    case 7:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgSession;
                        DeviceGroups[index].Desc = "SESSION";
                        break;
                    case 8:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgDescription;
                        DeviceGroups[index].Desc = "DESCRIPTION";
                        break;
                    case 9:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgServer;
                        DeviceGroups[index].Desc = "SERVER";
                        break;
                    case 10:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgHandshake;
                        DeviceGroups[index].Desc = "HANDSHAKE";
                        break;
                    case 11:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgWelcome;
                        DeviceGroups[index].Desc = "WELCOME";
                        break;
                    case 12:
                        DeviceGroups[index].DevGroup = TSRCPDeviceGroup.dgInvalid;
                        DeviceGroups[index].Desc = "???";
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the service-mode address-type table: smtCV to "CV", smtCVBit to "CVBIT", smtReg to
        /// "CVREG".
        /// </summary>
        private void initSRCPAMAddressTypes()
        {
            for (int index = 0; index < MaxSRCPAMAddressTypes; index++)
            {
                SRCPAMAddressTypes[index] = new TSRCPSMAddressTypeTranslate();
                switch (index)
                {
                    case 0:
                        SRCPAMAddressTypes[index].AddressType = TSRCPServiceModeType.smtCV;
                        SRCPAMAddressTypes[index].Desc = "CV";
                        break;
                    case 1:
                        SRCPAMAddressTypes[index].AddressType = TSRCPServiceModeType.smtCVBit;
                        SRCPAMAddressTypes[index].Desc = "CVBIT";
                        break;
                    case 2:
                        SRCPAMAddressTypes[index].AddressType = TSRCPServiceModeType.smtReg;
                        SRCPAMAddressTypes[index].Desc = "CVREG";
                        break;
                    // Index 3 maps smtCV again, this time with an empty Desc. Looking up by enum
                    // value alone therefore finds two smtCV entries, told apart only by their
                    // text.
                    case 3:
                        SRCPAMAddressTypes[index].AddressType = TSRCPServiceModeType.smtCV;
                        SRCPAMAddressTypes[index].Desc = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the server-state text table for running, resetting and terminating, ending with
        /// ssInvalid shown as "???". The syntax tables place the state itself at slot 5 of every
        /// server reply.
        /// </summary>
        private void initSRCPServerStates()
        {
            for (int index = 0; index < MaxSRCPServerStates; index++)
            {
                SRCPServerStates[index] = new TSRCPServerStateTranslate();
                switch (index)
                {
                    case 0:
                        SRCPServerStates[index].State = TSRCPServerState.ssRunning;
                        SRCPServerStates[index].Desc = "RUNNING";
                        break;
                    case 1:
                        SRCPServerStates[index].State = TSRCPServerState.ssResetting;
                        SRCPServerStates[index].Desc = "RESETTING";
                        break;
                    case 2:
                        SRCPServerStates[index].State = TSRCPServerState.ssTerminating;
                        SRCPServerStates[index].Desc = "TERMINATING";
                        break;
                    case 3:
                        SRCPServerStates[index].State = TSRCPServerState.ssInvalid;
                        SRCPServerStates[index].Desc = "???";
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the connection-mode text table with "INFO" and "COMMAND", followed by cmtInvalid
        /// with the text "Invalid". It is the one closing entry in this class whose text is a plain
        /// word rather than "???", an empty string or "internal error".
        /// </summary>
        private void initSRCPConnectionModes()
        {
            for (int index = 0; index < MaxSRCPConnectionModes; index++)
            {
                SRCPConnectionModes[index] = new TSRCPConnectionModeTranslate();
                switch (index)
                {
                    case 0:
                        SRCPConnectionModes[index].Mode = TSRCPConnectionModeType.cmtInfo;
                        SRCPConnectionModes[index].Desc = "INFO";
                        break;
                    case 1:
                        SRCPConnectionModes[index].Mode = TSRCPConnectionModeType.cmtCommand;
                        SRCPConnectionModes[index].Desc = "COMMAND";
                        break;
                    case 2:
                        SRCPConnectionModes[index].Mode = TSRCPConnectionModeType.cmtInvalid;
                        SRCPConnectionModes[index].Desc = "Invalid";
                        break;
                }
            }
        }
    }
}
