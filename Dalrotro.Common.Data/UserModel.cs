/*
 * Holds a user's login, name, customer link, Office plugin path, drive path and per-application
 * add-in flags. FullName joins the first and last names the same way SessionManager.FullName does.
 */
namespace Dalrotro.Common.Data
{
    public class UserModel
    {
        public long UserId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public long CustomerId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MSOfficePluginPath { get; set; }
        public string FullName {
            // With FirstName "Asha" and an empty LastName the result is "Asha", with no trailing
            // space; with LastName "Rao" it is "Asha Rao".
            get { return !string.IsNullOrEmpty(LastName) ? FirstName + " " + LastName : FirstName; } 
        }

        #region Relation

        /// <summary>
        /// Related customer object for CustomerId; it may be null when not loaded.
        /// </summary>
        public CustomerModel Customer { get; set; }
        #endregion

        /// <summary>
        /// These flags have the same names as the add-in flags on SessionManager.
        /// </summary>
        public bool EnableMSWordAddIn { get; set; }
        public bool EnableMSExcelAddIn { get; set; }
        public bool EnablePPTAddIn { get; set; }
        public bool EnableOutlookAddIn { get; set; }
        public string LxDrivePath { get; set; }
    }
}
