/*
 * For each property of a MetaClass whose data type code is "11", maps the property's lowercased
 * internal name to a table from lookup index to display value. The table is read from
 * MetaDictionary through the property's refClassType.
 */
using System;
using System.Collections.Generic;
using Briteza.Base.ObjectRef;
using Briteza.Base.Object;

namespace Briteza.Pdm.DataHandler
{
    public static class PdmMetaLookupConvertMap
    {
        /// <summary>
        /// 返回Meta中所有lookUp表定义的属性的 internalName 与 各自枚举索引、属性值 的对应关系
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> GetMapInnerNameValue(MetaClass _metaClass)
        {
            Dictionary<string, Dictionary<string, string>> dicRet = new Dictionary<string, Dictionary<string, string>>();

            foreach (MetaProperty metaProp in _metaClass.properties)
            {
                // 属性类型为 List
                if (metaProp.dataType.type.Equals("11", StringComparison.CurrentCultureIgnoreCase))
                {
                    MetaLookup metaLookUp = MetaDictionary.GetInstance().GetMetaLookup(metaProp.dataType.refClassType);

                    Dictionary<string, string> dicValBack = new Dictionary<string, string>();
                    string strPropInnerName = metaProp.internalName.ToLower();

                    foreach (MetaLookupItem metaLookUpItem in metaLookUp.items)
                    {
                        // The index becomes a lowercased string key. When two items share an
                        // index, the first item's value is kept.
                        string strInnerName = metaLookUpItem.index.ToString().ToLower();
                        string strVal = metaLookUpItem.value;
                        if (!dicValBack.ContainsKey(strInnerName))
                        {
                            dicValBack.Add(strInnerName, strVal);
                        }
                    }

                    // Properties whose lookup has no items are left out. When two properties share
                    // a lowercased internal name, only the first is kept. For example, "Status"
                    // with items 0 "Draft" and 1 "Released" gives "status" mapped to {"0":
                    // "Draft", "1": "Released"}.
                    if (dicValBack.Count != 0)
                    {
                        if (!dicRet.ContainsKey(strPropInnerName))
                        {
                            dicRet.Add(strPropInnerName, dicValBack);
                        }
                    }
                }
            }
            return dicRet;
        }

    }
}
