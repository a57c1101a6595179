using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AppCopy
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            #region 设定启动参数

            string updateType = "AppClient";

            if (args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    // Matching is case-insensitive and anywhere in the argument, so "-workmode"
                    // must come before the generic "-" branch; the flag is taken out in any casing.
                    if (args[i].IndexOf("-workmode", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        GlobalSet.WorkMode = Regex.Replace(args[i], "-workmode", "", RegexOptions.IgnoreCase).Trim();
                    }
                    else if (args[i].IndexOf("-crm", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        GlobalSet.IsCRM = true; 
                    }
                    else if (args[i].StartsWith("-"))
                    {
                        // Expects "-user@pass": the leading dash is dropped from the part before
                        // '@'. Without an '@', the password is empty.
                        string[] login = args[i].Split('@');
                        GlobalSet.LoginUser = login[0].Trim().Substring(1);
                        GlobalSet.LoginPass = login.Length > 1 ? login[1].Trim() : "";
                    }
                    else
                    {
                        // Any argument without a dash picks the application; the last such
                        // argument wins.
                        updateType = args[i];
                    }
                }
            }
            #endregion

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(updateType));
        }
    }
}
