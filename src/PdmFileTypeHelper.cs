/*
 * Reads file-type settings from SysFileTypeCfg objects through WebQueryMgr. Each row carries a
 * FileExt list of extensions and the flags IsSupportSignature, IsSupportExtract and
 * IsSupportWrite. The GetFileSupport methods return the rows whose flag is "1", filtered by the
 * server. GetJobj_FileType and the Verificat methods match an extension against the FileExt
 * entries on the client, ignoring case, and expect no leading dot. Each method creates its own
 * query manager and rethrows any exception unchanged.
 */
using Briteza.Base.Global;
using System;
using Briteza.Base.WebServiceMgr;
using Briteza.Base.Object;
using System.Collections.Generic;
using System.Linq;

namespace Briteza.Pdm.DataHandler
{
    public class PdmFileTypeHelper
    {
        /// <summary>
        /// 获取文件类型Jobj
        /// <param name="_strExtension">文件扩展名</param>
        /// </summary>
        public static BritezaObject GetJobj_FileType(string _strExtension)
        {
            // For example, FileExt "PRT;asm" splits into "prt" and "asm", so "ASM" matches but
            // ".asm" does not. "prt, asm" splits on both the comma and the space into "prt", ""
            // and "asm".
            try
            {
                // Every configuration row is fetched and filtered on the client; the extension must
                // equal, ignoring case, one entry of the FileExt list. A null _strExtension throws.
                IList<BritezaObject> lstJobjFileTypeCfg = new WebQueryMgr().QueryObject<BritezaObject>("SysFileTypeCfg") //查询文件类型
                    .Where(o => (o.GetPropVal("FileExt") ?? "").ToLower().Split(',', ';', ' ').Contains(_strExtension.ToLower()))//判断扩展名是否存在
                        .ToList();
                //当未查到扩展名或扩展名中无相关文件类型时
                if (lstJobjFileTypeCfg == null || lstJobjFileTypeCfg.Count == 0)
                {
                    // An extension that no row lists gives null, not an exception.
                    return null;
                }
                // When several rows list the extension, the first row in query order is returned.
                return lstJobjFileTypeCfg.First();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取所有支持签出的文件类型，返回前台定义的文件类型
        /// </summary>
        /// <returns>List集合</returns>
        public static IList<BritezaObject> GetFileSupportSign()
        {
            try
            {
                // A single filter item asks the server for rows whose IsSupportSignature equals
                // "1". The query result is returned as it comes, with no extension matching.
                WebQueryMgr webMgr = new WebQueryMgr();
                IList<BritezaFilterItem> lstFilter = new List<BritezaFilterItem>();
                BritezaFilterItem itmTmp = new BritezaFilterItem();
                itmTmp.op = emCONDITIONOP.AND;
                itmTmp.propName = "IsSupportSignature";
                itmTmp.propValue = "1";
                lstFilter.Add(itmTmp);


                return webMgr.QueryObject<BritezaObject>("SysFileTypeCfg", lstFilter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取所有支持提取的文件扩展名与类型
        /// </summary>
        /// <returns>List集合</returns>
        public static IList<BritezaObject> GetFileSupportExtract()
        {
            try
            {
                // Follows the same pattern as GetFileSupportSign, filtered on IsSupportExtract.
                WebQueryMgr webMgr = new WebQueryMgr();
                IList<BritezaFilterItem> lstFilter = new List<BritezaFilterItem>();
                BritezaFilterItem itmTmp = new BritezaFilterItem();
                itmTmp.op = emCONDITIONOP.AND;
                itmTmp.propName = "IsSupportExtract";
                itmTmp.propValue = "1";
                lstFilter.Add(itmTmp);


                return webMgr.QueryObject<BritezaObject>("SysFileTypeCfg", lstFilter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取所有支持绕过签出的文件扩展名与类型
        /// </summary>
        /// <returns>List集合</returns>
        public static IList<BritezaObject> GetFileSupportWrite()
        {
            try
            {
                // Follows the same pattern as GetFileSupportSign, filtered on IsSupportWrite.
                WebQueryMgr webMgr = new WebQueryMgr();
                IList<BritezaFilterItem> lstFilter = new List<BritezaFilterItem>();
                BritezaFilterItem itmTmp = new BritezaFilterItem();
                itmTmp.op = emCONDITIONOP.AND;
                itmTmp.propName = "IsSupportWrite";
                itmTmp.propValue = "1";
                lstFilter.Add(itmTmp);


                return webMgr.QueryObject<BritezaObject>("SysFileTypeCfg", lstFilter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 校验是否支持签出
        /// <param name="_strExtension">文件扩展名</param>
        /// </summary>
        public static bool VerificatSupportSign(string _strExtension)
        {
            try
            {
                //查找索要查询的扩展名是否在可查询项目中
                WebQueryMgr webMgr = new WebQueryMgr();
                IList<BritezaFilterItem> lstFilter = new List<BritezaFilterItem>();
                BritezaFilterItem itmTmp = new BritezaFilterItem();
                itmTmp.op = emCONDITIONOP.AND;
                itmTmp.propName = "IsSupportSignature";
                itmTmp.propValue = "1";
                lstFilter.Add(itmTmp);

                // Only rows flagged as supporting sign-out are fetched, then the extension is
                // matched against the entries of their FileExt list.
                IList<BritezaObject> lstJobj = webMgr.QueryObject<BritezaObject>("SysFileTypeCfg", lstFilter);
                //当可查询列表为空时
                if (lstJobj == null || lstJobj.Count == 0)
                {
                    // With no flagged rows this returns false before the extension is read, so a
                    // null extension throws only when at least one row exists.
                    return false;
                }
                //得到可查询的文件扩展名
                IList<BritezaObject> lstJobjFileTypeCfg = lstJobj.Where(o => (o.GetPropVal("FileExt") ?? "").ToLower().Split(',', ';', ' ').Contains(_strExtension.ToLower()))//判断扩展名是否存在
                .ToList();

                // For example, flagged rows listing "dwg" and "prt;asm" with _strExtension "Asm"
                // give true, while "step" gives false.
                if (lstJobjFileTypeCfg == null || lstJobjFileTypeCfg.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 校验是否支持提取
        /// <param name="_strExtension">文件扩展名</param>
        /// </summary>
        public static bool VerificatSupportExtract(string _strExtension)
        {
            // Uses the same two-step check as VerificatSupportSign, but the server filter is
            // IsSupportExtract, so only that flag decides which rows are searched.
            try
            {
                //查找索要查询的扩展名是否在可查询项目中
                WebQueryMgr webMgr = new WebQueryMgr();
                IList<BritezaFilterItem> lstFilter = new List<BritezaFilterItem>();
                BritezaFilterItem itmTmp = new BritezaFilterItem();
                itmTmp.op = emCONDITIONOP.AND;
                itmTmp.propName = "IsSupportExtract";
                itmTmp.propValue = "1";
                lstFilter.Add(itmTmp);

                IList<BritezaObject> lstJobj = webMgr.QueryObject<BritezaObject>("SysFileTypeCfg", lstFilter);
                //当可查询列表为空时
                if (lstJobj == null || lstJobj.Count == 0)
                {
                    return false;
                }
                //得到可查询的文件扩展名
                IList<BritezaObject> lstJobjFileTypeCfg = lstJobj.Where(o => (o.GetPropVal("FileExt") ?? "").ToLower().Split(',', ';', ' ').Contains(_strExtension.ToLower()))//判断扩展名是否存在
                .ToList();

                if (lstJobjFileTypeCfg == null || lstJobjFileTypeCfg.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 校验是否支持绕过签出
        /// <param name="_strExtension">文件扩展名</param>
        /// </summary>
        public static bool VerificatSupportWrite(string _strExtension)
        {
            // Uses the same two-step check as VerificatSupportSign, with the server filter on
            // IsSupportWrite.
            try
            {
                //查找索要查询的扩展名是否在可查询项目中
                WebQueryMgr webMgr = new WebQueryMgr();
                IList<BritezaFilterItem> lstFilter = new List<BritezaFilterItem>();
                BritezaFilterItem itmTmp = new BritezaFilterItem();
                itmTmp.op = emCONDITIONOP.AND;
                itmTmp.propName = "IsSupportWrite";
                itmTmp.propValue = "1";
                lstFilter.Add(itmTmp);

                IList<BritezaObject> lstJobj = webMgr.QueryObject<BritezaObject>("SysFileTypeCfg", lstFilter);
                //当可查询列表为空时
                if (lstJobj == null || lstJobj.Count == 0)
                {
                    return false;
                }
                //得到可查询的文件扩展名
                IList<BritezaObject> lstJobjFileTypeCfg = lstJobj.Where(o => (o.GetPropVal("FileExt") ?? "").ToLower().Split(',', ';', ' ').Contains(_strExtension.ToLower()))//判断扩展名是否存在
                .ToList();

                if (lstJobjFileTypeCfg == null || lstJobjFileTypeCfg.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                throw;
            }
        }

    }
}
