/*
 * Adds an SRCP bus number and timestamp to the feedback contact.
 */
namespace MoBaSRCP
{
    public class TMoBaSRCPFeedback : TMoBaBaseFeedback
    {
        public int Bus { get; set; }

        public TSRCPTimeStamp TimeStamp { get; set; }

    }
}
