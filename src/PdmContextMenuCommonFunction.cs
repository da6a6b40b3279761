/*
 * Checks a user's rights over object hierarchies through caller-supplied delegateCheckRight
 * callbacks and collects numbered warnings for denied objects. RecursionCheckRight walks a graph
 * and marks passing nodes with "*hasRight". It shares a backslash-separated folder path and the
 * warning counter and text through ref parameters across the whole recursion. BatchCheckRight and
 * BatchCheckRightView test a flat list of nodes against one callback. RecSetRightFlag, driven by
 * ConvertFolderHierarchyToAdaptDownload, writes "right_flag" as "1" or "0" and stops descending
 * under any denied node.
 */
using Briteza.Base.Object;
using Briteza.Pdm.WebServiceMgr;
using Briteza.Base.WebServiceMgr;
using System.Collections.Generic;
using Briteza.Base.ObjectRef;
using Briteza.Base.Global;

namespace Briteza.Pdm.DataHandler
{
    public class PdmContextMenuCommonFunction
    {
        /// <summary>
        /// 权限确认回调函数
        /// 返回：true：有权限；false：没有权限
        /// </summary>
        /// <param name="_lstPathRightCur2Root">从对象到影响对象的路径权限，第一个为 模板权限对象</param>
        public delegate bool delegateCheckRight(BritezaObject _jobj, IList<BritezaObject> _lstPathRightCur2Root);

        /// <summary>
        /// 递归权限判断
        /// </summary>
        /// <param name="_nodeObj">当前待判断权限节点</param>
        /// <param name="_lstPathRightCur2Root">模板权限对象路径</param>
        /// <param name="_deleFolderOperate">文件夹权限判断回调函数</param>
        /// <param name="_deleFileOperate">文件权限判断回调函数</param>
        /// <param name="_strWarning">无权限对象提醒消息</param>
        /// <param name="_strFolder">对象父文件夹路径</param>
        /// <param name="_nIndex">无权限对象提醒消息编号</param>
        /// <returns>当前节点通过权限验证情况：true：验证通过；false：验证不通过</returns>
        public bool RecursionCheckRight(BritezaGraphNode _nodeObj, IList<BritezaObject> _lstPathRightCur2Root,
            delegateCheckRight _deleFolderOperate, delegateCheckRight _deleFileOperate,
            ref string _strWarning, ref string _strFolder, ref int _nIndex)
        {
            // Saving the counter lets the return value tell whether this node or any descendant
            // added a warning, since every recursive call shares _nIndex.
            int nIndexBef = _nIndex;
            if (_nodeObj.entity.type.Equals("PdmFolder", System.StringComparison.CurrentCultureIgnoreCase))
            {
                // 文件夹

                // 1. 添加文件夹路径
                string strFolderBef = _strFolder;
                // For example, _strFolder "\A" with folder name "B" gives "\A\B", which is used in
                // warnings for every descendant.
                _strFolder = _strFolder + "\\" + _nodeObj.entity.GetPropVal("name");

                // 2. 标记模板权限对象的下游路径上的对象
                _nodeObj.entity.SetPropVal("*hasRight", "1");

                // 3. 递归遍历下属对象
                foreach (BritezaGraphNode nodeChild in _nodeObj.children)
                {
                    // Folders are marked and descended into without calling either callback. Each
                    // child is checked with the same template path list.
                    RecursionCheckRight(nodeChild, _lstPathRightCur2Root, _deleFolderOperate, _deleFileOperate,
                        ref _strWarning, ref _strFolder, ref _nIndex);
                }
                // Restoring the path keeps sibling folders from inheriting each other's names.
                _strFolder = strFolderBef;
            }
            else
            {
                // 文件或其他 使用文件规则验证
                if (_deleFileOperate(_nodeObj.entity, _lstPathRightCur2Root))
                {
                    // A passing non-folder is marked and its children are checked as well. A
                    // denied one is not descended into, so its children get neither a mark nor a
                    // warning.
                    _nodeObj.entity.SetPropVal("*hasRight", "1");

                    // 3. 递归遍历下属对象
                    foreach (BritezaGraphNode nodeChild in _nodeObj.children)
                    {
                        RecursionCheckRight(nodeChild, _lstPathRightCur2Root, _deleFolderOperate, _deleFileOperate,
                            ref _strWarning, ref _strFolder, ref _nIndex);
                    }
                }
                else
                {
                    // 记录无权限对象
                    _nIndex++;
                    // Numbering runs across the whole traversal. For example, a second denial of
                    // "x" with _strFolder "\A\B" appends "\r\n2. \A\B\x".
                    _strWarning = _strWarning
                        + string.Format("\r\n{0}. {1}\\{2}", _nIndex, _strFolder, _nodeObj.entity.GetPropVal("name"));
                }
            }

            // True only when no denial was recorded in this subtree, so a folder fails whenever
            // any descendant fails.
            return (_nIndex == nIndexBef);
        }

