/*
 * Pairs a socket with the fixed 1024-byte buffer that one asynchronous receive fills, and is
 * passed as that receive's state.
 */
using System.Net.Sockets;

//Socket packet to handle socket operations

namespace MoBaSRCP
{
    internal class SocketPacket
    {
        public byte[] dataBuffer = new byte[1024];

        public SocketPacket(Socket sock)
        {
            currentSocket = sock;
        }

        public Socket currentSocket { get; set; }
    }
}
