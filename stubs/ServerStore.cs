// Stand-in for the PDM server: the objects of one XML data file, held in-process, with the
// queries and the location chains that the web-service managers ask the server for.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Briteza.Base.Object;

namespace Briteza.Base.WebServiceMgr
{
    public static class ServerStore
    {
        private static List<BritezaObject> _lstJobj = new List<BritezaObject>();

        /// <summary>
        /// 读取数据文件：&lt;server&gt;&lt;object type="…" id="…" …/&gt;&lt;/server&gt;，每个特性均为属性
        /// </summary>
        public static void Load(string _strPath)
        {
            List<BritezaObject> lstJobj = new List<BritezaObject>();
            foreach (XElement xObj in XDocument.Load(_strPath).Root.Elements("object"))
            {
                BritezaObject jobj = new BritezaObject();
                jobj.type = (string)xObj.Attribute("type");
                jobj.id = (string)xObj.Attribute("id");
                foreach (XAttribute xAttr in xObj.Attributes())
                {
                    jobj.SetPropVal(xAttr.Name.LocalName, xAttr.Value);
                }
                lstJobj.Add(jobj);
            }
            _lstJobj = lstJobj;
        }

        /// <summary>
        /// 该类型中属性与每个条件值相等的对象（新副本）
        /// </summary>
        public static IList<BritezaObject> Query(string _strClassName, IList<BritezaFilterItem> _lstFilter)
        {
            return _lstJobj.Where(o => o.type == _strClassName
                    && (_lstFilter == null || _lstFilter.All(f => o.GetPropVal(f.propName) == f.propValue)))
                .Select(o => new BritezaObject(o)).ToList();
        }

        /// <summary>
        /// 按 ID 查找对象（新副本），ID 为 null 或不存在时返回 null
        /// </summary>
        public static BritezaObject Find(string _strId)
        {
            BritezaObject jobj = (_strId == null) ? null : _lstJobj.FirstOrDefault(o => o.id == _strId);
            return (jobj == null) ? null : new BritezaObject(jobj);
        }

        /// <summary>
        /// 定位：每个持有者（_strTree 属性所列，第一个为所属，其余为参照）一条从树根到对象的链；
        /// 链顶对象带 *path（持有者路径）与 *reference（"0" 所属，"1" 参照）
        /// </summary>
        public static IList<BritezaGraphNode> Locate(string _strId, string _strTree, bool _bWithRef)
        {
            IList<BritezaGraphNode> lstRet = new List<BritezaGraphNode>();
            BritezaObject jobj = Find(_strId);
            string[] arrHolder = _GetHolders(jobj, _strTree);
            for (int i = 0; i < arrHolder.Length && (i == 0 || _bWithRef); i++)
            {
                BritezaGraphNode node = new BritezaGraphNode() { entity = new BritezaObject(jobj) };
                string strPath = "";
                for (BritezaObject jHolder = Find(arrHolder[i]); jHolder != null; jHolder = Find(_GetHolders(jHolder, _strTree).FirstOrDefault()))
                {
                    BritezaGraphNode nodeUp = new BritezaGraphNode() { entity = jHolder };
                    nodeUp.AddChildNode(node);
                    node = nodeUp;
                    strPath = "\\" + jHolder.GetPropVal("name") + strPath;
                }
                node.entity.SetPropVal("*path", strPath);
                node.entity.SetPropVal("*reference", (i == 0) ? "0" : "1");
                lstRet.Add(node);
            }
            return lstRet;
        }

        /// <summary>
        /// 产品树定位：不在任何产品下的对象返回一个无下属节点、仅含该对象的节点
        /// </summary>
        public static IList<BritezaGraphNode> LocateInProduct(BritezaObject _jobj)
        {
            IList<BritezaGraphNode> lstRet = Locate(_jobj.id, "product", true);
            if (lstRet.Count == 0)
            {
                lstRet.Add(new BritezaGraphNode() { entity = new BritezaObject(_jobj) });
            }
            return lstRet;
        }

        private static string[] _GetHolders(BritezaObject _jobj, string _strTree)
        {
            string strHolders = (_jobj == null) ? null : _jobj.GetPropVal(_strTree);
            return string.IsNullOrEmpty(strHolders) ? new string[0] : strHolders.Split(',');
        }
    }
}
