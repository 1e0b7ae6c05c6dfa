// Stand-in for melvatro's scoreboard server (scoreboard.php): an HTTP proxy-style listener on 127.0.0.1 that takes
// the game's request (game, nickname, score), keeps the scores in memory and answers that game's best scores,
// highest first, one "nickname score" a line. The game reaches it through http_proxy=http://127.0.0.1:PORT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class Scoreboard
{
	static Dictionary<string, List<(string, int)>> pScores = new Dictionary<string, List<(string, int)>>();

	// dotnet run --project stubs/Scoreboard -- PORT
	public static void Main(string[] nArgs)
	{
		Console.WriteLine("Scoreboard on 127.0.0.1:" + Start(int.Parse(nArgs[0])));
		Thread.Sleep(Timeout.Infinite);
	}

	// listens on the port (0: a free one) and returns it
	public static int Start(int nPort)
	{
		TcpListener nListener = new TcpListener(IPAddress.Loopback, nPort);
		nListener.Start();
		Task.Run(() =>
		{
			while (true)
			{
				TcpClient c = nListener.AcceptTcpClient();
				Task.Run(() => Serve(c));
			}
		});
		return ((IPEndPoint)nListener.LocalEndpoint).Port;
	}

	// GET http://www.melvatro.com/scoreboard.php?game=G&nickname=N&score=S HTTP/1.1
	static void Serve(TcpClient nClient)
	{
		using (nClient)
		using (StreamReader nIn = new StreamReader(nClient.GetStream()))
		{
			string[] nRequest = (nIn.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(nIn.ReadLine())) { }
			Dictionary<string, string> nQuery = new Dictionary<string, string>();
			string nTarget = nRequest.Length > 1 ? nRequest[1] : "";
			foreach (string p in nTarget.Substring(nTarget.IndexOf('?') + 1).Split('&'))
			{
				string[] kv = p.Split('=', 2);
				nQuery[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
			}
			string nGame = nQuery.GetValueOrDefault("game", "");
			StringBuilder nBody = new StringBuilder();
			lock (pScores)
			{
				if (!pScores.ContainsKey(nGame)) pScores[nGame] = new List<(string, int)>();
				List<(string, int)> nBoard = pScores[nGame];
				if (int.TryParse(nQuery.GetValueOrDefault("score"), out int nScore)) nBoard.Add((nQuery.GetValueOrDefault("nickname", ""), nScore));
				nBoard.Sort((a, b) => b.Item2.CompareTo(a.Item2));
				for (int i = 0; i < nBoard.Count && i < 10; i++) nBody.Append(nBoard[i].Item1 + " " + nBoard[i].Item2 + "\n");
			}
			byte[] nBytes = Encoding.UTF8.GetBytes(nBody.ToString());
			Stream nOut = nClient.GetStream();
			byte[] nHead = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + nBytes.Length + "\r\nConnection: close\r\n\r\n");
			nOut.Write(nHead, 0, nHead.Length);
			nOut.Write(nBytes, 0, nBytes.Length);
		}
	}
}
