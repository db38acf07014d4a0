/*
 * Carries one set of solenoid protocol defaults as public fields matching TMoBaSolenoidProtocol's
 * inherited and own settings (MaxPort, MaxValue); the constructor fills every field from its
 * arguments in order.
 */
namespace MoBaSRCP
{
    internal class TMoBaDefaultSolenoidProtocolSpec
    {
        public string Description;
        public int MaxAddress;
        public int MaxPort;
        public int MaxValue;
        public string Name;
        public TMoBaProtocolBase ProtocolBase;
        public int ProtocolExtension;

        public TMoBaDefaultSolenoidProtocolSpec(TMoBaProtocolBase pb, int pe, string name, string Desc, int MaxAddr, int MaxPrt, int MaxVal)
        {
            ProtocolBase = pb;
            ProtocolExtension = pe;
            Name = name;
            Description = Desc;
            MaxAddress = MaxAddr;
            MaxPort = MaxPrt;
            MaxValue = MaxVal;
        }

    }
}
