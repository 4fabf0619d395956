using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Brasanor.Zalvinia.Forms.Component.Control;
using Brasanor.Zalvinia.Forms.Component.Data;
using Brasanor.Zalvinia.Forms.Component.Security.MD5;
using Brasanor.Zalvinia.Forms.Component.Security.Rijndae;
using Xunit;

namespace SupportWareII.Tests
{
    public class ComponentLibraryTests
    {
        /// <summary>マゼンタで塗ったビットマップにコントロールを描く</summary>
        static Bitmap Render(Control oControl)
        {
            // The magenta fill marks every pixel the control leaves unpainted, so those pixels
            // never match a color the control draws.
            var oBitmap = new Bitmap(oControl.Width, oControl.Height);
            using (var g = Graphics.FromImage(oBitmap))
            {
                g.Clear(Color.Magenta);
            }
            oControl.DrawToBitmap(oBitmap, new Rectangle(Point.Empty, oControl.Size));
            return oBitmap;
        }

        /// <summary>
        /// Both bitmaps must be at least a's size, or GetPixel throws; callers always pass two
        /// renders of the same control.
        /// </summary>
        static int CountDifferent(Bitmap a, Bitmap b)
        {
            int iCount = 0;
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) iCount++;
            return iCount;
        }

        [Fact]
        public void MenuButtonAndTitlePanelDrawThemselves()
        {
            using (var oButton = new MenuButton { Size = new Size(120, 40), BackColor = Color.Navy, ForeColor = Color.White })
            using (var oPanel = new TitlePanel { Size = new Size(160, 60), BackColor = Color.DarkGreen, ForeColor = Color.Yellow })
            using (var oTinyPanel = new TitlePanel { Size = new Size(4, 40), BackColor = Color.DarkGreen })
            {
                var oBlank = Render(oButton);
                Color c = oBlank.GetPixel(10, 30);
                // Only the order of the channels is asserted (blue dominant, from Navy), so the
                // exact shade drawn at (10, 30) is left open.
                Assert.True(c.B > 100 && c.R < c.B && c.G < c.B, c.ToString());
                oButton.Text = "Menu";
                // Drawing the text must change more than 20 pixels, which rules out a render that
                // ignores Text.
                Assert.True(CountDifferent(oBlank, Render(oButton)) > 20);

                // 描いたあとに Paint イベントも上がる
                int iPainted = 0;
                oPanel.Paint += (s, e) => iPainted++;
                oBlank = Render(oPanel);
                // DrawToBitmap raises Paint exactly once per render.
                Assert.Equal(1, iPainted);
                c = oBlank.GetPixel(4, 4);
                Assert.True(c.G > c.R && c.G > c.B, c.ToString());
                // The bottom-right is brighter than the top-left sample, so the panel is not one
                // flat fill.
                Assert.True(oBlank.GetPixel(150, 50).GetBrightness() > c.GetBrightness());
                oPanel.TitleText = "Title";
                Assert.True(CountDifferent(oBlank, Render(oPanel)) > 20);
                // 枠を除くと空になる小さなパネルも例外なく描ける
                Render(oTinyPanel).Dispose();
            }
        }

        [Fact]
        public void ShownMenuButtonKeepsItsRoundedRegion()
        {
            using (var oForm = new Form())
            {
                var oButton = new MenuButton { Size = new Size(120, 40), Text = "Menu" };
                oForm.Controls.Add(oButton);
                oForm.Show();
                using (var g = oButton.CreateGraphics())
                {
                    // The region is checked after Show, once the handle exists. IsEmpty needs a
                    // Graphics from that control.
                    Assert.False(oButton.Region.IsEmpty(g));
                }
                Assert.True(oButton.Region.IsVisible(60, 20));
                // The centre (60, 20) is inside the region and the corner (0, 0) is cut off by the
                // rounding.
                Assert.False(oButton.Region.IsVisible(0, 0));
            }
        }

        [Fact]
        public void DataTableSavesAndLoadsCsv()
        {
            string sPath = Path.GetTempFileName();
            try
            {
                var oTable = new DataTableExZalvinia("t");
                oTable.Columns.Add("名前");
                oTable.Columns.Add("値");
                oTable.Rows.Add("粗さ", "1.5");
                oTable.Rows.Add("うねり", "2");
                oTable.SaveCsv(sPath);
                // Code page 932 is Shift-JIS. Every row, including the last, ends in CRLF.
                Assert.Equal("名前,値\r\n粗さ,1.5\r\nうねり,2\r\n", File.ReadAllText(sPath, Encoding.GetEncoding(932)));

                var oLoaded = new DataTableExZalvinia();
                oLoaded.LoadCsv(sPath);
                Assert.Equal(new[] { "名前", "値" }, oLoaded.Columns.Cast<System.Data.DataColumn>().Select(o => o.ColumnName));
                Assert.Equal("うねり", oLoaded.Rows[1]["名前"]);

                oTable.SaveCsv(sPath, "# end", ';');
                // The footer follows the last CRLF with no line break of its own, and the ';'
                // separator applies to the header too.
                Assert.Equal("名前;値\r\n粗さ;1.5\r\nうねり;2\r\n# end", File.ReadAllText(sPath, Encoding.GetEncoding(932)));

                // 区切り文字・引用符・改行を含む値は引用符で囲まれ、読み返すと同じ値になる
                oTable.Rows.Add("Ra,Rz", "5\" \"max\"\r\n2行目");
                oTable.SaveCsv(sPath);
                // Embedded quotes are doubled, and the CRLF inside the value stays within the
                // quoted field.
                Assert.Equal("名前,値\r\n粗さ,1.5\r\nうねり,2\r\n\"Ra,Rz\",\"5\"\" \"\"max\"\"\r\n2行目\"\r\n", File.ReadAllText(sPath, Encoding.GetEncoding(932)));
                oLoaded = new DataTableExZalvinia();
                oLoaded.LoadCsv(sPath);
                // The quoted CRLF does not start a new row, so three rows come back.
                Assert.Equal(3, oLoaded.Rows.Count);
                Assert.Equal(new object[] { "Ra,Rz", "5\" \"max\"\r\n2行目" }, oLoaded.Rows[2].ItemArray);
            }
            finally
            {
                File.Delete(sPath);
            }
        }

        [Fact]
        public void Md5HashMatchesTheFramework()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Cript.MD5Hash("abc"));
            using (var oMd5 = MD5.Create())
            {
                // The expected form is lowercase two-digit hex per byte with no separators.
                string sExpected = string.Concat(oMd5.ComputeHash(Encoding.ASCII.GetBytes("SupportWare II")).Select(b => b.ToString("x2")));
                Assert.Equal(sExpected, Md5Cript.MD5Hash("SupportWare II"));
                // ASCII 以外の文字も UTF-8 のバイトで数える (別の文字は別のハッシュ)
                Assert.Equal(string.Concat(oMd5.ComputeHash(Encoding.UTF8.GetBytes("粗さ")).Select(b => b.ToString("x2"))), Md5Cript.MD5Hash("粗さ"));
            }
        }

        [Fact]
        public void RijndaelRoundTripsAndRejectsAWrongPassword()
        {
            string sCipher = RijndaeCript.Encryption("測定データ 123", "password");
            Assert.NotEqual("測定データ 123", sCipher);
            Assert.Equal("測定データ 123", RijndaeCript.Decyption(sCipher, "password"));
            // A wrong password must throw, not return garbage text. ThrowsAny also accepts
            // subclasses.
            Assert.ThrowsAny<CryptographicException>(() => RijndaeCript.Decyption(sCipher, "wrong"));
        }
    }
}
