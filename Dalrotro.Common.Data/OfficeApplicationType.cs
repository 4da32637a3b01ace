/*
 * Lists the four Office applications the code distinguishes.
 */
namespace Dalrotro.Common.Data
{
    public enum OfficeApplicationType
    {
        Word,
        Excel,
        PPT,
        Outlook
    }
}
