// Stand-in for the PDM server's part service: the location chains come from ServerStore.
using System.Collections.Generic;
using Briteza.Base.Object;
using Briteza.Base.WebServiceMgr;

namespace Briteza.Pdm.WebServiceMgr
{
    public class PdmWebDRPartMgr
    {
        /// <summary>
        /// 零件的目录树定位：每个所在文件夹一条链
        /// </summary>
        public static IList<BritezaGraphNode> PartGetLocation(string _strId)
        {
            return ServerStore.Locate(_strId, "folder", true);
        }
    }
}
