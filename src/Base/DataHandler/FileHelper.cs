/*
 * Strips a trailing all-digit revision from a file name, takes the lowercase dotless extension of
 * what remains, and maps such an extension to a CAD file type. GetFileType compares exactly, so it
 * expects the form that GetFileRealExtention returns; "PRT" or ".prt" fall to OTHER.
 */
using System.IO;
using System.Linq;
using Briteza.Base.Global;

namespace Briteza.Base.DataHandler
{
    /// <summary>
    /// File names as the PDM client keeps them: a local copy may carry a trailing revision number,
    /// as in "box.prt.3".
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 文件真实名称：去掉文件夹及末尾的数字版本扩展名
        /// </summary>
        public static string GetFileRealName(string _strFilePath)
        {
            string strName = Path.GetFileName(_strFilePath);
            string strExt = Path.GetExtension(strName);
            // Length > 1 demands at least one digit after the dot, since All is true on an empty
            // sequence. "box.prt.3" has ".3" and becomes "box.prt". Only one suffix goes, so
            // "box.prt.3.4" becomes "box.prt.3".
            if (strExt.Length > 1 && strExt.Skip(1).All(char.IsDigit))
            {
                strName = strName.Substring(0, strName.Length - strExt.Length);
            }
            return strName;
        }

        /// <summary>
        /// 文件真实扩展名（小写，不含点）
        /// </summary>
        public static string GetFileRealExtention(string _strFilePath)
        {
            // Example: "/w/box.DRW.4" gives "box.DRW", then ".DRW", then "drw".
            return Path.GetExtension(GetFileRealName(_strFilePath)).TrimStart('.').ToLower();
        }

        /// <summary>
        /// 根据扩展名返回文件类型；NX 与 Creo 同用 .prt，故 UGS_* 无对应扩展名
        /// </summary>
        public static emBritezaFileType GetFileType(string _strExtension)
        {
            switch (_strExtension)
            {
                case "prt": return emBritezaFileType.CREO_PART;
                case "asm": return emBritezaFileType.CREO_ASSEMBLY;
                case "drw": return emBritezaFileType.CREO_DRAWING;
                case "sldprt": return emBritezaFileType.SOLIDWORKS_PART;
                case "sldasm": return emBritezaFileType.SOLIDWORKS_ASSEMBLY;
                case "slddrw": return emBritezaFileType.SOLIDWORKS_DRAWING;
                case "ipt": return emBritezaFileType.AUTODESK3DM_PART;
                case "iam": return emBritezaFileType.AUTODESK3DM_ASSEMBLY;
                case "idw": return emBritezaFileType.AUTODESK3DM_DRAWING;
                case "dwg": return emBritezaFileType.AUTOCAD_DWG;
                default: return emBritezaFileType.OTHER;
            }
        }
    }
}
