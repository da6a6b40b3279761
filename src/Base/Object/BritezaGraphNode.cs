/*
 * Builds object trees from nodes that each hold one object and the nodes below it. Trees are put
 * together with AddChildNode, duplicated by the copy constructor and flattened by GetAllNodes. The
 * copy constructor needs entity set at every node of the source, since it copies each one through
 * BritezaObject's copy constructor.
 */
using System.Collections.Generic;

namespace Briteza.Base.Object
{
    /// <summary>
    /// A node of an object tree: one object and the nodes below it.
    /// </summary>
    public class BritezaGraphNode
    {
        public BritezaObject entity;
        public IList<BritezaGraphNode> children = new List<BritezaGraphNode>();

        public BritezaGraphNode()
        {
        }

        /// <summary>
        /// 复制节点：对象及整个下属子树均为新副本
        /// </summary>
        public BritezaGraphNode(BritezaGraphNode _node)
        {
            entity = new BritezaObject(_node.entity);
            foreach (BritezaGraphNode nodeChild in _node.children)
            {
                children.Add(new BritezaGraphNode(nodeChild));
            }
        }

        public void AddChildNode(BritezaGraphNode _node)
        {
            children.Add(_node);
        }

        /// <summary>
        /// 本节点及其下所有节点（深度优先，本节点在前）
        /// </summary>
        public IList<BritezaGraphNode> GetAllNodes()
        {
            List<BritezaGraphNode> lstRet = new List<BritezaGraphNode> { this };
            foreach (BritezaGraphNode nodeChild in children)
            {
                // Example: root R with children A (holding A1) and B gives R, A, A1, B.
                lstRet.AddRange(nodeChild.GetAllNodes());
            }
            return lstRet;
        }
    }
}
