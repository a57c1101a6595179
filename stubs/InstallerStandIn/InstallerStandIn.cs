// 替身：三个组件的安装程序。同一个托管程序以三个名称放在更新服务器上（DevSetup.msi、
// dotNetFx452.exe、WebView2.exe）；被启动时按自己的文件名登记 AppCopy 的检查所找的内容，随即退出。
using System;
using System.IO;
using Microsoft.Win32;

static class InstallerStandIn
{
	static void Main()
	{
		switch (Path.GetFileName(Environment.GetCommandLineArgs()[0].Replace('\\', '/')))
		{
			case "DevSetup.msi":
				Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("windir"), "assembly", "GAC_MSIL", "DevExpress.Data.v17.2"));
				break;
			case "dotNetFx452.exe":
				Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full").SetValue("Version", "4.5.51209");
				break;
			case "WebView2.exe":
				Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}").SetValue("name", "Microsoft Edge WebView2 Runtime");
				break;
		}
	}
}
