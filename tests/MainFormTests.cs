/*
 * Runs the main window on the shared replay and checks that its status panel ends up exactly as
 * DrawResult draws the last round at 200×400. The expected image is drawn off-screen first. The
 * window then pumps messages so the timer can tick, and the panel is captured until it matches.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VisualBrarotra{
    public class MainFormTests
    {
        [Fact]
        public void MainFormPlaysTheReplayToTheResult()
        {
            Brarotra brarotra = new Brarotra();
            GameData[] rounds = brarotra.LoadRound(BrarotraTests.Replay);
            Bitmap result = new Bitmap(200, 400);
            using (Graphics g = Graphics.FromImage(result))
                brarotra.DrawResult(rounds[rounds.Length - 1], g, 200, 400, "Alice", "Bob");
            using (MainForm form = new MainForm(BrarotraTests.Replay, "Alice", "Bob"))
            {
                form.Show();
                Control status = form.Controls.Cast<Control>().Single(c => c.Dock == DockStyle.Right);
                Bitmap shown = new Bitmap(status.Width, status.Height);
                // Polls every 50 ms for up to 20 s, far beyond the four 300 ms ticks that five
                // rounds need. DoEvents lets the timer ticks and paints run on this thread.
                for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end; Thread.Sleep(50))
                {
                    Application.DoEvents();
                    status.DrawToBitmap(shown, new Rectangle(0, 0, shown.Width, shown.Height));
                    if (BrarotraTests.Same(result, shown))
                        break;
                }
                // The 800×400 client with a 200-wide right-docked panel yields 200×400.
                Assert.Equal(new Size(200, 400), status.Size);
                Assert.True(BrarotraTests.Same(result, shown));
            }
        }
    }
}
