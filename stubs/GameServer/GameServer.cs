// Stand-in for the game server, which is not rebuilt here: it listens on the loopback port that its
// caller picks (0 takes a free one) and reads each request frame as module, cmd and body.
using System.Net;
using System.Net.Sockets;

public class GameServer
{
	private readonly TcpListener listener;
	private NetworkStream stream;

	public GameServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	/// <summary>Waits for the next frame: a 2-byte big-endian length, the module, the cmd, the body.</summary>
	public (byte module, byte cmd, byte[] body) Receive()
	{
		if (stream == null)
			stream = listener.AcceptTcpClient().GetStream();
		byte[] length = new byte[2];
		stream.ReadExactly(length);
		byte[] frame = new byte[length[0] << 8 | length[1]];
		stream.ReadExactly(frame);
		return (frame[0], frame[1], frame[2..]);
	}
}
