/*
 * Finds where PDM objects sit in the folder tree or, optionally, the product tree, by dispatching
 * on the object's type string to the matching web service manager. GetLocation returns one node:
 * the service's only result, or a new node for the object holding several results as children. It
 * returns null when nothing is found, when the type is unsupported and no error is wanted, or when
 * the first result carries "*newRev". GetLocationForShow calls GetLocation for each object with
 * errors suppressed. It sorts the outcomes into hidden, isolated and reference cases, fills the
 * display list, and reports those cases as text through out parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Briteza.Base.Object;
using Briteza.Base.Global;
using Briteza.Base.WebServiceMgr;
using Briteza.Pdm.WebServiceMgr;
using Briteza.Base.ObjectRef;
using Briteza.Base.DataHandler;

namespace Briteza.Pdm.DataHandler
{
    public class PdmLocationHelper
    {
        /// <summary>
        /// 获取指定对象定位信息
        /// </summary>
        /// <param name="_jobjTar">对象</param>
        /// <param name="_jobjSnapshot">镜像</param>
        /// <param name="_bProductTree">是否同时在产品树中定位</param>
        /// <param name="_bUseProductTree">若进行产品树定位，是否 采用 对象相关产品树 定位；true：相关产品树定位 : 对象产品树定位 </param>
        /// <param name="_bUseFolderTree">若进行产品树定位，如果相关产品树定位失败，是否 采用 对象目录树 定位</param>
        /// <param name="_bThrowError">发生错误时，是否抛出错误，若不抛出错误则返回null产品树定位下，也会返回null</param>
        /// <returns>定位文件夹</returns>
        public static BritezaGraphNode GetLocation(BritezaObject _jobjTar, BritezaObject _jobjSnapshot = null, bool _bProductTree = false, bool _bUseProductTree = false, bool _bUseFolderTree = false, bool _bThrowError = true)
        {
            // A null target throws even when _bThrowError is false; that flag only governs
            // unsupported types.
            if (_jobjTar == null)
            {
                throw new ITMException(emErrorCodeLevel.GLOBAL_RESULT_EXIT,
                    "未传入需要定位的对象！");
            }

            IList<BritezaGraphNode> lstJnodeRet = null;
            // In product-tree mode, document, 3D document, CAPP document, drawing and folder types
            // use two flags. The product lookup runs only when _bUseProductTree is set, and the
            // folder lookup only when _bUseFolderTree is set. With both false, the result stays
            // null.
            if (_bProductTree)
            {
                // 产品树定位
                if (_jobjTar.type.Equals("PdmDocumentRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 文档定位
                    if (_bUseProductTree)
                    {
                        lstJnodeRet = PdmWebDRDocumentMgr.DocumentGetReferenceInProduct(_jobjTar);
                    }

                    // The folder lookup replaces the product result when that result is null or
                    // its first node has no children. For example, a document with no product
                    // references falls back to its folders.
                    if (_bUseFolderTree && (lstJnodeRet == null || lstJnodeRet[0].children.Count == 0))
                    {
                        lstJnodeRet = PdmWebDRDocumentMgr.DocumentGetReferenceInFolder(_jobjTar);
                    }
                }
                else if (_jobjTar.type.Equals("Pdm3DDocumentRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 三维文档定位
                    if (_bUseProductTree)
                    {
                        lstJnodeRet = PdmWebDRDocument3DMgr.Document3DGetReferenceInProduct(_jobjTar);
                    }

                    if (_bUseFolderTree && (lstJnodeRet == null || lstJnodeRet[0].children.Count == 0))
                    {
                        lstJnodeRet = PdmWebDRDocument3DMgr.Document3DGetReferenceInFolder(_jobjTar);
                    }
                }
                else if (_jobjTar.type.Equals("PdmCappDocumentRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 数控文档定位
                    if (_bUseProductTree)
                    {
                        lstJnodeRet = PdmWebDRDocumentCappMgr.DocumentCappGetReferenceInProduct(_jobjTar);
                    }

                    if (_bUseFolderTree && (lstJnodeRet == null || lstJnodeRet[0].children.Count == 0))
                    {
                        lstJnodeRet = PdmWebDRDocumentCappMgr.DocumentCappGetReferenceInFolder(_jobjTar);
                    }
                }
                else if (_jobjTar.type.Equals("PdmDrawingRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 图定位
                    if (_bUseProductTree)
                    {
                        lstJnodeRet = PdmWebDRDrawingMgr.DrawingGetReferenceInProduct(_jobjTar);
                    }

                    if (_bUseFolderTree && (lstJnodeRet == null || lstJnodeRet[0].children.Count == 0))
                    {
                        lstJnodeRet = PdmWebDRDrawingMgr.DrawingGetReferenceInFolder(_jobjTar);
                    }
                }
                else if (_jobjTar.type.Equals("PlmPart", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 零件定位
                    lstJnodeRet = PdmWebDRProductMgr.PrdPartGetLocation(_jobjTar);
                }
                else if (_jobjTar.type.Equals("PlmProduct", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 产品定位
                    lstJnodeRet = PdmWebDRProductMgr.PrdProductGetLocation(_jobjTar);
                }
                else if (_jobjTar.type.Equals("PlmProductClassification", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 产品族定位
                    lstJnodeRet = PdmWebDRProductMgr.PrdProductClassificationGetLocation(_jobjTar);
                }
                else if (_jobjTar.type.Equals("PdmFolder", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Folders follow the same two-flag rule. Parts, products and product
                    // classifications, handled above, always use their product location regardless
                    // of the flags.
                    if (_bUseProductTree)
                    {
                        lstJnodeRet = PdmWebDRProductMgr.PrdFolderGetLocation(_jobjTar);
                    }

                    if (_bUseFolderTree && (lstJnodeRet == null || lstJnodeRet[0].children.Count == 0))
                    {
                        lstJnodeRet = PdmWebDRFolderMgr.FolderGetLocation(_jobjTar.id);
                    }
                }
                else
                {
                    // 其他（不支持）
                    if (_bThrowError)
                    {
                        // With _bThrowError false, an unsupported type falls through with
                        // lstJnodeRet still null, so the method returns null.
                        throw new ITMException(emErrorCodeLevel.GLOBAL_OPEN_INFO,
                            string.Format("待定位对象类型[{0}]不支持！", _jobjTar.type));
                    }
                }
            }
            else
            {
                // 文件夹定位
                if (_jobjTar.type.Equals("PdmFolder", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Folder-tree mode ignores _bUseProductTree and _bUseFolderTree and looks the
                    // object up by id. Revision types pass false as the second argument.
                    lstJnodeRet = PdmWebDRFolderMgr.FolderGetLocation(_jobjTar.id);
                }
                else if (_jobjTar.type.Equals("PdmDocumentRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    lstJnodeRet = PdmWebDRDocumentMgr.DocumentGetLocation(_jobjTar.id, false);
                }
                else if (_jobjTar.type.Equals("PdmDrawingRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    lstJnodeRet = PdmWebDRDrawingMgr.DrawingGetLocation(_jobjTar.id, false);
                }
                else if (_jobjTar.type.Equals("PdmCappDocumentRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    lstJnodeRet = PdmWebDRDocumentCappMgr.DocumentCappGetLocation(_jobjTar.id, false);
                }
                else if (_jobjTar.type.Equals("Pdm3DDocumentRev", StringComparison.CurrentCultureIgnoreCase))
                {
                    lstJnodeRet = PdmWebDRDocument3DMgr.Document3DGetLocation(_jobjTar.id, false);
                }
                else if (_jobjTar.type.Equals("PlmPart", StringComparison.CurrentCultureIgnoreCase))
                {
                    lstJnodeRet = PdmWebDRPartMgr.PartGetLocation(_jobjTar.id);
                }
                else
                {
                    // 不属于上述文件夹定位的对象
                    if (_bThrowError)
                    {
                        throw new ITMException(emErrorCodeLevel.GLOBAL_OPEN_INFO,
                            string.Format("待定位对象类型[{0}]不支持！", _jobjTar.type));
                    }
                }
            }

            // A null or empty service result gives null.
            if (lstJnodeRet == null || lstJnodeRet.Count == 0)
            {
                return null;
            }
            else if (lstJnodeRet[0].entity.IsPropDefine("*newRev"))
            {
                // 孤立IRP或DigitalFiles
                return null;
            }
            else if (lstJnodeRet.Count == 1)
            {
                // A single result is returned as the service produced it, children included.
                return lstJnodeRet[0];
            }
            else
            {
                // Several results are grouped under a new node whose entity is the target itself,
                // so callers see one node with one child per location.
                BritezaGraphNode jUp = new BritezaGraphNode() { entity = _jobjTar };
                foreach (BritezaGraphNode jDown in lstJnodeRet)
                {
                    jUp.AddChildNode(jDown);
                }

                return jUp;
            }
        }

        /// <summary>
        ///  获取指定对象集合的定位信息，仅用于展示文件夹到页面
        /// </summary>
        /// <param name="_lstJobj">对象集合，应避免同时传入主旧版本</param>
        /// <param name="_bNeedIsolate">是否需要将 孤立文件定位信息 返回 </param>
        /// <param name="_bNeedRef">是否需要将 参照文件定位信息 返回 </param>
        /// <param name="_strHide">没有找到定位信息的对象信息</param>
        /// <param name="_strIsolate">定位信息为孤立文件的对象信息</param>
        /// <param name="_strRef">定位信息为参照文件的对象信息</param>
        /// <param name="_jobjSnapshot">镜像</param>
        /// <param name="_bProductTree">是否同时在产品树中定位</param>
        /// <param name="_bUseProductTree">若进行产品树定位，是否 采用 对象相关产品树 定位；true：相关产品树定位 : 对象产品树定位 </param>
        /// <param name="_bUseFolderTree">若进行产品树定位，如果相关产品树定位失败，是否 采用 对象目录树 定位;</param>
        /// <returns>无一重复的定位文件夹 以及 没有找到定位信息的文件（对象 及 定位信息 都不同） 的集合</returns>
        public static IList<BritezaGraphNode> GetLocationForShow(IList<BritezaObject> _lstJobj, bool _bNeedIsolate, bool _bNeedRef, out string _strHide, out string _strIsolate, out string _strRef, BritezaObject _jobjSnapshot = null, bool _bProductTree = false, bool _bUseProductTree = false, bool _bUseFolderTree = false)
        {
            // The reports are reset so they hold only this call's objects. A null or empty input
            // returns an empty list.
            _strHide = "";
            _strIsolate = "";
            _strRef = "";
            IList<BritezaGraphNode> lstJnodeRet = new List<BritezaGraphNode>();

            if (_lstJobj == null || _lstJobj.Count == 0)
            {
                return lstJnodeRet;
            }
            else
            {
                foreach (BritezaObject jTmp in _lstJobj)
                {
                    BritezaGraphNode jUpOrigin = null;
                    // GetLocation is always called with _bThrowError false, so an unsupported type
                    // is reported as hidden rather than thrown. Outside product mode, both tree
                    // flags are forced to false.
                    if (_bProductTree)
                    {
                        jUpOrigin = GetLocation(jTmp, _jobjSnapshot, true, _bUseProductTree, _bUseFolderTree, false);
                    }
                    else
                    {
                        jUpOrigin = GetLocation(jTmp, _jobjSnapshot, false, false, false, false);
                    }

                    if (jUpOrigin == null)
                    {
                        // 隐藏文件
                        _strHide += _GetMsg(jTmp);
                    }
                    else
                    {
                        // A node without children counts as isolated. It is always reported in
                        // _strIsolate but added to the result only when _bNeedIsolate is true.
                        if (jUpOrigin.children == null || jUpOrigin.children.Count == 0)
                        {
                            _strIsolate += _GetMsg(jTmp);
                            if (_bNeedIsolate)
                            {
                                lstJnodeRet.Add(jUpOrigin);
                            }
                        }
                        else if (jUpOrigin.children.Count == 1)
                        {
                            // With exactly one child, the returned node itself is added, not its
                            // child.
                            lstJnodeRet.Add(jUpOrigin);
                        }
                        else if (jUpOrigin.children.Count > 1)
                        {
                            // 多结果
                            bool bHasNoRef = false;
                            // Children whose "*reference" converts to false are added directly.
                            // Reference children add their "*path" line to _strRef and are added
                            // only when _bNeedRef is set. For example, three children with two
                            // references and _bNeedRef false give one node and two path lines.
                            foreach (BritezaGraphNode jDown in jUpOrigin.children)
                            {
                                if (!CommonFunction.ConvertToBool(jDown.entity.GetPropVal("*reference")))
                                {
                                    bHasNoRef = true;
                                    lstJnodeRet.Add(jDown);
                                }
                                else
                                {
                                    _strRef += string.Format("{0}\r\n", jDown.entity.GetPropVal("*path"));
                                    if (_bNeedRef)
                                    {
                                        lstJnodeRet.Add(jDown);
                                    }
                                }
                            }
                            // When every child is a reference and references are not wanted, the
                            // first child is still added so the object keeps one location.
                            if (!bHasNoRef && !_bNeedRef)
                            {
                                lstJnodeRet.Add(jUpOrigin.children[0]);
                            }
                        }
                    }
                }

                return lstJnodeRet;
            }
        }

        private static string _GetMsg(BritezaObject _jobj)
        {
            // Builds one report line per object: for example, name "bolt" gives
            // "bolt:[key:...]\r\n", with the key from GetKeyString.
            return string.Format("{0}:[key:{1}]\r\n", _jobj.GetPropVal("name"), _jobj.GetKeyString());
        }
    }
}
