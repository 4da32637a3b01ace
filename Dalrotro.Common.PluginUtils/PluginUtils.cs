using System;
using System.IO;
using Dalrotro.Common.Data;

namespace Dalrotro.Common.PluginUtils
{
    public static class PluginUtils
    {
        /// <summary>
        /// Picks the icon in the control's imageList1 by the file's extension, case-insensitive.
        /// Never gives 1, the folder icon, which every handler of the control reads as "folder".
        /// </summary>
        public static int GetImageIndex(string fileName)
        {
            switch (Extension(fileName))
            {
                case ".xls": case ".xlsx": case ".csv": return 2;
                case ".htm": case ".html": return 3;
                case ".doc": case ".docx": case ".rtf": return 4;
                case ".pdf": return 5;
                case ".ppt": case ".pptx": return 6;
                case ".jpg": case ".jpeg": case ".png": case ".gif": case ".bmp": return 8;
                case ".txt": return 9;
                case ".msg": case ".eml": return 14;
                case ".zip": return 15;
                default: return 7;
            }
        }

        /// <summary>
        /// Whether the Office application the add-in runs in can open the file, by its extension.
        /// </summary>
        public static bool IsThisFileAllowedToOpen(string fileName, OfficeApplicationType appType)
        {
            string[] allowed;
            switch (appType)
            {
                case OfficeApplicationType.Word: allowed = new[] { ".doc", ".docx", ".rtf", ".txt" }; break;
                case OfficeApplicationType.Excel: allowed = new[] { ".xls", ".xlsx", ".csv" }; break;
                case OfficeApplicationType.PPT: allowed = new[] { ".ppt", ".pptx" }; break;
                case OfficeApplicationType.Outlook: allowed = new[] { ".msg", ".eml" }; break;
                default: return false;
            }
            return Array.IndexOf(allowed, Extension(fileName)) >= 0;
        }

        private static string Extension(string fileName)
        {
            return (Path.GetExtension(fileName) ?? "").ToLowerInvariant();
        }
    }
}
