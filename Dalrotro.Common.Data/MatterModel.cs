/*
 * Holds a matter's identifier, code, title and client, with the related contact.
 */
namespace Dalrotro.Common.Data
{
    public class MatterModel
    {
        public int MatterId { get; set; }
        public string MatterCode { get; set; }
        public string MatterTitle { get; set; }
        /// <summary>
        /// Numeric key of the client; Contact holds the related object.
        /// </summary>
        public long ClientId { get; set; }

        #region Relations
        public ContactModel Contact { get; set; }
        #endregion
    }
}
