// Stands in for the host program (not to be had): signs in the user named on the command line, without a password.
using System;
using System.Linq;
using System.Windows.Forms;
using Selvinix.Systems.Bll;

namespace QasaHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string name = args.Length > 0 ? args[0] : "";
            var user = UserManager.GetList().FirstOrDefault(u => u.mUserName == name);
            if (user == null)
            {
                Console.Error.WriteLine("Unknown user: '" + name + "'. Usage: QasaHost.exe USERNAME");
                return 1;
            }
            Selvinix.Systems.Utilities.SessionUtil.mUser = user;
            Vellaza.Qasa.Utilities.SessionUtil.user_full_name = user.mUserFullName;
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
            return 0;
        }
    }
}
