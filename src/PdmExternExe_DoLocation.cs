/*
 * Locates one object in the folder tree and hands the resulting nodes to whoever subscribes to
 * Briteza_EventExternExe. DoExternExe resolves the location through
 * PdmLocationHelper.GetLocationForShow, flattens the first result with GetAllNodes and raises the
 * event. It throws ITMException when the argument is not a BritezaObject, when no location comes
 * back, or when no handler is attached.
 */
using System.Collections.Generic;
using Briteza.Base.CommonUI;
using Briteza.Base.Object;
using Briteza.Base.Global;

namespace Briteza.Pdm.DataHandler
{
    public class PdmExternExe_DoLocation : IExternExe
    {
        public event DelegateExternExe Briteza_EventExternExe;

        #region IExternExe 成员

        public void DoExternExe(object _obj)
        {
            try
            {
                BritezaObject jobjTmp = _obj as BritezaObject;
                if (jobjTmp == null)
                {
                    // The argument must be a BritezaObject; anything else ends the operation.
                    throw new ITMException(emErrorCodeLevel.GLOBAL_RESULT_EXIT,
                        "数据异常，请联系开发人员！");
                }

                // 对象定位
                string strHide = "";
                string strIsolate = "";
                string strRef = "";
                // Isolated and reference-only locations are not requested. An object that has only
                // those yields an empty list and the warning below.
                IList<BritezaGraphNode> lstJnodeRet = PdmLocationHelper.GetLocationForShow(
                    new List<BritezaObject> { jobjTmp },
                    false,
                    false,
                    out strHide, out strIsolate, out strRef);

                if (lstJnodeRet.Count == 0)
                {
                    throw new ITMException(emErrorCodeLevel.GLOBAL_OPEN_WARN,
                        "定位信息异常，可能是孤立文件！");
                }

                // Only the first location is passed on; any further results are ignored.
                IList<BritezaGraphNode> lstNodeRet = lstJnodeRet[0].GetAllNodes();

                if (Briteza_EventExternExe != null)
                {
                    Briteza_EventExternExe(lstNodeRet);
                }
                else
                {
                    throw new ITMException(emErrorCodeLevel.GLOBAL_RESULT_EXIT,
                        "未绑定定位事件！");
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

    }
}
