// Stand-in for the PDM server's folder service: the location chains come from ServerStore.
using System.Collections.Generic;
using Briteza.Base.Object;
using Briteza.Base.WebServiceMgr;

namespace Briteza.Pdm.WebServiceMgr
{
    public class PdmWebDRFolderMgr
    {
        /// <summary>
        /// 文件夹定位：每个上级文件夹（所属及参照）一条链
        /// </summary>
        public static IList<BritezaGraphNode> FolderGetLocation(string _strId)
        {
            return ServerStore.Locate(_strId, "folder", true);
        }
    }
}
