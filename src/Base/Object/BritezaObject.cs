using System;
using System.Collections.Generic;

namespace Briteza.Base.Object
{
    /// <summary>
    /// A server object: its type, its id and its properties, whose names are case-insensitive.
    /// </summary>
    public class BritezaObject
    {
        public string type;
        public string id;

        private Dictionary<string, string> _dicProp = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public BritezaObject()
        {
        }

        /// <summary>
        /// 复制对象（类型、ID 及全部属性）
        /// </summary>
        public BritezaObject(BritezaObject _jobj)
        {
            type = _jobj.type;
            id = _jobj.id;
            _dicProp = new Dictionary<string, string>(_jobj._dicProp, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 获取属性值，未定义时返回 null
        /// </summary>
        public string GetPropVal(string _strName)
        {
            string strVal = null;
            _dicProp.TryGetValue(_strName, out strVal);
            return strVal;
        }

        public void SetPropVal(string _strName, string _strVal)
        {
            _dicProp[_strName] = _strVal;
        }

        public bool IsPropDefine(string _strName)
        {
            return _dicProp.ContainsKey(_strName);
        }

        /// <summary>
        /// 对象键值：type:id
        /// </summary>
        public string GetKeyString()
        {
            return string.Format("{0}:{1}", type, id);
        }
    }
}
