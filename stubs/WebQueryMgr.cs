// Stand-in for the PDM server's query service: answers from the objects that ServerStore loaded.
using System.Collections.Generic;
using System.Linq;
using Briteza.Base.Object;

namespace Briteza.Base.WebServiceMgr
{
    public class WebQueryMgr
    {
        public IList<T> QueryObject<T>(string _strClassName) where T : BritezaObject
        {
            return QueryObject<T>(_strClassName, null);
        }

        public IList<T> QueryObject<T>(string _strClassName, IList<BritezaFilterItem> _lstFilter) where T : BritezaObject
        {
            return ServerStore.Query(_strClassName, _lstFilter).Cast<T>().ToList();
        }
    }
}
