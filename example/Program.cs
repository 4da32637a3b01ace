using System;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using Dalrotro.Common.ServiceHelper;

namespace Example
{
    /// <summary>
    /// A short example host of LxFoldersAndDocumentsControl, doing what an Office add-in does:
    /// signs the user in, fills the session and shows the control.
    /// Usage: mono Example.exe USERNAME PASSWORD
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            if (args.Length < 2 || args[0].Length == 0 || args[1].Length == 0)
            {
                MessageBox.Show(MessageManager._ENTER_USER_CREDENTIALS, "LxDocs");
                return;
            }

            UserModel user = new WebRequestHelper().ValidateUserAsync(args[0], args[1]).Result;
            if (user == null)
            {
                MessageBox.Show(MessageManager._INVALID_USER_CREDENTIALS, "LxDocs");
                return;
            }

            SessionManager session = new SessionManager
            {
                UserId = user.UserId,
                Username = user.Username,
                CustomerId = user.CustomerId,
                FirstName = user.FirstName,
                LastName = user.LastName,
                DocumentDescriptionRequired = user.Customer.DocumentDescriptionRequired,
                EnableTimeEntryFromOfficeAddIn = user.Customer.EnableTimeEntryFromOfficeAddIn,
                OfficeAppType = OfficeApplicationType.Word,
                StartTime = DateTime.Now
            };

            Application.Run(new MainWindow(session));
        }
    }
}
