/*
 * Holds fixed user-facing message texts as public constants, for credential errors, matter
 * selection and text entry, which callers display; nothing here holds or changes state.
 */
namespace Dalrotro.Common.ServiceHelper
{
    public static class MessageManager
    {
        /// <summary>
        /// Invalid username/password
        /// </summary>
        public const string _INVALID_USER_CREDENTIALS = "Invalid username or password!";
        
        /// <summary>
        /// Enter username and password
        /// </summary>
        public const string _ENTER_USER_CREDENTIALS = "Please enter username and password.";

        public const string _PLEASE_SELECT_MATTER = "Please select the matter.";

        public const string _ENTER_TEXT = "Enter the text.";

    }
}
