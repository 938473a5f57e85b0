/*
 * Checks Brarotra against a replay file and against small hand-built boards drawn into bitmaps.
 * Board lays out 2 rows by 8 columns in 320×80 pixels, so each cell is 40 pixels square. The tests
 * read pixels back at cell centres or just inside a cell corner, so a colour shows both which cell
 * was painted and how much of it. Same and Has compare or search whole bitmaps, and MainFormTests
 * also uses Same.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace VisualBrarotra{
    public class BrarotraTests
    {
        /// <summary>
        /// The replay is read from the test assembly's own folder, so replay.txt must be copied to
        /// the build output; MainFormTests loads the same file.
        /// </summary>
        public static string Replay = Path.Combine(Path.GetDirectoryName(typeof(BrarotraTests).Assembly.Location), "replay.txt");

        [Fact]
        public void LoadRoundReadsEveryRoundOfTheReplay()
        {
            GameData[] rounds = new Brarotra().LoadRound(Replay);
            Assert.Equal(5, rounds.Length);
            GameData second = rounds[1];
            Assert.Equal(new[] { 2, 6, 10 }, new[] { second.Round, second.RowCnt, second.ColCnt });
            Assert.Equal(new[] { 2, 4, 2, 5 }, new[] { second.initGhost0X, second.initGhost0Y, second.initGhost1X, second.initGhost1Y });
            Assert.Equal(new[] { 1, 4, 3, 5 }, new[] { second.Ghost0X, second.Ghost0Y, second.Ghost1X, second.Ghost1Y });
            Assert.Equal(new[] { 3, 1, 3, 8 }, new[] { second.Player0X, second.Player0Y, second.Player1X, second.Player1Y });
            Assert.Equal(new[] { 10, 10, 0, 1 }, new[] { second.Player0Score, second.Player1Score, second.Player0Status, second.Player1Status });
            Assert.Equal(6, second.Map.Length);
            Assert.Equal("#..oooo..#", second.Map[3]);
            GameData last = rounds[4];
            Assert.Equal(new[] { 5, 1, 1, 4, 3 }, new[] { last.Round, last.Ghost0X, last.Ghost0Y, last.Player0X, last.Player0Y });
            Assert.Equal(new[] { 70, 20, 1, -1 }, new[] { last.Player0Score, last.Player1Score, last.Player0Status, last.Player1Status });
            Assert.Equal("##########", last.Map[5]);
        }

        // A board of 2 rows and 8 columns in cells of 40 pixels: the players stand at row 1,
        // columns 3 and 4, the ghosts at columns 6 and 7.
        private static GameData Board(int status0, int status1)
        {
            return new GameData { RowCnt = 2, ColCnt = 8, Map = new[] { "#Oo.....", "........" },
                Player0X = 1, Player0Y = 3, Player1X = 1, Player1Y = 4, Ghost0X = 1, Ghost0Y = 6, Ghost1X = 1, Ghost1Y = 7,
                Player0Status = status0, Player1Status = status1 };
        }

        private static Bitmap DrawMap(GameData gameData)
        {
            Bitmap bitmap = new Bitmap(320, 80);
            using (Graphics g = Graphics.FromImage(bitmap))
                Assert.True(new Brarotra().DrawMap(gameData, g, 320, 80));
            return bitmap;
        }

        private static void AssertColor(Color expected, Bitmap bitmap, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void DrawMapDrawsEachKindOfCell()
        {
            Bitmap bitmap = DrawMap(Board(-1, -1));
            // In row 0, (20,20) is the '#' cell, (60,20) and (100,20) are 'O' and 'o', which are
            // both yellow, and (140,20) is '.', which is black. The ghosts sit in row 1 at columns
            // 6 and 7.
            AssertColor(Color.FromArgb(103, 132, 156), bitmap, 20, 20);
            AssertColor(Color.Yellow, bitmap, 60, 20);
            AssertColor(Color.Yellow, bitmap, 100, 20);
            AssertColor(Color.Black, bitmap, 140, 20);
            AssertColor(Color.Red, bitmap, 260, 60);
            AssertColor(Color.Green, bitmap, 300, 60);
        }

        /// <summary>
        /// Reads player 0's centre (140,60), player 1's centre (180,60) and a point 2 pixels inside
        /// player 0's top-left corner (122,42). At status 0 the centre is coloured but the corner
        /// is black, and at -1 the whole cell stays black.
        /// </summary>
        [Theory]
        [InlineData(2, "White", "White", "White")]
        [InlineData(1, "Blue", "Orange", "Blue")]
        [InlineData(0, "Blue", "Orange", "Black")]
        [InlineData(-1, "Black", "Black", "Black")]
        public void DrawMapDrawsPlayersByStatus(int status, string centre0, string centre1, string corner0)
        {
            Bitmap bitmap = DrawMap(Board(status, status));
            AssertColor(Color.FromName(centre0), bitmap, 140, 60);
            AssertColor(Color.FromName(centre1), bitmap, 180, 60);
            AssertColor(Color.FromName(corner0), bitmap, 122, 42);
        }

        [Fact]
        public void DrawMapDrawsAGhostOverAPlayer()
        {
            GameData gameData = Board(1, 1);
            // With ghost 0 on player 0's cell, the centre turns red while a pixel just inside the
            // corner stays blue. So the ghost is drawn after the player and leaves its edge
            // showing.
            gameData.Ghost0Y = 3;
            Bitmap bitmap = DrawMap(gameData);
            AssertColor(Color.Red, bitmap, 140, 60);
            AssertColor(Color.Blue, bitmap, 121, 41);
        }

        [Fact]
        public void DrawMapFailsOnARowShorterThanColCnt()
        {
            GameData gameData = Board(1, 1);
            // A 4-character row against ColCnt 8 must make DrawMap return false instead of
            // throwing.
            gameData.Map[1] = "....";
            using (Graphics g = Graphics.FromImage(new Bitmap(320, 80)))
                Assert.False(new Brarotra().DrawMap(gameData, g, 320, 80));
        }

        /// <summary>
        /// Compares every pixel of a with the same position in b, so b must be at least as large as
        /// a.
        /// </summary>
        public static bool Same(Bitmap a, Bitmap b)
        {
            for (int y = 0; y < a.Height; y++)
                for (int x = 0; x < a.Width; x++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }

        /// <summary>
        /// Searches rows from top up to, but not including, bottom across the full width for an
        /// exact ARGB match.
        /// </summary>
        private static bool Has(Bitmap bitmap, Color color, int top, int bottom)
        {
            for (int y = top; y < bottom; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DrawStatusAndDrawResultDrawBothPlayers(bool result)
        {
            Bitmap bitmap = new Bitmap(200, 420);
            using (Graphics g = Graphics.FromImage(bitmap))
                Assert.True(result ? new Brarotra().DrawResult(Board(1, 1), g, 200, 420, "Alice", "Bob")
                    : new Brarotra().DrawStatus(Board(1, 1), g, 200, 420, "Alice", "Bob"));
            // In a 420-pixel-high panel, blue appears only in the top 160 rows and orange in rows
            // 200 to 360. Red in the last 60 rows is expected only from DrawResult.
            Assert.True(Has(bitmap, Color.Blue, 0, 160));
            Assert.False(Has(bitmap, Color.Orange, 0, 160));
            Assert.True(Has(bitmap, Color.Orange, 200, 360));
            Assert.Equal(result, Has(bitmap, Color.Red, 360, 420));
        }

        [Theory]
        [InlineData(30, 20, "Player1 Win!")]
        [InlineData(20, 30, "Player2 Win!")]
        public void DrawResultNamesTheHigherScore(int score0, int score1, string winner)
        {
            GameData gameData = Board(1, 1);
            gameData.Player0Score = score0;
            gameData.Player1Score = score1;
            Bitmap drawn = new Bitmap(200, 60);
            using (Graphics g = Graphics.FromImage(drawn))
            {
                // Shifting up by 360 maps the bottom 60 rows of the 420-high status onto this
                // 60-row bitmap.
                g.TranslateTransform(0, -360);
                new Brarotra().DrawResult(gameData, g, 200, 420, "Alice", "Bob");
            }
            Bitmap expected = new Bitmap(200, 60);
            using (Graphics g = Graphics.FromImage(expected))
            {
                // The expected band is the grey background with the red winner line at its
                // top-left; the line names Player1 or Player2, not the given names.
                g.Clear(Color.FromArgb(240, 240, 240));
                g.DrawString(winner, new Font("Microsoft Yahei", 22), Brushes.Red, 0, 0);
            }
            Assert.True(Same(expected, drawn));
        }
    }
}
