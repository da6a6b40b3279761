// Stand-in for the PDM server's drawing service: the location chains come from ServerStore.
using System.Collections.Generic;
using Briteza.Base.Object;
using Briteza.Base.WebServiceMgr;

namespace Briteza.Pdm.WebServiceMgr
{
    public class PdmWebDRDrawingMgr
    {
        /// <summary>
        /// 目录树定位：所属文件夹的链，_bWithRef 为 true 时含参照文件夹的链
        /// </summary>
        public static IList<BritezaGraphNode> DrawingGetLocation(string _strId, bool _bWithRef)
        {
            return ServerStore.Locate(_strId, "folder", _bWithRef);
        }

        public static IList<BritezaGraphNode> DrawingGetReferenceInFolder(BritezaObject _jobj)
        {
            return ServerStore.Locate(_jobj.id, "folder", true);
        }

        public static IList<BritezaGraphNode> DrawingGetReferenceInProduct(BritezaObject _jobj)
        {
            return ServerStore.LocateInProduct(_jobj);
        }
    }
}
