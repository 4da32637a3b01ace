/*
 * Holds a contact's numeric identifier and display name.
 */
namespace Dalrotro.Common.Data
{
    public class ContactModel
    {
        public long ContactId { get; set; }
        public string Name { get; set; }
    }
}
