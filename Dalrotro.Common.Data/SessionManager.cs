/*
 * Holds state for one signed-in session: the user's identity and credentials, customer, the active
 * Office application and its document path, start time, add-in enable flags, time entry and
 * description options, sync drive path and plugin version. FullName is the only derived member and
 * is built from FirstName and LastName.
 */
using System;

namespace Dalrotro.Common.Data
{
    public class SessionManager
    {
        public long UserId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public long CustomerId { get; set; }
        public string MatterDocumentGuid { get; set; }
        public string LxPluginDirectory { get; set; }
        /// <summary>
        /// Typed as object, so callers must cast it to the specific application type; OfficeAppType
        /// is stored separately.
        /// </summary>
        public object MSOfficeApplication { get; set; }
        public string CurrentDocumentPath { get; set; }
        public OfficeApplicationType OfficeAppType { get; set; }
        /// <summary>
        /// DateTime is a value type, so this reads as DateTime.MinValue until something sets it.
        /// </summary>
        public DateTime StartTime { get; set; }
        public bool EnableTimeEntryFromOfficeAddIn { get; set; }
        public bool DocumentDescriptionRequired { get; set; }
        public string LxSyncDrivePath { get; set; }
        public bool EnableMSWordAddIn { get; set; }
        public bool EnableMSExcelAddIn { get; set; }
        public bool EnablePPTAddIn { get; set; }
        public bool EnableOutlookAddIn { get; set; }
        public string PluginVersion { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName {
            // A null or empty LastName gives FirstName alone, which may itself be null; otherwise
            // the result is "First Last" with one space.
            get { return !string.IsNullOrEmpty(LastName) ? FirstName + " " + LastName : FirstName; }
        }
    }
}
