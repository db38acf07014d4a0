/*
 * Holds the limits of one loco protocol, namely the address, function and speed-step ranges,
 * together with its base, extension, name and description.
 */
namespace MoBaSRCP
{
    internal class TMoBaDefaultLocoProtocolSpec
    {
        public string Description;
        public int MaxAddress;
        public int MaxFunctions;
        public int MaxSteps;
        public int MinSteps;
        public string Name;
        public TMoBaProtocolBase ProtocolBase;
        public int ProtocolExtension;

        /// <summary>
        /// Arguments go straight into the public fields, and the minimum step count comes before
        /// the maximum in the list.
        /// </summary>
        public TMoBaDefaultLocoProtocolSpec(TMoBaProtocolBase pb, int pe, string name, string Desc,
                                            int MaxAddr, int MaxFunc, int MinStps, int MaxStps)
        {
            ProtocolBase = pb;
            ProtocolExtension = pe;
            Name = name;
            Description = Desc;
            MaxAddress = MaxAddr;
            MaxFunctions = MaxFunc;
            MinSteps = MinStps;
            MaxSteps = MaxStps;
        }
    }
}
