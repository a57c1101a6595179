using System.IO;
using Xunit;

namespace AppCopy.Tests
{
	/// <summary>
	/// 缺组件时，AppCopy 从更新服务器依次取各自的安装程序、运行、再查一次，都装上后更新；取不到就停在窗口上。
	/// </summary>
	[Collection("AppCopy")]
	public class PrerequisiteTests
	{
		[Theory]
		[InlineData("dev")]
		[InlineData("net")]
		[InlineData("webview2")]
		[InlineData("dev,net,webview2")]
		public void MissingPrerequisiteIsFetchedAndInstalledThenUpdateApplied(string missing)
		{
			using (var layout = new Layout(missing))
			{
				layout.Serve(withInstallers: true);

				layout.RunToExit("-crm");

				Assert.True(Directory.Exists(layout.GacFolder));
				Assert.Equal(missing.Contains("net") ? "4.5.51209" : "4.8.04084", layout.RegistryValue(Layout.NetKey, "Version"));
				Assert.Equal("Microsoft Edge WebView2 Runtime", layout.RegistryValue(Layout.WebView2Key, "name"));
				Assert.Equal(new[] { "AppClient.exe -crm" }, layout.Started);
				Assert.Equal("new", File.ReadAllText(Path.Combine(layout.App, "Client.dll")));
			}
		}

		[Fact]
		public void MissingInstallerLeavesWindowOpenUntilCloseMarkClicked()
		{
			using (var layout = new Layout("dev"))
			{
				layout.Serve(withInstallers: false);

				var appCopy = layout.Start("-crm");
				Layout.WaitForWindow("组件下载失败，请与恒远公司联系。");

				Assert.False(appCopy.HasExited);
				Assert.Empty(layout.Started);
				Assert.Equal("old", File.ReadAllText(Path.Combine(layout.App, "Client.dll")));
				var (x, y) = Layout.WaitForWindow("复制更新文件");
				// 关闭标记 label2 在窗体右上角
				Layout.Click(x + 344, y + 14);
				Assert.True(appCopy.WaitForExit(30000));
			}
		}
	}
}
