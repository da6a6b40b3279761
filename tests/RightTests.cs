/*
 * Tests the right checks on small hand-built trees. Node gives each object the same id and name.
 * Allow, passed in as the right check, denies any object whose id starts with "x", so the expected
 * failures are exactly the x-named nodes.
 */
using System.Collections.Generic;
using Briteza.Base.Object;
using Briteza.Pdm.DataHandler;
using Xunit;

namespace Briteza.Pdm.DataHandler.Tests
{
    public class RightTests
    {
        private static BritezaGraphNode Node(string _strType, string _strName, params BritezaGraphNode[] _arrChild)
        {
            BritezaObject jobj = new BritezaObject() { type = _strType, id = _strName };
            jobj.SetPropVal("name", _strName);
            BritezaGraphNode node = new BritezaGraphNode() { entity = jobj };
            foreach (BritezaGraphNode nodeChild in _arrChild)
            {
                node.AddChildNode(nodeChild);
            }
            return node;
        }

        private static bool Allow(BritezaObject _jobj, IList<BritezaObject> _lst)
        {
            return !_jobj.id.StartsWith("x");
        }

        [Fact]
        public void RecursionCheckRight_ListsFailuresWithFolderPaths()
        {
            // Failures are expected in tree order, each after a CRLF with a running number and its
            // path. xd.prt lies below the document c.prt yet reads \Root\xd.prt, so only folders
            // are expected to add to the path. Root passes and is expected to get *hasRight "1".
            BritezaGraphNode nodeRoot = Node("PdmFolder", "Root",
                Node("PdmFolder", "Sub", Node("PdmDocumentRev", "xa.prt")),
                Node("PdmDocumentRev", "xb.prt"),
                Node("PdmDocumentRev", "c.prt", Node("PdmDocumentRev", "xd.prt")));
            string strWarning = "", strFolder = "";
            int nIndex = 0;

            // The ref text and path start empty and the count starts at zero; the expected
            // numbering 1 to 3 follows from that start.
            bool bRet = new PdmContextMenuCommonFunction().RecursionCheckRight(nodeRoot, null, Allow, Allow,
                ref strWarning, ref strFolder, ref nIndex);

            Assert.False(bRet);
            Assert.Equal("\r\n1. \\Root\\Sub\\xa.prt\r\n2. \\Root\\xb.prt\r\n3. \\Root\\xd.prt", strWarning);
            Assert.Equal("1", nodeRoot.entity.GetPropVal("*hasRight"));
        }

        [Fact]
        public void BatchCheckRight_NumbersFailingLabels()
        {
            // xa and xc fail and are expected by label, numbered 1 and 2. A list holding b alone
            // passes, even though strWarning still holds the earlier text.
            List<BritezaGraphNode> lstNode = new List<BritezaGraphNode> { Node("PdmDocumentRev", "xa"), Node("PdmDocumentRev", "b"), Node("PdmDocumentRev", "xc") };
            PdmContextMenuCommonFunction func = new PdmContextMenuCommonFunction();
            string strWarning = "";
            Assert.False(func.BatchCheckRight(lstNode, Allow, ref strWarning));
            Assert.Equal("\r\n1. xa\r\n2. xc", strWarning);

            strWarning = "";
            Assert.False(func.BatchCheckRightView(lstNode, null, Allow, ref strWarning));
            Assert.Equal("\r\n1. xa\r\n2. xc", strWarning);
            Assert.True(func.BatchCheckRight(new List<BritezaGraphNode> { lstNode[1] }, Allow, ref strWarning));
        }

        [Fact]
        public void ConvertFolderHierarchyToAdaptDownload_FlagsCopy()
        {
            // Expected: the result is a copy, since the source root gains no right_flag. Root gets
            // "1", the denied folder and xb.prt get "0", and a.prt inside the denied folder gets
            // no flag at all.
            BritezaGraph jgraph = new BritezaGraph();
            jgraph.roots.Add(Node("PdmFolder", "Root",
                Node("PdmFolder", "xDenied", Node("PdmDocumentRev", "a.prt")),
                Node("PdmDocumentRev", "xb.prt")));

            BritezaGraph jgraphRet = PdmContextMenuCommonFunction.ConvertFolderHierarchyToAdaptDownload(jgraph, Allow, Allow);

            BritezaGraphNode nodeRoot = jgraphRet.roots[0];
            Assert.Equal("1", nodeRoot.entity.GetPropVal("right_flag"));
            Assert.Equal("0", nodeRoot.children[0].entity.GetPropVal("right_flag"));
            Assert.False(nodeRoot.children[0].children[0].entity.IsPropDefine("right_flag"));
            Assert.Equal("0", nodeRoot.children[1].entity.GetPropVal("right_flag"));
            Assert.False(jgraph.roots[0].entity.IsPropDefine("right_flag"));
        }
    }
}
