/*
 * Reads endpoint and mode settings from the application's appSettings section; the two endpoint
 * keys fall back to built-in constants when missing or empty. ServiceUrl joins them, letting the
 * sandbox flag pick the test or production address.
 */
using System.Configuration;

namespace Dalrotro.Common.ServiceHelper
{
    public static class AppConfig
    {
        //Web Service URL
        private const string _SAND_BOX_MODE_KEY = "sandBoxMode";
        private const string _PRODUCTION_URL_KEY = "prodEndPoint";
        private const string _TEST_URL_KEY = "testEndPoint";
        private const string _HUB_PROXY_URL = "hubProxy";
        private const string _SERVICE_NAME = "";


        private const string _PRODUCTION_END_POINT = "https://app.docservice.example/ws/";
        
        private const string _TEST_END_POINT = "https://test.docservice.example/ws/";
         
        public static bool SandBoxMode
        {
            get
            {
                // A missing or empty value gives false; other text goes to Convert.ToBoolean, so
                // "True" or "false" parse in any case, while "yes" throws FormatException on every
                // read.
                return !string.IsNullOrEmpty(ConfigurationManager.AppSettings[_SAND_BOX_MODE_KEY]) ? 
                    System.Convert.ToBoolean(ConfigurationManager.AppSettings[_SAND_BOX_MODE_KEY]) : false;
            }
        }

        public static string ProdServiceUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings[_PRODUCTION_URL_KEY];
                if (!string.IsNullOrEmpty(url)) return url;
                return _PRODUCTION_END_POINT;
            }
        }

        public static string TestServiceUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings[_TEST_URL_KEY];
                if (!string.IsNullOrEmpty(url)) return url;
                return _TEST_END_POINT;
            }
        }

        public static string ServiceUrl
        {
            get
            {
                // Settings are re-read on each access; an unset flag selects production.
                if(!SandBoxMode)
                    return ProdServiceUrl;
                return TestServiceUrl;
            }
        }

        public static string HubProxy
        {
            get
            {
                // No fallback here: a missing key yields null.
                return ConfigurationManager.AppSettings[_HUB_PROXY_URL];
            }
        }
    }
}
