/*
 * Generic option item for drop-down lists, with a value, text, code and extra secondary fields.
 */
namespace Dalrotro.Common.Data
{
    public class DropDownItem
    {
        public int Value { get; set; }
        public string Text { get; set; }
        public string Code { get; set; }
        public int SecondayValue { get; set; }
        public string SecondayText { get; set; }
        public string TertieryText { get; set; }
    }
}
