/*
 * Names the CAD file kinds the client tells apart; OTHER, the first and so the default value,
 * stands for any file outside them.
 */
namespace Briteza.Base.Global
{
    /// <summary>
    /// 文件类型（按真实扩展名区分的 CAD 文件，其他文件为 OTHER）
    /// </summary>
    public enum emBritezaFileType
    {
        OTHER,
        CREO_PART,
        CREO_ASSEMBLY,
        CREO_DRAWING,
        SOLIDWORKS_PART,
        SOLIDWORKS_ASSEMBLY,
        SOLIDWORKS_DRAWING,
        UGS_PART,
        UGS_ASSEMBLY,
        UGS_DRAWING,
        AUTODESK3DM_PART,
        AUTODESK3DM_ASSEMBLY,
        AUTODESK3DM_DRAWING,
        AUTOCAD_DWG
    }
}
