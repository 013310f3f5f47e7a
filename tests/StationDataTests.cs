/*
 * Checks FrmStationData.write, which turns a text list of stations into a GrADS station data file,
 * a ctl descriptor and a plotting script. Its return is the number of the first broken line (2 for
 * the line missing its value), -1 when no line holds data, and 0 on success, and only success
 * leaves output files.
 */
using System.IO;
using System.Text;
using Xunit;

namespace GsEditor.Tests
{
    public class StationDataTests : ProgramTest
    {
        [Fact]
        public void WritesStationFileCtlAndScriptOrStopsAtBrokenLine()
        {
            string bad = TestSupport.TempFile("bad.txt", "54511 116.47 39.80 12.5\n58367 121.45 31.40\n");
            string empty = TestSupport.TempFile("empty.txt", "\n  \n");
            // The good input mixes spaces and tabs, has a blank line, and lies in a subfolder so
            // paths with a directory are exercised.
            string good = TestSupport.TempFile("站点/obs.txt", "54511 116.47 39.80 12.5\n\n58367\t121.45\t31.40\t-3\n");
            // Old outputs are deleted so the Exists checks cannot pass or fail on files from an
            // earlier run.
            foreach (string ext in new[] { ".dat", ".ctl", ".gs" }) {
                File.Delete(bad + ext);
                File.Delete(empty + ext);
                File.Delete(good + ext);
            }
            using (FrmStationData page = new FrmStationData()) {
                Assert.Equal(2, page.write(bad, "t"));
                Assert.False(File.Exists(bad + ".dat") || File.Exists(bad + ".ctl") || File.Exists(bad + ".gs"));
                Assert.Equal(-1, page.write(empty, "t"));
                Assert.False(File.Exists(empty + ".dat") || File.Exists(empty + ".ctl") || File.Exists(empty + ".gs"));

                Assert.Equal(0, page.write(good, "观测"));
            }
            using (BinaryReader br = new BinaryReader(File.OpenRead(good + ".dat"))) {
                // two reports of header + one value, then the nlev 0 header
                Assert.Equal(2 * 32 + 28, br.BaseStream.Length);
                // The station id is padded with spaces to 8 characters, and latitude is written
                // before longitude.
                Assert.Equal("54511   ", new string(br.ReadChars(8)));
                Assert.Equal(39.80f, br.ReadSingle());
                Assert.Equal(116.47f, br.ReadSingle());
                Assert.Equal(0f, br.ReadSingle());
                Assert.Equal(1, br.ReadInt32());
                Assert.Equal(1, br.ReadInt32());
                Assert.Equal(12.5f, br.ReadSingle());
                // Byte 64 starts the closing header, and 20 skips the id and three floats to reach
                // its level count.
                br.BaseStream.Position = 64 + 20;
                Assert.Equal(0, br.ReadInt32());
            }
            string ctl = File.ReadAllText(good + ".ctl", Encoding.Default);
            // The caret makes GrADS look for the data file beside the ctl file.
            Assert.Contains("dset ^obs.txt.dat", ctl);
            Assert.Contains("dtype station", ctl);
            Assert.Contains("stnmap ^obs.txt.map", ctl);
            Assert.Contains("tdef 1 ", ctl);
            Assert.Contains("vars 1\r\nval 0 99", ctl);
            // no byte-order mark: GrADS would read it as the script's first characters
            Assert.Equal((byte)'\'', File.ReadAllBytes(good + ".gs")[0]);
            string gs = File.ReadAllText(good + ".gs", Encoding.Default);
            Assert.Contains("'open " + good + ".ctl'", gs);
            // Bounds are the station extremes widened by one degree: longitudes 116.47 and 121.45
            // give 115.47 and 122.45, and latitudes 31.40 and 39.80 give 30.4 and 40.8.
            Assert.Contains("'set lon 115.47 122.45'", gs);
            Assert.Contains("'set lat 30.4 40.8'", gs);
            Assert.Contains("'draw title 观测'", gs);
            Assert.Contains("'printim " + good + ".png'", gs);
        }
    }
}
