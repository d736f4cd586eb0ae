using System.IO;
using System.Net.Sockets;

namespace com.game
{
	public static class AppNet
	{
		public static readonly GameNet gameNet = new GameNet();
	}

	/// <summary>The connection to the game server.</summary>
	public class GameNet
	{
		private TcpClient client;

		public void connect(string host, int port)
		{
			client = new TcpClient(host, port);
		}

		/// <summary>
		/// Writes one frame: a 2-byte big-endian length of what follows, the module, the cmd, then
		/// the body.
		/// </summary>
		public void send(MemoryStream body, byte module, byte cmd)
		{
			byte[] data = body.ToArray();
			int length = data.Length + 2;
			byte[] frame = new byte[length + 2];
			frame[0] = (byte)(length >> 8);
			frame[1] = (byte)length;
			frame[2] = module;
			frame[3] = cmd;
			data.CopyTo(frame, 4);
			client.GetStream().Write(frame, 0, frame.Length);
		}
	}
}
