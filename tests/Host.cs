using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes as the program does, with a new data folder each time, and plays its
/// commands; what the scripts log and the commands print is kept in Said.
/// </summary>
static class Host {
	static StringWriter output;

	public static string Said { get { return output.ToString(); } }

	public static void Start (params string[] args) {
		output = new StringWriter();
		Console.SetOut(output);
		Engine.Log = output.WriteLine;
		Setup(Path.Combine(Path.GetTempPath(), "skijump-test-" + Guid.NewGuid().ToString("N")), args);
	}

	/// <summary>Restarts on the same data folder, as a second run of the program would.</summary>
	public static void Restart (params string[] args) {
		Setup(Application.persistentDataPath, args);
	}

	// A new run starts with the scripts' statics as they are declared.
	static void Setup (string data, string[] args) {
		PlayersInfo.clearPlayers();
		JumperInterfaceInterface.easyMode = false;
		JumperInterfaceInterface.soundIsOn = true;
		JumperInterfaceInterface.pleaseReset = false;
		JumperInterfaceInterface.jumpLengthStyleAndScoreIsReady = false;
		RegisterStart.showHighScore = false;
		RegisterStart.doneNetReg = false;
		JukeboxScript.soundOff = false;
		UnityEngine.Random.seed = 0;
		string[] all = new string[args.Length + 2];
		args.CopyTo(all, 0);
		all[args.Length] = "--data";
		all[args.Length + 1] = data;
		Assert.Equal(0, Program.Setup(all));
	}

	public static void Do (params string[] lines) {
		foreach (string line in lines) {
			Program.Do(line);
		}
	}

	public static T Find<T> () where T : UnityEngine.Object {
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}
}

/// <summary>The web server stand-in (stubs/server/server.py) on a free port of 127.0.0.1.</summary>
sealed class Server : IDisposable {
	Process process;
	StringBuilder printed = new StringBuilder();
	public readonly string Url;

	public string Printed { get { lock (printed) { return printed.ToString(); } } }

	public Server (params string[] args) {
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Url = "http://127.0.0.1:" + port;
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs", "server", "server.py"))) {
			dir = Path.GetDirectoryName(dir);
		}
		ProcessStartInfo info = new ProcessStartInfo("python3", "-u " + Path.Combine(dir, "stubs", "server", "server.py") + " " + port + " " + string.Join(" ", args));
		info.RedirectStandardOutput = true;
		process = Process.Start(info);
		process.OutputDataReceived += (s, e) => { lock (printed) { printed.AppendLine(e.Data); } };
		process.BeginOutputReadLine();
		for (int i = 0; i < 100 && !Printed.Contains("serving"); i++) {
			System.Threading.Thread.Sleep(50);
		}
	}

	public void Dispose () {
		process.Kill();
		process.WaitForExit();
	}
}
