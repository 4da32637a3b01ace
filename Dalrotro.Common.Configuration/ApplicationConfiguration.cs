/*
 * Reads application settings from the app.config or web.config appSettings and connectionStrings
 * sections, substituting defaults when keys are missing. The sandbox flag decides which of two
 * configured endpoints ServiceUri returns, and the storage setting names which connection string
 * StorageConnection looks up.
 */
using System;
using System.Configuration;

namespace Dalrotro.Common.Configuration
{
    public static class ApplicationConfiguration
    {
        private const String _SAND_BOX_MODE_KEY = "sandBoxMode";
        private const String _PRODUCTION_URI_KEY = "prodEndPoint";
        private const String _TEST_URI_KEY = "testEndPoint";
        private const String _STORAGE_CONNECTION_KEY = "stCon";
        public static Boolean SandBoxMode 
        { 
            get
            {
                // A missing key means sandbox mode, and Convert.ToBoolean throws FormatException
                // unless the value is "true" or "false", ignoring case.
                return (ConfigurationManager.AppSettings[_SAND_BOX_MODE_KEY] != null) ? Convert.ToBoolean(ConfigurationManager.AppSettings[_SAND_BOX_MODE_KEY]) : true;
            }
        }
        public static String ProductionServiceUri
        {
            get
            {
                return (ConfigurationManager.AppSettings[_PRODUCTION_URI_KEY]!=null ) ? ConfigurationManager.AppSettings[_PRODUCTION_URI_KEY] : "";
            }
        }
        public static String TestServiceUri
        {

            get
            {
                return (ConfigurationManager.AppSettings[_TEST_URI_KEY] != null) ? ConfigurationManager.AppSettings[_TEST_URI_KEY] : "";
            }
        }
        public static String ServiceUri
        {
            get
            {
                // Production is chosen only when sandBoxMode is explicitly false, so a missing key
                // yields the test endpoint.
                return (!SandBoxMode) ? ProductionServiceUri : TestServiceUri;
            }
        }

        public static String DefaultStorageConnectionKey
        {
            get
            {
                return (ConfigurationManager.AppSettings[_STORAGE_CONNECTION_KEY] != null) ? ConfigurationManager.AppSettings[_STORAGE_CONNECTION_KEY] : "";
            }
        }
        public static String StorageConnection {
            // A connection string entry must exist under the name stored in stCon, because the
            // indexer returns null for an unknown name.
            get { return ConfigurationManager.ConnectionStrings[DefaultStorageConnectionKey].ConnectionString; }
        } 
    }
}
