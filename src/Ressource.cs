/*
 * Holds the program's fixed strings in one static class: key names for profile and settings
 * entries, protocol names and their descriptions, drive-mode labels and the names of protocol
 * families. The fields are public static and not readonly, so any code can reassign them at run
 * time. Two fields are built from another field when the class is first initialised, so their
 * values depend on declaration order.
 */
namespace MoBaSRCP;

internal static class Ressource
{
    /// <summary>
    /// Holds a single backslash; the doubled character is only C# escaping.
    /// </summary>
    public static string SDirSeperator = "\\";

    /// <summary>
    /// Given without a leading dot.
    /// </summary>
    public static string SProfileExtension = "mpr";

    /// <summary>
    /// Has the same text as SName, so the two keys cannot be told apart by value.
    /// </summary>
    public static string SProfileName = "Name";

    public static string SProfileSettings = "Settings";

    public static string SLocoProtocol = "LocoProtocol";

    /// <summary>
    /// Built once, at type initialisation, from SLocoProtocol plus a literal %d marker, giving
    /// "LocoProtocol%d". Reassigning SLocoProtocol later leaves this value unchanged. It must stay
    /// declared after SLocoProtocol, because static initialisers run in textual order.
    /// </summary>
    public static string SLocoProtocolNo = SLocoProtocol + "%d";

    public static string SLocoProtocols = "LocoProtocols";

    public static string SName = "Name";

    public static string SDescription = "Desc";

    public static string SMaxAddress = "MaxAddress";

    public static string SBase = "Base";

    public static string SExtension = "Extension";

    public static string SGroups = "Groups";

    public static string SMaxSteps = "MaxSteps";

    public static string SMinSteps = "MinSteps";

    public static string SMaxFunctions = "MaxFunctions";

    public static string SSolenoidProtocol = "SolenoidProtocol";

    /// <summary>
    /// Follows the same pattern as SLocoProtocolNo: it yields "SolenoidProtocol%d" and is fixed
    /// when the class is initialised.
    /// </summary>
    public static string SSolenoidProtocolNo = SSolenoidProtocol + "%d";

    public static string SSolenoidProtocols = "SolenoidProtocols";

    public static string SMaxPort = "MaxPort";

    public static string SMaxValue = "MaxValue";

    /// <summary>
    /// Each protocol name pairs with the description field that has the same two-letter suffix,
    /// e.g. SMoBaProtocolNameM1 with SMoBaProtocolDescM1.
    /// </summary>
    public static string SMoBaProtocolNameM1 = "Motorola 1";

    public static string SMoBaProtocolNameM2 = "Motorola 2";

    public static string SMoBaProtocolNameM3 = "Motorola 3";

    public static string SMoBaProtocolNameM4 = "Motorola 4";

    public static string SMoBaProtocolNameM5 = "Motorola 5";

    public static string SMoBaProtocolNameMF = "Motorola Function";

    public static string SMoBaProtocolNameNB = "NMRA Base";

    public static string SMoBaProtocolNameN1 = "NMRA 1";

    public static string SMoBaProtocolNameN2 = "NMRA 2";

    public static string SMoBaProtocolNameN3 = "NMRA 3";

    public static string SMoBaProtocolNameN4 = "NMRA 4";

    public static string SMoBaProtocolNameMS = "Motorola Solenoid";

    public static string SMoBaProtocolNameNA = "NMRA Accessory";

    public static string SMoBaProtocolDescM1 = "Old Motorola format (Only 1 function).";

    public static string SMoBaProtocolDescM2 = "New Motorola format (4 extra functions).";

    public static string SMoBaProtocolDescM3 = "New Motorola with 28 speed steps (Winkinger Decoder).";

    public static string SMoBaProtocolDescM4 = "New Motorola with 256 addresses (Uhlenbrock).";

    public static string SMoBaProtocolDescM5 = "New Motorola format (type 2) with 27 speed steps (newer Maerklin Decoders).";

    public static string SMoBaProtocolDescMF = "Old Motorola function decoders";

    public static string SMoBaProtocolDescNB = "NMRA Base Line (7-Bit address, 14 speed steps).";

    public static string SMoBaProtocolDescN1 = "NMRA 7-Bit address, 28 speed steps, 4 functions.";

    public static string SMoBaProtocolDescN2 = "NMRA 7-Bit address, 128 speed steps, 4 functions.";

    public static string SMoBaProtocolDescN3 = "NMRA 14-Bit address, 28 speed steps, 4 functions.";

    public static string SMoBaProtocolDescN4 = "NMRA 14-Bit address, 128 speed steps, 4 functions.";

    public static string SMoBaProtocolDescMS = "Motorola solenoid type 1 and 2.";

    public static string SMoBaProtocolDescNA = "NMRA accessory decoder";

    /// <summary>
    /// These are the drive-mode labels. SMOBaDriveModeNext is spelled with a capital O, unlike its
    /// neighbours, so it must be referenced by that spelling.
    /// </summary>
    public static string SMoBaDriveModeForward = "Forward";

    public static string SMoBaDriveModeBackwards = "Backwards";

    public static string SMoBaDriveModeChange = "Change";

    public static string SMoBaDriveModeEmergencyStop = "Emergency Stop";

    public static string SMOBaDriveModeNext = "Automatic change";

    public static string SMoBaDriveModeInvalid = "Invalid";

    /// <summary>
    /// Each field's suffix letter matches the first letter of its text, e.g. A for Analog and Z for
    /// Zimo protocol.
    /// </summary>
    public static string SMoBaProtBaseDescC = "Custom protocol";

    public static string SMoBaProtBaseDescA = "Analog";

    public static string SMoBaProtBaseDescF = "Fleischmann";

    public static string SMoBaProtBaseDescL = "Loconet";

    public static string SMoBaProtBaseDescM = "Motorola / Märklin";

    public static string SMoBaProtBaseDescN = "NMRA / DCC";

    public static string SMoBaProtBaseDescS = "Selectric";

    public static string SMoBaProtBaseDescZ = "Zimo protocol";
}
