/*
 * Holds saved login details and a remember-me flag.
 */
namespace Dalrotro.Common.Data
{
    public class LxPreference
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }
}
