/*
 * Classifies a file path into emBritezaFileType groups. GetFileType maps the extension from
 * FileHelper.GetFileRealExtention to a type, and every predicate switches over that type. Is3DFile
 * accepts thirteen CAD types. Is3DFile_Creo and IsFolderNameWithoutPoint accept the three Creo
 * types. Is3DDrawing narrows the 3D set to drawings.
 */
using Briteza.Base.Global;
using Briteza.Base.DataHandler;

namespace Briteza.Pdm.DataHandler
{
    public class PdmFileHelper
    {
        /// <summary>
        /// 获取文件真实扩展名 并返回对应之文件类型
        /// </summary>
        /// <param name="_strFilePath"></param>
        /// <returns></returns>
        public static emBritezaFileType GetFileType(string _strFilePath)
        {
            // Every predicate in this class goes through this method, so the type depends only on
            // the extension that FileHelper returns.
            return FileHelper.GetFileType(FileHelper.GetFileRealExtention(_strFilePath));
        }

        /// <summary>
        /// 根据文件扩展名判断文件是否为三维文件
        /// </summary>
        public static bool Is3DFile(string _strFilePath)
        {
            emBritezaFileType eft = GetFileType(_strFilePath);

            switch (eft)
            {
                // The set covers the part, assembly and drawing types of four CAD families, plus
                // AUTOCAD_DWG.
                case emBritezaFileType.SOLIDWORKS_ASSEMBLY:
                case emBritezaFileType.SOLIDWORKS_DRAWING:
                case emBritezaFileType.SOLIDWORKS_PART:
                case emBritezaFileType.AUTOCAD_DWG:
                case emBritezaFileType.UGS_ASSEMBLY:
                case emBritezaFileType.UGS_DRAWING:
                case emBritezaFileType.UGS_PART:
                case emBritezaFileType.AUTODESK3DM_ASSEMBLY:
                case emBritezaFileType.AUTODESK3DM_DRAWING:
                case emBritezaFileType.AUTODESK3DM_PART:
                case emBritezaFileType.CREO_ASSEMBLY:
                case emBritezaFileType.CREO_DRAWING:
                case emBritezaFileType.CREO_PART:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 根据文件扩展名判断文件是否为creo文件
        /// </summary>
        public static bool Is3DFile_Creo(string _strFilePath)
        {
            switch (GetFileType(_strFilePath))
            {
                case emBritezaFileType.CREO_ASSEMBLY:
                case emBritezaFileType.CREO_DRAWING:
                case emBritezaFileType.CREO_PART:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 根据文件扩展名判断文件是否为creo文件夹
        /// </summary>
        public static bool IsFolderNameWithoutPoint(string _strFilePath)
        {
            // Accepts exactly the same three Creo types as Is3DFile_Creo.
            switch (GetFileType(_strFilePath))
            {
                case emBritezaFileType.CREO_ASSEMBLY:
                case emBritezaFileType.CREO_DRAWING:
                case emBritezaFileType.CREO_PART:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 根据文件扩展名判断文件是否为三维图
        /// </summary>
        public static bool Is3DDrawing(string _strFilePath)
        {
            // For example, AUTOCAD_DWG passes Is3DFile but is not in the drawing list below, so it
            // gives false.
            bool bIs3DFile = Is3DFile(_strFilePath);
            emBritezaFileType eft = GetFileType(_strFilePath);

            if (bIs3DFile)
            {
                // 属于三维文件
                switch (eft)
                {
                    // 图纸
                    case emBritezaFileType.SOLIDWORKS_DRAWING:
                    case emBritezaFileType.UGS_DRAWING:
                    case emBritezaFileType.AUTODESK3DM_DRAWING:
                    case emBritezaFileType.CREO_DRAWING:
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                // bIs3DFile is false here, so every type outside the 3D set gives false.
                return bIs3DFile;
            }
        }
    }
}
