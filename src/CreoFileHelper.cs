/*
 * Finds the newest local revision of a file. It scans the file's directory for siblings with the
 * same real name and picks the one whose last extension is the largest integer. GetLastFile works
 * on any file and falls back to its own input when nothing better is found. GetLastModelFile
 * starts from a drawing path, keeps only part or assembly files, and returns an empty string when
 * none match. Both use _GetLastestFile for the pairwise comparison, and both create the directory
 * when it is missing.
 */
using System.Collections.Generic;
using Briteza.Base.Global;
using Briteza.Base.DataHandler;
using System.Text.RegularExpressions;
using System.IO;

namespace Briteza.Pdm.DataHandler
{
    public class CreoFileHelper
    {
        /// <summary>
        /// 获取本地最新文件
        /// </summary>
        public static string GetLastFile(string _strFile)
        {
            // Null or empty input returns "" before the file system is touched.
            if (string.IsNullOrEmpty(_strFile))
            {
                return "";
            }

            string strFileRet = _strFile;
            string strFileRealName = FileHelper.GetFileRealName(strFileRet);

            DirectoryInfo dirInfo = new DirectoryInfo(System.IO.Path.GetDirectoryName(strFileRet));
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            // The wildcard match also finds names that merely contain the real name; only files
            // whose real name equals it are compared.
            FileInfo[] fileInfos = dirInfo.GetFiles("*" + strFileRealName + "*");
            foreach (FileInfo fInfo in fileInfos)
            {
                if (FileHelper.GetFileRealName(fInfo.Name).Equals(strFileRealName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // The directory entry is the first argument, so it wins ties. For example,
                    // input "box.prt.3" with siblings ".1" and ".3" ends on the ".3" entry found
                    // on disk.
                    strFileRet = _GetLastestFile(fInfo.FullName, strFileRet);
                }
            }

            return strFileRet;
        }

        /// <summary>
        /// Compares the numeric last extension of both paths. For example, "box.prt.5" (5) beats
        /// "box.prt.3" (3). A non-numeric extension such as "prt" counts as 0, and on a tie the
        /// first argument is returned.
        /// </summary>
        private static string _GetLastestFile(string _file1, string _file2)
        {
            int nRev1 = 0;
            // TrimStart strips the leading dot; a path with no extension gives an empty string, 0.
            int.TryParse(System.IO.Path.GetExtension(_file1).TrimStart('.'), out nRev1);
            int nRev2 = 0;
            int.TryParse(System.IO.Path.GetExtension(_file2).TrimStart('.'), out nRev2);
            if (nRev1 >= nRev2)
            {
                return _file1;
            }
            return _file2;
        }

        /// <summary>
        /// 获取本地最新模型文件
        /// </summary>
        public static string GetLastModelFile(string _strDrwFile)
        {
            // Matches full names ending in "prt" or "asm" in any case, optionally followed by one
            // more character and digits, such as "box.prt.4" or "BOX.ASM".
            Regex regex = new Regex(@".([Pp][Rr][Tt]|[Aa][Ss][Mm])(.\d*)?$");

            // 初始值
            string strFileRet = _strDrwFile;
            // The name to match is the real name with its last extension removed, so the drawing
            // and its model can share it.
            string strFileRealName = System.IO.Path.GetFileNameWithoutExtension(FileHelper.GetFileRealName(strFileRet));

            DirectoryInfo dirInfo = new DirectoryInfo(System.IO.Path.GetDirectoryName(strFileRet));
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            FileInfo[] fileInfos = dirInfo.GetFiles("*" + strFileRealName + "*");
            string strLastFile = "";
            foreach (FileInfo fInfo in fileInfos)
            {
                if (regex.IsMatch(fInfo.FullName)
                    && System.IO.Path.GetFileNameWithoutExtension(FileHelper.GetFileRealName(fInfo.Name)).Equals(strFileRealName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // The first match seeds the result and later matches are compared against it.
                    // When nothing matches, "" is returned rather than the drawing path.
                    if (string.IsNullOrEmpty(strLastFile))
                    {
                        strLastFile = fInfo.FullName;
                    }
                    else
                    {
                        strLastFile = _GetLastestFile(fInfo.FullName, strLastFile);
                    }
                }
            }

            return strLastFile;
        }
    }
}
