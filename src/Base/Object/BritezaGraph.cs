using System.Collections.Generic;

namespace Briteza.Base.Object
{
    /// <summary>
    /// A forest of object trees.
    /// </summary>
    public class BritezaGraph
    {
        public IList<BritezaGraphNode> roots = new List<BritezaGraphNode>();
    }
}
