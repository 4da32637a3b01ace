/*
 * Exposes one constant naming the user validation web method.
 */
using Dalrotro.Common.Configuration;

namespace Dalrotro.Common.ServiceHelper
{
    public static class UrlUtils
    {
        public const string USER_VALIDATION_WEB_METHOD = "validateuser";
    }    
}
