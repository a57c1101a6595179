namespace AppCopy
{
	/// <summary>
	/// 全局设置：Program.Main 按启动参数设定，Form1 重启主程序时读取。
	/// </summary>
	public static class GlobalSet
	{
		public static string WorkMode = "";

		public static string LoginUser = "";

		public static string LoginPass = "";

		public static bool IsCRM;
	}
}