        /// <summary>
        /// 批量对象权限判断
        /// </summary>
        /// <param name="_lstJnode">一个或多个对象节点（仅含对象信息）</param>
        /// <param name="_deleOperate">对象权限判断回调函数</param>
        /// <param name="_strWarning">无权限对象列表消息</param>
        /// <returns>_lstJnode 中的对象是否都验证通过</returns>
        public bool BatchCheckRight(IList<BritezaGraphNode> _lstJnode,
            delegateCheckRight _deleOperate,
            ref string _strWarning)
        {
            // Numbering restarts at 1 for each call, but the text is appended to whatever
            // _strWarning already holds.
            int nIndex = 0;
            foreach (BritezaGraphNode jnode in _lstJnode)
            {
                // The callback gets null for the path list. Each denial adds a line with the label
                // from BritezaObjectRef.
                if (!_deleOperate(jnode.entity, null))
                {
                    // 记录无权限对象
                    nIndex++;
                    _strWarning = _strWarning
                        + string.Format("\r\n{0}. {1}",
                        nIndex,
                        new BritezaObjectRef(jnode.entity).GetLabel());
                }
            }

            // An empty list yields true.
            return (nIndex == 0);
        }

        /// <summary>
        /// 视图中批量对象权限判断
        /// </summary>
        /// <param name="_lstJnode">一个或多个对象节点（仅含对象信息）</param>
        /// <param name="_deleOperate">对象权限判断回调函数</param>
        /// <param name="_strWarning">无权限对象列表消息</param>
        /// <returns>_lstJnode 中的对象是否都验证通过</returns>
        public bool BatchCheckRightView(IList<BritezaGraphNode> _lstJnode,
            BritezaGraphNode _jnodeParent,
            delegateCheckRight _deleOperate,
            ref string _strWarning)
        {
            // Uses the same numbering and result rule as BatchCheckRight: each denied node adds a
            // numbered label line, and the result is true only when none is denied.
            int nIndex = 0;
            foreach (BritezaGraphNode jnode in _lstJnode)
            {
                if (!_deleOperate(jnode.entity, null))
                {
                    // 记录无权限对象
                    nIndex++;
                    _strWarning = _strWarning
                        + string.Format("\r\n{0}. {1}",
                        nIndex,
                        new BritezaObjectRef(jnode.entity).GetLabel());
                }
            }

            return (nIndex == 0);
        }

        /// <summary>
        /// 递归设置权限标记
        /// </summary>
        /// <param name="_deleFolderOperate">文件夹的权限判断回调函数</param>
        /// <param name="_deleFileOperate">文件的权限判断回调函数</param>
        public static void RecSetRightFlag(BritezaGraphNode _nodeObj,
            delegateCheckRight _deleFolderOperate, delegateCheckRight _deleFileOperate)
        {
            // Folders are judged by the folder callback and everything else by the file callback,
            // both called with a null path list.
            if (_nodeObj.entity.type.Equals("PdmFolder", System.StringComparison.CurrentCultureIgnoreCase))
            {
                // 文件夹
                if (_deleFolderOperate(_nodeObj.entity, null))
                {
                    // Children are visited only after the node itself is granted.
                    _nodeObj.entity.SetPropVal("right_flag", "1");

                    foreach (BritezaGraphNode nodeChild in _nodeObj.children)
                    {
                        RecSetRightFlag(nodeChild, _deleFolderOperate, _deleFileOperate);
                    }
                }
                else
                {
                    // 没有此文件夹的权限
                    _nodeObj.entity.SetPropVal("right_flag", "0");
                    // On denial the node is flagged "0" and its subtree is left untouched, so
                    // descendants may carry no right_flag at all.
                    return;
                }
            }
            else
            {
                // 文件
                if (_deleFileOperate(_nodeObj.entity, null))
                {
                    _nodeObj.entity.SetPropVal("right_flag", "1");

                    foreach (BritezaGraphNode nodeChild in _nodeObj.children)
                    {
                        RecSetRightFlag(nodeChild, _deleFolderOperate, _deleFileOperate);
                    }
                }
                else
                {
                    // 没有此文件的权限
                    _nodeObj.entity.SetPropVal("right_flag", "0");
                    return;
                }
            }
        }

        /// <summary>
        /// 将完整目录结构转为提供给下载对话框预读用的目录树：
        ///     增加权限字段“right_flag”，“1”表示有权限，“0”表示没有权限
        /// </summary>
        public static BritezaGraph ConvertFolderHierarchyToAdaptDownload(BritezaGraph _jgraphFolderHierarchy,
            delegateCheckRight _deleFolderOperate, delegateCheckRight _deleFileOperate)
        {
            // The flags are written into a new graph. Its roots are nodes built from each input
            // root with the BritezaGraphNode constructor, and this new graph is returned.
            BritezaGraph jgraphRet = new BritezaGraph();
            foreach (BritezaGraphNode nodeRoot in _jgraphFolderHierarchy.roots)
            {
                jgraphRet.roots.Add(new BritezaGraphNode(nodeRoot));
            }

            foreach (BritezaGraphNode nodeRoot in jgraphRet.roots)
            {
                // Each root is flagged on its own; a denied root does not affect its siblings.
                RecSetRightFlag(nodeRoot, _deleFolderOperate, _deleFileOperate);
            }

            return jgraphRet;
        }

    }
}
