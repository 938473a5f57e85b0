/*
 * Reads a text log of game rounds into GameData snapshots and draws them with GDI+: a map view, a
 * status panel, and a final result panel. LoadRound turns the whole file into an array with one
 * snapshot per round. The caller then passes any one snapshot to DrawMap, DrawStatus or DrawResult
 * with the Graphics it wants painted. Brushes, pens, fonts and sprite images are created once per
 * instance and reused by every draw call.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;

namespace VisualBrarotra{
    public class Brarotra
    {
        private Font font = new Font("Microsoft Yahei", 22);
        private Font numfont = new Font("Microsoft Yahei", 14);
        private SolidBrush redBrush = new SolidBrush(Color.Red);
        private SolidBrush whiteBrush = new SolidBrush(Color.White);
        private SolidBrush yellowBrush = new SolidBrush(Color.Yellow);
        private SolidBrush blueBrush = new SolidBrush(Color.Blue);
        private SolidBrush orangeBrush = new SolidBrush(Color.Orange);
        /// <summary>
        /// Fill colour for '#' cells in the map.
        /// </summary>
        private SolidBrush wallBrush = new SolidBrush(Color.FromArgb(103, 132, 156));
        private Pen blackPen = new Pen(Color.Black);
        private Pen whitePen = new Pen(Color.White);
        private Pen yellowPen = new Pen(Color.Yellow);
        private Pen gridPen = new Pen(Color.Black, 2);
        private Font statusFont;

        /// <summary>
        /// Sprites loaded from the project resources: one per ghost, one per player, and a shared
        /// enhanced sprite that DrawMap uses for either player when that player's status is
        /// positive and even.
        /// </summary>
        private Image ghost0Image = VisualBrarotra.Properties.Resources.ghost0;
        private Image ghost1Image = VisualBrarotra.Properties.Resources.ghost1;
        private Image player0Image = VisualBrarotra.Properties.Resources.blue;
        private Image player1Image = VisualBrarotra.Properties.Resources.orange;
        private Image enhancedImage = VisualBrarotra.Properties.Resources.white;

        public Brarotra(){
        }
        /// <summary>
        /// Parses records until the file ends. Each record has a header line "round rows cols",
        /// then initial ghost positions, current ghost positions, player positions, scores and
        /// statuses, then RowCnt map lines. The file must hold at least one complete record,
        /// because a missing line leaves str null and the following Split throws.
        /// </summary>
        public GameData[] LoadRound(string Path)
        {
            using (StreamReader sr = new StreamReader(Path))
            {
                ArrayList roundList = new ArrayList();
                string str = sr.ReadLine();
                do
                {
                    GameData gameData = new GameData();
                    // Fields are split on single spaces, so two spaces in a row give an empty
                    // field and Convert.ToInt32 throws.
                    string[] strs = str.Split(' ');
                    gameData.Round = Convert.ToInt32(strs[0]);
                    gameData.RowCnt = Convert.ToInt32(strs[1]);
                    gameData.ColCnt = Convert.ToInt32(strs[2]);
                    str = sr.ReadLine();
                    strs = str.Split(' ');
                    gameData.initGhost0X = Convert.ToInt32(strs[0]);
                    gameData.initGhost0Y = Convert.ToInt32(strs[1]);
                    gameData.initGhost1X = Convert.ToInt32(strs[2]);
                    gameData.initGhost1Y = Convert.ToInt32(strs[3]);
                    str = sr.ReadLine();
                    strs = str.Split(' ');
                    // X is the row index and Y the column index; DrawMap places sprites
                    // horizontally by Y and vertically by X.
                    gameData.Ghost0X = Convert.ToInt32(strs[0]);
                    gameData.Ghost0Y = Convert.ToInt32(strs[1]);
                    gameData.Ghost1X = Convert.ToInt32(strs[2]);
                    gameData.Ghost1Y = Convert.ToInt32(strs[3]);
                    str = sr.ReadLine();
                    strs = str.Split(' ');
                    gameData.Player0X = Convert.ToInt32(strs[0]);
                    gameData.Player0Y = Convert.ToInt32(strs[1]);
                    gameData.Player1X = Convert.ToInt32(strs[2]);
                    gameData.Player1Y = Convert.ToInt32(strs[3]);
                    str = sr.ReadLine();
                    strs = str.Split(' ');
                    gameData.Player0Score = Convert.ToInt32(strs[0]);
                    gameData.Player1Score = Convert.ToInt32(strs[1]);
                    str = sr.ReadLine();
                    strs = str.Split(' ');
                    gameData.Player0Status = Convert.ToInt32(strs[0]);
                    gameData.Player1Status = Convert.ToInt32(strs[1]);
                    ArrayList smallMapList = new ArrayList();
                    for (int i = 0; i < gameData.RowCnt; i++)
                    {
                        str = sr.ReadLine();
                        smallMapList.Add(str);
                    }
                    // Each map string is one row, read in DrawMap as Map[row][col].
                    gameData.Map = (string[])smallMapList.ToArray(typeof(string));
                    roundList.Add(gameData);
                    // The first read skips the line that follows the map, and the second reads the
                    // next record's header, or null at end of file.
                    str = sr.ReadLine();
                    str = sr.ReadLine();
                } while (str != null && str.Length > 1);
                return (GameData[])roundList.ToArray(typeof(GameData));
            }
        }
        /// <summary>
        /// Scales the grid to fill the target area, so each cell is width/ColCnt by height/RowCnt
        /// pixels; with width 600 and 20 columns, scaleX is 30. Any exception, such as a map row
        /// shorter than ColCnt, makes it return false with the drawing left partly done.
        /// </summary>
        public bool DrawMap(GameData gameData, Graphics g, int width, int height)
        {
            try
            {
                g.Clear(Color.Black);
                int col = gameData.ColCnt;
                int row = gameData.RowCnt;
                float scaleX = (float)width / col;
                float scaleY = (float)height / row;
                for (int i = 0; i < row; i++)
                    for (int j = 0; j < col; j++)
                    {
                        // Characters other than 'O', 'o' and '#' leave the cell black, just like
                        // '.'.
                        switch (gameData.Map[i][j])
                        {
                            case '.':
                                break;
                            case 'O':
                                // A large dot fills 70% of the cell; the 0.15 offset on each side
                                // centres it. With scaleX 30 it is 21 px wide, starting 4.5 px
                                // into the cell.
                                g.FillEllipse(yellowBrush, scaleX * (j + 0.15f), scaleY * (i + 0.15f), scaleX * 0.70f, scaleY * 0.70f);
                                break;
                            case 'o':
                                // A small dot is a quarter of the cell, offset by 0.375 so that it
                                // is centred: 0.375 + 0.25/2 = 0.5.
                                g.FillEllipse(yellowBrush, scaleX * (j + 0.375f), scaleY * (i + 0.375f), scaleX / 4, scaleY / 4);
                                break;
                            case '#':
                                g.FillRectangle(wallBrush, scaleX * j, scaleY * i, scaleX, scaleY);
                                break;
                        }
                    }
                // A positive odd status draws the normal sprite over the full cell, and a positive
                // even status draws the enhanced sprite. A zero status draws the normal sprite
                // shrunk to 80% and inset by 10%. A negative status draws no sprite at all.
                if (gameData.Player0Status > 0)
                {
                    if (gameData.Player0Status % 2 == 0)
                        g.DrawImage(enhancedImage, scaleX * gameData.Player0Y, scaleY * gameData.Player0X, scaleX, scaleY);
                    else
                        g.DrawImage(player0Image, scaleX * gameData.Player0Y, scaleY * gameData.Player0X, scaleX, scaleY);
                }
                else if (gameData.Player0Status == 0) { 
                    g.DrawImage(player0Image, scaleX * (gameData.Player0Y + 0.1f), scaleY * (gameData.Player0X + 0.1f), scaleX * 0.8f, scaleY * 0.8f);
                }
                if (gameData.Player1Status > 0)
                {
                    if (gameData.Player1Status % 2 == 0)
                        g.DrawImage(enhancedImage, scaleX * gameData.Player1Y, scaleY * gameData.Player1X, scaleX, scaleY);
                    else
                        g.DrawImage(player1Image, scaleX * gameData.Player1Y, scaleY * gameData.Player1X, scaleX, scaleY);
                }
                else if (gameData.Player1Status == 0)
                {
                    g.DrawImage(player1Image, scaleX * (gameData.Player1Y + 0.1f), scaleY * (gameData.Player1X + 0.1f), scaleX * 0.8f, scaleY * 0.8f);
                }
                // Ghosts are drawn last, so they sit on top of players and dots. They are always
                // drawn, at 85% of the cell and inset by 7.5%.
                g.DrawImage(ghost0Image, scaleX * (gameData.Ghost0Y + 0.075f), scaleY * (gameData.Ghost0X + 0.075f), scaleX * 0.85f, scaleY * 0.85f);
                g.DrawImage(ghost1Image, scaleX * (gameData.Ghost1Y + 0.075f), scaleY * (gameData.Ghost1X + 0.075f), scaleX * 0.85f, scaleY * 0.85f);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Clears to light grey and writes the two players' blocks in fixed 40-pixel steps: P1 in
        /// blue at y 0 to 120, P2 in orange at y 200 to 320. The layout does not depend on the
        /// panel size. On any exception it returns false.
        /// </summary>
        public bool DrawStatus(GameData gameData, Graphics g, int width, int height, string player0, string player1)
        {
            try
            {
                g.Clear(Color.FromArgb(240, 240, 240));
                g.DrawString("P1", font, blueBrush, 0, 0);
                g.DrawString(player0, font, blueBrush, 0, 40);
                g.DrawString("Score " + gameData.Player0Score.ToString(), font, blueBrush, 0, 80);
                g.DrawString("Status " + gameData.Player0Status.ToString(), font, blueBrush, 0, 120);

                g.DrawString("P2", font, orangeBrush, 0, 200);
                g.DrawString(player1, font, orangeBrush, 0, 240);
                g.DrawString("Score " + gameData.Player1Score.ToString(), font, orangeBrush, 0, 280);
                g.DrawString("Status " + gameData.Player1Status.ToString(), font, orangeBrush, 0, 320);
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Draws the same layout as DrawStatus, then adds one red line at y 360 naming the winner
        /// by comparing the two scores.
        /// </summary>
        public bool DrawResult(GameData gameData, Graphics g, int width, int height, string player0, string player1)
        {
            try
            {
                g.Clear(Color.FromArgb(240, 240, 240));
                g.DrawString("P1", font, blueBrush, 0, 0);
                g.DrawString(player0, font, blueBrush, 0, 40);
                g.DrawString("Score " + gameData.Player0Score.ToString(), font, blueBrush, 0, 80);
                g.DrawString("Status " + gameData.Player0Status.ToString(), font, blueBrush, 0, 120);

                g.DrawString("P2", font, orangeBrush, 0, 200);
                g.DrawString(player1, font, orangeBrush, 0, 240);
                g.DrawString("Score " + gameData.Player1Score.ToString(), font, orangeBrush, 0, 280);
                g.DrawString("Status " + gameData.Player1Status.ToString(), font, orangeBrush, 0, 320);

                // Equal scores are a draw. P1/Player1 here is player0 in the data.
                if (gameData.Player0Score > gameData.Player1Score)
                    g.DrawString("Player1 Win!", font, redBrush, 0, 360);
                else if (gameData.Player0Score < gameData.Player1Score)
                    g.DrawString("Player2 Win!", font, redBrush, 0, 360);
                else
                    g.DrawString("Draw!", font, redBrush, 0, 360);
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
