/*
 * Hands out one shared instance that builds a MetaLookup by querying the server through
 * WebQueryMgr for the matching MetaLookupItem rows and copying each row's index and value. Every
 * call queries again; nothing is kept between calls.
 */
using System.Collections.Generic;
using Briteza.Base.WebServiceMgr;

namespace Briteza.Base.Object
{
    /// <summary>
    /// Reads the meta model's lookup tables from the server.
    /// </summary>
    public class MetaDictionary
    {
        private static readonly MetaDictionary _instance = new MetaDictionary();

        public static MetaDictionary GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// 获取 lookup 表：服务器上 lookup 属性为该名称的 MetaLookupItem 对象
        /// </summary>
        public MetaLookup GetMetaLookup(string _strLookupName)
        {
            IList<BritezaFilterItem> lstFilter = new List<BritezaFilterItem>();
            BritezaFilterItem itmTmp = new BritezaFilterItem();
            itmTmp.op = emCONDITIONOP.AND;
            itmTmp.propName = "lookup";
            itmTmp.propValue = _strLookupName;
            lstFilter.Add(itmTmp);

            MetaLookup metaLookup = new MetaLookup();
            foreach (BritezaObject jobj in new WebQueryMgr().QueryObject<BritezaObject>("MetaLookupItem", lstFilter))
            {
                MetaLookupItem metaItem = new MetaLookupItem();
                // int.Parse throws on a missing or non-numeric index, so one bad row fails the
                // whole lookup. A name with no rows gives an empty item list, not null.
                metaItem.index = int.Parse(jobj.GetPropVal("index"));
                metaItem.value = jobj.GetPropVal("value");
                metaLookup.items.Add(metaItem);
            }
            return metaLookup;
        }
    }
}
