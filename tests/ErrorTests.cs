using System.Diagnostics;
using System.IO;
using Xunit;

namespace AppCopy.Tests
{
	/// <summary>
	/// 复制失败时显示错误和“点击修复”，点它启动修复程序 AppRepair.exe -a 并关闭 AppCopy。
	/// </summary>
	[Collection("AppCopy")]
	public class ErrorTests
	{
		[Fact]
		public void FailedCopyShowsRepairLinkThatStartsRepairProgram()
		{
			using (var layout = new Layout())
			{
				// 目标是指向不存在的文件夹的符号链接，复制必然失败（root 不受权限所限）
				File.WriteAllText(Path.Combine(layout.Update, "Data.dll"), "new");
				Process.Start("ln", "-s /nonexistent/folder/Data.dll " + Path.Combine(layout.App, "Data.dll")).WaitForExit();

				var appCopy = layout.Start("-crm");
				Layout.WaitForWindow("发生错误007，请与恒远公司联系。");
				var (x, y) = Layout.WaitForWindow("点击修复");

				Assert.False(appCopy.HasExited);
				Assert.True(File.Exists(Path.Combine(layout.Update, "Data.dll")));
				Assert.Empty(layout.Started);
				Layout.Click(x + 10, y + 7);
				Assert.True(appCopy.WaitForExit(30000));
				Assert.Equal(new[] { "AppRepair.exe -a" }, layout.Started);
			}
		}
	}
}
