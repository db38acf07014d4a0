/*
 * Holds a single timestamp as a public double, with no behaviour.
 */
namespace MoBaSRCP
{
    public class TSRCPTimeStamp
    {
        public double TimeStampValue;

        public TSRCPTimeStamp()
        {
        }
    }
}
