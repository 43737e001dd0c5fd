/*
 * Sends DrawFreehand and InputText calls that name an app, then compares the printed lines that
 * start with an app name against the expected ones. All other output lines are messages to the
 * movie and are skipped. Node repeats the placement arithmetic for each expected point, so the
 * expectations follow the size of the current screen. A last test checks the replies when no ink
 * recognizer or app is present.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using f_in_box__lib;
using Lorvator.WizTeach.FlashBox;
using Xunit;

namespace Lorvator.WizTeach.Tests
{
    [Collection("Machine")]
    public class OfficeTests
    {
        /// <summary>What the Office stand-in printed: the lines that are not messages to the movie</summary>
        private static string[] Printed(Player pPlayer)
        {
            // Keeps only lines beginning with "Word ", "PowerPoint " or "Excel ".
            return pPlayer.Output.Split('\n').Where(l => l.StartsWith("Word ") || l.StartsWith("PowerPoint ") || l.StartsWith("Excel ")).ToArray();
        }

        /// <summary>The movie's DrawFreehand: red line of weight 2 and alpha 0.75, moved by 12.5,-8, at dpi 1.25</summary>
        private static void Draw(frmFlashBox pBox, string pApp, string pPoints)
        {
            CommandTests.Call(pBox, "DrawFreehand", pApp, pPoints, "12.5", "-8", "#FF0000", "2", "0.75", "#000000", "0", "1.25");
        }

        /// <summary>A point as the apps' DrawFreehand place it: the 550x400 movie centred on the screen, the
        /// adjustments, the window at the screen's origin (- 0), dpi, zoom 100 (these values are exact in float and
        /// double alike, as the apps mix them)</summary>
        private static string Node(double pX, double pY)
        {
            // The movie-centring offset uses integer division, so an odd remainder is dropped. On
            // a 1920x1080 screen, f1 = 685 + 12.5 = 697.5 and f2 = 340 - 8 = 332. The point
            // (100,100) then becomes 1.25 × 797.5 and 1.25 × 432, printed " 996.875,540".
            // InvariantCulture keeps the decimal point a dot.
            Rectangle screen = Global.currentScreen.Bounds;
            double f1 = ((screen.Width - 550) / 2) + 12.5 - 0;
            double f2 = ((screen.Height - 400) / 2) + -8 - 0;
            return string.Format(CultureInfo.InvariantCulture, " {0},{1}", (float)((100 * 1.25f * (pX + f1)) / 100), (float)((100 * 1.25f * (pY + f2)) / 100));
        }

        [Fact]
        public void WordFreehandKeepsTheFirstPointThenCornersFromTheFourthOrTheThird()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                // Five points should keep the first point, then the fourth and fifth. Three points
                // should keep the first and the third.
                Draw(box, "Word", "100,100,150,120,200,140,250,160,300,180");
                Draw(box, "Word", "100,100,150,120,200,140");

                // The expected weight 2.5 matches weight 2 times dpi 1.25, and the transparency
                // 0.25 matches 1 minus alpha 0.75.
                string line = "Word Line ForeColor.RGB=255 Weight=2.5 Transparency=0.25";
                Assert.Equal(new[]
                {
                    "Word freeform" + Node(100, 100) + Node(250, 160) + Node(300, 180), line,
                    "Word freeform" + Node(100, 100) + Node(200, 140), line
                }, Printed(player));
            }
        }

        [Fact]
        public void ExcelAndPowerPointFreehandKeepEveryPoint()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                Draw(box, "Excel", "100,100,150,120,200,140,250,160,300,180");
                Draw(box, "PowerPoint", "100,100,150,120,200,140,250,160,300,180");

                // Every one of the five points is expected for both apps, in the order sent.
                string nodes = " freeform" + Node(100, 100) + Node(150, 120) + Node(200, 140) + Node(250, 160) + Node(300, 180);
                string line = " Line ForeColor.RGB=255 Weight=2.5 Transparency=0.25";
                Assert.Equal(new[] { "Excel" + nodes, "Excel" + line, "PowerPoint" + nodes, "PowerPoint" + line }, Printed(player));
            }
        }

        [Fact]
        public void TextGoesWhereEachAppTypesIt()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                CommandTests.Call(box, "InputText", "Word", "Hello");
                CommandTests.Call(box, "InputText", "PowerPoint", "Hello");
                CommandTests.Call(box, "InputText", "Excel", "Hello");

                // The "Word" and "PowerPoint" lines end in a space after the text, but the "Excel"
                // line does not.
                Assert.Equal(new[] { "Word TypeText Hello ", "PowerPoint TextRange.Text Hello ", "Excel Range.Value Hello" }, Printed(player));
            }
        }

        [Fact]
        public void NoRecognizerAndNoOfficeHere()
        {
            using (Player player = new Player())
            using (frmFlashBox box = new frmFlashBox(new AxCode()))
            {
                // Two stroke point lists are sent. The reply is the recognition failure text, and
                // both availability checks answer the string "false".
                Assert.Equal("Recognition Failed. Warnings:\n\nNoMatchingInkRecognizerFound", CommandTests.Call(box, "ReadFromPoints", "10,10,20,20,30,30", "40,10,40,30"));
                Assert.Equal("false", CommandTests.Call(box, "DoesRecognizerExist", "en-US"));
                Assert.Equal("false", CommandTests.Call(box, "OfficeAvailable", "Word"));
            }
        }
    }
}
