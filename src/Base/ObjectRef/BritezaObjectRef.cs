using Briteza.Base.Object;

namespace Briteza.Base.ObjectRef
{
    /// <summary>
    /// A reference to an object as the client shows it.
    /// </summary>
    public class BritezaObjectRef
    {
        private BritezaObject _jobj;

        public BritezaObjectRef(BritezaObject _jobjRef)
        {
            _jobj = _jobjRef;
        }

        /// <summary>
        /// 显示标签：对象名称
        /// </summary>
        public string GetLabel()
        {
            return _jobj.GetPropVal("name");
        }
    }
}
