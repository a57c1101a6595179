using System.IO;
using Xunit;

namespace AppCopy.Tests
{
	/// <summary>
	/// 主要的工作：复制 Update/ 的文件到主程序的文件夹，按所给参数重启主程序，然后退出。
	/// 测试都在一个集合里依次运行：它们共用一个 X 显示，点击按窗口的位置。
	/// </summary>
	[Collection("AppCopy")]
	public class UpdateTests
	{
		[Fact]
		public void UpdateIsCopiedAndMainProgramRestartedWithItsArguments()
		{
			using (var layout = new Layout())
			{
				layout.RunToExit("-crm", "-workmodeBoss", "-alice@secret");

				Assert.Equal(new[] { "AppClient.exe -crm -workmodeBoss -alice@secret" }, layout.Started);
				Assert.Equal("new", File.ReadAllText(Path.Combine(layout.App, "Client.dll")));
				Assert.False(File.Exists(Path.Combine(layout.Update, "Client.dll")));
				Assert.False(File.Exists(Path.Combine(layout.Update, "empty.txt")));
				Assert.False(File.Exists(Path.Combine(layout.App, "empty.txt")));
				Assert.True(File.Exists(Path.Combine(layout.App, "runtimes", "new.txt")));
				Assert.False(File.Exists(Path.Combine(layout.App, "runtimes", "old.txt")));
				Assert.False(Directory.Exists(Path.Combine(layout.Update, "runtimes")));
			}
		}

		[Fact]
		public void WorkModeFlagInOtherCasingIsTakenOut()
		{
			using (var layout = new Layout())
			{
				layout.RunToExit("-WORKMODEBoss");

				Assert.Equal(new[] { "AppClient.exe -workmodeBoss" }, layout.Started);
			}
		}

		[Fact]
		public void UserWithoutPasswordIsPassedOnWithEmptyPassword()
		{
			using (var layout = new Layout())
			{
				layout.RunToExit("-alice");

				Assert.Equal(new[] { "AppClient.exe -alice@" }, layout.Started);
			}
		}

		[Fact]
		public void ArgumentWithoutDashPicksTheMainProgram()
		{
			using (var layout = new Layout(mainName: "MyApp"))
			{
				File.Copy(Path.Combine(layout.App, "MyApp.exe"), Path.Combine(layout.App, "AppClient.exe"));

				layout.RunToExit("MyApp", "-crm");

				Assert.Equal(new[] { "MyApp.exe -crm" }, layout.Started);
			}
		}

		[Fact]
		public void WithoutMainProgramFilesAreStillCopied()
		{
			using (var layout = new Layout(mainName: null))
			{
				layout.RunToExit("-crm");

				Assert.Empty(layout.Started);
				Assert.Equal("new", File.ReadAllText(Path.Combine(layout.App, "Client.dll")));
			}
		}
	}
}
