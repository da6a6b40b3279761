/*
 * Runs the server-backed helpers against server.xml, which the constructor reloads before each
 * test, since xUnit makes a new instance per test and ServerStore keeps its objects in static
 * state. Get fetches exactly one object by type and id through WebQueryMgr, and the test fails on
 * none or several. Ids joins node ids in list order, so a flattened tree compares as one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Briteza.Base.Global;
using Briteza.Base.Object;
using Briteza.Base.WebServiceMgr;
using Briteza.Pdm.DataHandler;
using Xunit;

namespace Briteza.Pdm.DataHandler.Tests
{
    /// <summary>
    /// The jobs that ask the server, against stubs/server.xml.
    /// </summary>
    public class ServerTests
    {
        public ServerTests()
        {
            ServerStore.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "server.xml"));
        }

        private static BritezaObject Get(string _strType, string _strId)
        {
            BritezaFilterItem itm = new BritezaFilterItem() { op = emCONDITIONOP.AND, propName = "id", propValue = _strId };
            return new WebQueryMgr().QueryObject<BritezaObject>(_strType, new List<BritezaFilterItem> { itm }).Single();
        }

        private static string Ids(IEnumerable<BritezaGraphNode> _lstNode)
        {
            return string.Join(",", _lstNode.Select(n => n.entity.id));
        }

        [Fact]
        public void GetJobj_FileType_FindsRowHoldingExtension()
        {
            // DWG in capitals is expected to find FT2, and "rt" to find nothing, so the match
            // should ignore case but take the whole extension.
            Assert.Equal("FT2", PdmFileTypeHelper.GetJobj_FileType("DWG").id);
            Assert.Null(PdmFileTypeHelper.GetJobj_FileType("xyz"));
            Assert.Null(PdmFileTypeHelper.GetJobj_FileType("rt"));
        }

        [Fact]
        public void GetFileSupport_ReturnsFlaggedRows()
        {
            // Single fails unless exactly one row carries each flag: sign and extract on FT1,
            // write on FT2.
            Assert.Equal("FT1", PdmFileTypeHelper.GetFileSupportSign().Single().id);
            Assert.Equal("FT1", PdmFileTypeHelper.GetFileSupportExtract().Single().id);
            Assert.Equal("FT2", PdmFileTypeHelper.GetFileSupportWrite().Single().id);
        }

        [Fact]
        public void VerificatSupport_MatchesOnlyFlaggedRows()
        {
            // Each flag is expected to accept only its own rows' extensions, whole: "pr", "sm" and
            // "wg" are parts of accepted ones and must fail.
            Assert.True(PdmFileTypeHelper.VerificatSupportSign("prt"));
            Assert.False(PdmFileTypeHelper.VerificatSupportSign("dwg"));
            Assert.False(PdmFileTypeHelper.VerificatSupportSign("pr"));
            Assert.True(PdmFileTypeHelper.VerificatSupportExtract("asm"));
            Assert.False(PdmFileTypeHelper.VerificatSupportExtract("dwg"));
            Assert.False(PdmFileTypeHelper.VerificatSupportExtract("sm"));
            Assert.True(PdmFileTypeHelper.VerificatSupportWrite("dwg"));
            Assert.False(PdmFileTypeHelper.VerificatSupportWrite("prt"));
            Assert.False(PdmFileTypeHelper.VerificatSupportWrite("wg"));
        }

        [Fact]
        public void GetLocation_FolderTree()
        {
            // ServerStore.Locate sets *path on the top node of each chain, so the assertion reads
            // it off the returned root F1.
            BritezaGraphNode node = PdmLocationHelper.GetLocation(Get("PdmDocumentRev", "D1"));
            Assert.Equal("F1,F2,D1", Ids(node.GetAllNodes()));
            Assert.Equal("\\Root\\Parts", node.entity.GetPropVal("*path"));

            // A SysFileTypeCfg has no folder location. It is expected to throw at
            // GLOBAL_OPEN_INFO, or to give null when _bThrowError is false; a null object throws
            // as well.
            BritezaObject jobjCfg = Get("SysFileTypeCfg", "FT1");
            Assert.Equal(emErrorCodeLevel.GLOBAL_OPEN_INFO,
                Assert.Throws<ITMException>(() => PdmLocationHelper.GetLocation(jobjCfg)).errorLevel);
            Assert.Null(PdmLocationHelper.GetLocation(jobjCfg, _bThrowError: false));
            Assert.Throws<ITMException>(() => PdmLocationHelper.GetLocation(null));
        }

        [Fact]
        public void GetLocation_ProductTree()
        {
            // With the product-tree flag, PT1 is expected to locate as PC1 above P1 above PT1.
            BritezaGraphNode node = PdmLocationHelper.GetLocation(Get("PlmPart", "PT1"), null, true);
            Assert.Equal("PC1,P1,PT1", Ids(node.GetAllNodes()));

            // 不在产品树中的文档：回退到目录树，所属及参照文件夹各一条链
            node = PdmLocationHelper.GetLocation(Get("PdmDocumentRev", "D1"), null, true, true, true);
            // D1 belongs to no product, so ServerStore.LocateInProduct returns a lone D1 node. The
            // folder chains are expected below it, the owning one first.
            Assert.Equal("D1", node.entity.id);
            Assert.Equal(new[] { "\\Root\\Parts", "\\Root\\Shared" }, node.children.Select(n => n.entity.GetPropVal("*path")));
            Assert.Equal(new[] { "0", "1" }, node.children.Select(n => n.entity.GetPropVal("*reference")));
        }

        [Fact]
        public void GetLocationForShow_Messages()
        {
            string strHide, strIsolate, strRef;
            // W1 is expected to locate to F1. D2, which has no folder chain, is reported in
            // strHide as its name, then "[key:", GetKeyString's "PdmDocumentRev:D2", "]" and a
            // CRLF.
            IList<BritezaGraphNode> lstNode = PdmLocationHelper.GetLocationForShow(
                new List<BritezaObject> { Get("PdmDocumentRev", "D2"), Get("PdmDrawingRev", "W1") },
                false, false, out strHide, out strIsolate, out strRef);
            Assert.Equal("F1", Ids(lstNode));
            Assert.Equal("loose.doc:[key:PdmDocumentRev:D2]\r\n", strHide);

            // With the trailing flags true, true, false, the same D2 is expected in strIsolate
            // instead, and no node comes back.
            lstNode = PdmLocationHelper.GetLocationForShow(new List<BritezaObject> { Get("PdmDocumentRev", "D2") },
                false, false, out strHide, out strIsolate, out strRef, null, true, true, false);
            Assert.Empty(lstNode);
            Assert.Equal("loose.doc:[key:PdmDocumentRev:D2]\r\n", strIsolate);

            List<BritezaObject> lstRef = new List<BritezaObject> { Get("PdmDocumentRev", "D1") };
            // Only D1's owning chain is expected back, with its reference folder named by path in
            // strRef. Setting the second flag to true returns both chains.
            lstNode = PdmLocationHelper.GetLocationForShow(lstRef, false, false, out strHide, out strIsolate, out strRef, null, true, true, true);
            Assert.Equal("\\Root\\Parts", lstNode.Single().entity.GetPropVal("*path"));
            Assert.Equal("\\Root\\Shared\r\n", strRef);

            lstNode = PdmLocationHelper.GetLocationForShow(lstRef, false, true, out strHide, out strIsolate, out strRef, null, true, true, true);
            Assert.Equal(2, lstNode.Count);
        }

        [Fact]
        public void DoLocation_HandsFirstLocationToEvent()
        {
            // Without a bound handler, DoExternExe is expected to stop at GLOBAL_RESULT_EXIT. With
            // one, the handler gets a node list holding F1, F2 and D1 in that order.
            PdmExternExe_DoLocation exe = new PdmExternExe_DoLocation();
            Assert.Equal(emErrorCodeLevel.GLOBAL_RESULT_EXIT,
                Assert.Throws<ITMException>(() => exe.DoExternExe(Get("PdmDocumentRev", "D1"))).errorLevel);

            object objGot = null;
            exe.Briteza_EventExternExe += o => objGot = o;
            exe.DoExternExe(Get("PdmDocumentRev", "D1"));
            Assert.Equal("F1,F2,D1", Ids((IList<BritezaGraphNode>)objGot));

            // A plain string in place of an object also stops at exit level. D2, which has no
            // folder, gives a warning whose message says it may be an isolated file.
            Assert.Equal(emErrorCodeLevel.GLOBAL_RESULT_EXIT, Assert.Throws<ITMException>(() => exe.DoExternExe("D1")).errorLevel);
            ITMException ex = Assert.Throws<ITMException>(() => exe.DoExternExe(Get("PdmDocumentRev", "D2")));
            Assert.Equal(emErrorCodeLevel.GLOBAL_OPEN_WARN, ex.errorLevel);
            Assert.Contains("可能是孤立文件", ex.Message);
        }

        [Fact]
        public void GetMapInnerNameValue_MapsListTypedProperties()
        {
            MetaClass metaClass = new MetaClass();
            // Only Material is expected in the map: Colour's lookup has no rows, and Name is type
            // "1", not the list type "11". Keys come out lower-cased, and each lookup index, as a
            // string, maps to its value.
            metaClass.properties.Add(new MetaProperty() { internalName = "Material", dataType = new MetaDataType() { type = "11", refClassType = "Material" } });
            metaClass.properties.Add(new MetaProperty() { internalName = "Colour", dataType = new MetaDataType() { type = "11", refClassType = "NoItems" } });
            metaClass.properties.Add(new MetaProperty() { internalName = "Name", dataType = new MetaDataType() { type = "1", refClassType = "Material" } });

            Dictionary<string, Dictionary<string, string>> dicMap = PdmMetaLookupConvertMap.GetMapInnerNameValue(metaClass);

            Assert.Equal(new[] { "material" }, dicMap.Keys);
            Assert.Equal("Steel", dicMap["material"]["1"]);
            Assert.Equal("Aluminium", dicMap["material"]["2"]);
        }
    }
}
