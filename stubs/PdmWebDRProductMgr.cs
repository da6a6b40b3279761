// Stand-in for the PDM server's product-tree service: the location chains come from ServerStore.
using System.Collections.Generic;
using Briteza.Base.Object;
using Briteza.Base.WebServiceMgr;

namespace Briteza.Pdm.WebServiceMgr
{
    /// <summary>
    /// 产品树定位：每个上级（产品族、产品、零件）一条链；不在产品树中的对象返回仅含该对象的节点
    /// </summary>
    public class PdmWebDRProductMgr
    {
        public static IList<BritezaGraphNode> PrdPartGetLocation(BritezaObject _jobj)
        {
            return ServerStore.LocateInProduct(_jobj);
        }

        public static IList<BritezaGraphNode> PrdProductGetLocation(BritezaObject _jobj)
        {
            return ServerStore.LocateInProduct(_jobj);
        }

        public static IList<BritezaGraphNode> PrdProductClassificationGetLocation(BritezaObject _jobj)
        {
            return ServerStore.LocateInProduct(_jobj);
        }

        public static IList<BritezaGraphNode> PrdFolderGetLocation(BritezaObject _jobj)
        {
            return ServerStore.LocateInProduct(_jobj);
        }
    }
}
