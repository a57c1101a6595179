// 替身：主程序（AppClient.exe，或 AppCopy 第一个参数所给的名称）与修复程序 AppRepair.exe。
// 放在主程序的文件夹里，被启动时把自己的文件名和参数记到同一文件夹的 started.txt，随即退出。
using System;
using System.IO;

static class AppStandIn
{
	static void Main(string[] args)
	{
		// AppCopy 用 "\" 拼出路径，Mono 下换成 "/" 才能取出文件夹
		string path = Environment.GetCommandLineArgs()[0].Replace('\\', '/');
		File.AppendAllText(Path.Combine(Path.GetDirectoryName(path), "started.txt"), Path.GetFileName(path) + " " + string.Join(" ", args) + Environment.NewLine);
	}
}
