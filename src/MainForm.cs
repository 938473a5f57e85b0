/*
 * Opens a replay file, taken from the first argument or picked in a dialog, and plays its rounds
 * on a 300 ms timer. Each tick advances the shared round index and repaints both panels. The map
 * panel draws the current round. The status panel draws the running status, then switches to the
 * result on the last round.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VisualBrarotra{
    // The main window: plays a replay round by round, the map on the left and the status on the
    // right, and ends on the result.
    public class MainForm : Form
    {
        private Brarotra brarotra = new Brarotra();
        private Panel map = new Panel();
        private Panel status = new Panel();
        private Timer timer = new Timer();
        private GameData[] rounds;
        private int round = 0;

        public MainForm(string path, string name1, string name2)
        {
            rounds = brarotra.LoadRound(path);
            Text = "VisualBrarotra";
            ClientSize = new Size(800, 400);
            map.Dock = DockStyle.Fill;
            status.Dock = DockStyle.Right;
            status.Width = 200;
            map.Paint += (s, e) => brarotra.DrawMap(rounds[round], e.Graphics, map.Width, map.Height);
            map.Resize += (s, e) => map.Invalidate();
            status.Paint += (s, e) =>
            {
                // Only the last round shows the result, so a replay with a single round shows the
                // result straight away.
                if (round < rounds.Length - 1)
                    brarotra.DrawStatus(rounds[round], e.Graphics, status.Width, status.Height, name1, name2);
                else
                    brarotra.DrawResult(rounds[round], e.Graphics, status.Width, status.Height, name1, name2);
            };
            Controls.Add(map);
            Controls.Add(status);
            timer.Interval = 300;
            timer.Tick += (s, e) =>
            {
                // Stopping once the index reaches the last round keeps rounds[round] in range for
                // every later paint. With 5 rounds, four ticks move it from 0 to 4, about 1.2 s.
                if (++round == rounds.Length - 1)
                    timer.Stop();
                map.Invalidate();
                status.Invalidate();
            };
            timer.Enabled = rounds.Length > 1;
        }

        [STAThread]
        static void Main(string[] args)
        {
            string path;
            if (args.Length > 0)
                path = args[0];
            else
            {
                OpenFileDialog dialog = new OpenFileDialog();
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                path = dialog.FileName;
            }
            // The second and third arguments name the two players and are blank when absent.
            Application.Run(new MainForm(path, args.Length > 1 ? args[1] : "", args.Length > 2 ? args[2] : ""));
        }
    }
}
