/*
 * Tests the Creo file picking and the file classification against empty files in a fresh temp
 * folder. xUnit makes a new FileTests per test, so each test gets its own folder, which the
 * constructor creates and Dispose deletes with its contents.
 */
using System;
using System.IO;
using Briteza.Base.Global;
using Briteza.Pdm.DataHandler;
using Xunit;

namespace Briteza.Pdm.DataHandler.Tests
{
    public class FileTests : IDisposable
    {
        private readonly string _strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(_strDir);
        }

        public void Dispose()
        {
            Directory.Delete(_strDir, true);
        }

        private string Touch(string _strName)
        {
            string strPath = Path.Combine(_strDir, _strName);
            File.WriteAllText(strPath, "");
            return strPath;
        }

        [Fact]
        public void GetLastFile_PicksHighestNumberedCopy()
        {
            // The revision must be compared as a number, since box.prt.10 must beat box.prt.3.
            // xbox.prt.20 must not count, though its name ends in box.prt.
            Touch("box.prt.1");
            Touch("box.prt.3");
            string strLast = Touch("box.prt.10");
            Touch("xbox.prt.20");

            Assert.Equal(strLast, CreoFileHelper.GetLastFile(Path.Combine(_strDir, "box.prt")));
            Assert.Equal("", CreoFileHelper.GetLastFile(""));
        }

        [Fact]
        public void GetLastModelFile_PicksNewestPartOrAssemblyBesideDrawing()
        {
            // With only the drawing present, the expected answer is "". After that, box.asm.2 is
            // expected over box.prt.1, the extension not mattering, while xbox.asm.9 is ignored
            // despite its higher number.
            string strDrw = Touch("box.drw.2");
            Assert.Equal("", CreoFileHelper.GetLastModelFile(strDrw));

            Touch("box.prt.1");
            string strAsm = Touch("box.asm.2");
            Touch("xbox.asm.9");
            Assert.Equal(strAsm, CreoFileHelper.GetLastModelFile(strDrw));
        }

        [Fact]
        public void PdmFileHelper_ClassifiesByRealExtension()
        {
            // An upper-case extension with a revision must still classify as a Creo drawing. A dwg
            // is expected to count as a 3D file but not as a 3D drawing.
            Assert.Equal(emBritezaFileType.CREO_DRAWING, PdmFileHelper.GetFileType("/w/box.DRW.4"));
            Assert.True(PdmFileHelper.Is3DFile("/w/box.drw.4"));
            Assert.True(PdmFileHelper.Is3DFile_Creo("/w/box.drw.4"));
            Assert.True(PdmFileHelper.IsFolderNameWithoutPoint("/w/box.drw.4"));
            Assert.True(PdmFileHelper.Is3DDrawing("/w/box.drw.4"));

            Assert.Equal(emBritezaFileType.SOLIDWORKS_PART, PdmFileHelper.GetFileType("/w/a.sldprt"));
            Assert.True(PdmFileHelper.Is3DFile("/w/a.sldprt"));
            Assert.False(PdmFileHelper.Is3DFile_Creo("/w/a.sldprt"));
            Assert.False(PdmFileHelper.Is3DDrawing("/w/a.sldprt"));

            Assert.True(PdmFileHelper.Is3DFile("/w/a.dwg"));
            Assert.False(PdmFileHelper.Is3DDrawing("/w/a.dwg"));

            Assert.False(PdmFileHelper.Is3DFile("/w/a.txt"));
            Assert.False(PdmFileHelper.IsFolderNameWithoutPoint("/w/a.txt"));
            Assert.False(PdmFileHelper.Is3DDrawing("/w/a.txt"));
        }
    }
}
