/*
 * Plain data holder with a version string and a path for each of two update targets.
 */
namespace Dalrotro.Common.ServiceHelper
{
    public class VersionModel
    {
        public string WordUpdateVersion { get; set; }
        public string WordUpdatePath { get; set; }
        public string OutlookUpdateVersion { get; set; }
        public string OutlookUpdatePath { get; set; }
    }
}
