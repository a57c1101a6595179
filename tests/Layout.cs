using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace AppCopy.Tests
{
	/// <summary>
	/// 临时文件夹里的布置：主程序的文件夹 App/ 与它的 Update/（AppCopy 的输出和几个新文件）、windir/、
	/// 只给这次运行用的注册表 registry/（MONO_REGISTRY_PATH），需要时还有本机的更新服务器 server/。
	/// </summary>
	sealed class Layout : IDisposable
	{
		public const string NetKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

		public const string WebView2Key = @"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";

		public readonly string Root = Path.Combine(Path.GetTempPath(), "appcopy-" + Guid.NewGuid().ToString("N"));

		public readonly string App, Update, GacFolder;

		private Process appCopy, server;

		private int port;

		/// <param name="missing">缺的组件：dev、net（4.0.30319）或 webview2，缺几个用逗号隔开</param>
		/// <param name="mainName">主程序替身的名称，null 为没有主程序</param>
		public Layout(string missing = "", string mainName = "AppClient")
		{
			App = Path.Combine(Root, "App");
			Update = Path.Combine(App, "Update");
			GacFolder = Path.Combine(Root, "windir", "assembly", "GAC_MSIL", "DevExpress.Data.v17.2");
			Directory.CreateDirectory(Path.Combine(Update, "runtimes"));
			Directory.CreateDirectory(Path.Combine(App, "runtimes"));
			foreach (string file in Directory.GetFiles(Output("src")))
				File.Copy(file, Path.Combine(Update, Path.GetFileName(file)));
			if (mainName != null)
				File.Copy(Output("stubs/AppStandIn", "AppStandIn.exe"), Path.Combine(App, mainName + ".exe"));
			File.Copy(Output("stubs/AppStandIn", "AppStandIn.exe"), Path.Combine(App, "AppRepair.exe"));
			File.WriteAllText(Path.Combine(App, "Client.dll"), "old");
			File.WriteAllText(Path.Combine(Update, "Client.dll"), "new");
			File.WriteAllText(Path.Combine(Update, "empty.txt"), "");
			File.WriteAllText(Path.Combine(App, "runtimes", "old.txt"), "old");
			File.WriteAllText(Path.Combine(Update, "runtimes", "new.txt"), "new");
			File.WriteAllText(Path.Combine(Update, "runtimes.rar"), "new");
			if (!missing.Contains("dev"))
				Directory.CreateDirectory(GacFolder);
			string script = Path.Combine(Root, "registry.cs");
			File.WriteAllText(script, "var k = Microsoft.Win32.Registry.LocalMachine;\n"
				+ "k.CreateSubKey(@\"" + NetKey + "\").SetValue(\"Version\", \"" + (missing.Contains("net") ? "4.0.30319" : "4.8.04084") + "\");\n"
				+ (missing.Contains("webview2") ? "" : "k.CreateSubKey(@\"" + WebView2Key + "\").SetValue(\"name\", \"Microsoft Edge WebView2 Runtime\");\n"));
			Exec("csharp", script, Root);
		}

		/// <summary>主程序文件夹里的替身程序被启动时记下的名称和参数，一次一行。</summary>
		public string[] Started
		{
			get
			{
				string file = Path.Combine(App, "started.txt");
				return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
			}
		}

		/// <summary>这次运行的注册表中 HKLM 下某项的值，没有则为 null。</summary>
		public string RegistryValue(string key, string name)
		{
			string script = Path.Combine(Root, "read.cs");
			File.WriteAllText(script, "var k = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@\"" + key + "\");\nprint(k == null ? null : k.GetValue(\"" + name + "\"));\n");
			string value = Exec("csharp", script, Root).Trim();
			return value == "null" ? null : value;
		}

		/// <summary>
		/// 本机的更新服务器：AppCopy 的 WebClient 经 http_proxy 把整个 URL 交给 Python 的 http.server，
		/// 它从 server/http:/主机/路径 取文件；withInstallers 为 false 时服务器上没有安装程序。
		/// </summary>
		public void Serve(bool withInstallers)
		{
			string site = Path.Combine(Root, "server", "http:");
			foreach (string path in new[] { "down.update-host.example/DevSetup.msi", "files.update-host.example/framwork/dotNetFx452.exe", "files.update-host.example/webview2/WebView2.exe" })
			{
				string file = Path.Combine(site, path);
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				if (withInstallers)
					File.Copy(Output("stubs/InstallerStandIn", "InstallerStandIn.exe"), file);
			}
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + Path.Combine(Root, "server")) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
			for (int i = 0; i < 50; i++, Thread.Sleep(100))
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch (SocketException)
				{
				}
			}
		}

		/// <summary>像主程序那样，在 Update/ 里启动 AppCopy。</summary>
		public Process Start(params string[] args)
		{
			var info = new ProcessStartInfo("mono", "AppCopy.exe " + string.Join(" ", args)) { WorkingDirectory = Update, UseShellExecute = false };
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "registry");
			info.EnvironmentVariables["windir"] = Path.Combine(Root, "windir");
			info.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port;
			return appCopy = Process.Start(info);
		}

		/// <summary>启动 AppCopy 并等它自己退出。</summary>
		public void RunToExit(params string[] args)
		{
			Assert.True(Start(args).WaitForExit(60000), "AppCopy did not exit");
		}

		/// <summary>
		/// 等到 X 的窗口树中有名为 name 的窗口（Mono 给窗体和显示文字的控件各建一个 X 窗口），返回它在屏幕上的左上角。
		/// </summary>
		public static (int X, int Y) WaitForWindow(string name)
		{
			for (var stopwatch = Stopwatch.StartNew(); stopwatch.Elapsed.TotalSeconds < 60; Thread.Sleep(200))
			{
				Match match = Regex.Match(Exec("xwininfo", "-root -tree"), "\"" + Regex.Escape(name) + "\".*\\+(-?\\d+)\\+(-?\\d+)$", RegexOptions.Multiline);
				if (match.Success)
					return (int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
			}
			throw new TimeoutException("no window " + name);
		}

		public static void Click(int x, int y)
		{
			Exec("xdotool", "mousemove " + x + " " + y + " click 1");
		}

		private static readonly Dictionary<string, string> metadata = typeof(Layout).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().ToDictionary(a => a.Key, a => a.Value);

		private static string Output(string project, string file = "")
		{
			return Path.Combine(metadata["RepoDir"], project, "bin", metadata["Configuration"], "net48", file);
		}

		private static string Exec(string fileName, string arguments, string root = null)
		{
			var info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			info.EnvironmentVariables["LANG"] = "C.UTF-8";
			if (root != null)
				info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
			using (Process process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		public void Dispose()
		{
			foreach (Process process in new[] { appCopy, server })
			{
				if (process != null && !process.HasExited)
					process.Kill();
			}
			Directory.Delete(Root, true);
		}
	}
}
