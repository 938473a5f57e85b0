namespace VisualBrarotra{
    // One round of a replay, as LoadRound reads it. X is a row and Y a column.
    public class GameData
    {
        public int Round;
        public int RowCnt;
        public int ColCnt;
        public int initGhost0X;
        public int initGhost0Y;
        public int initGhost1X;
        public int initGhost1Y;
        public int Ghost0X;
        public int Ghost0Y;
        public int Ghost1X;
        public int Ghost1Y;
        public int Player0X;
        public int Player0Y;
        public int Player1X;
        public int Player1Y;
        public int Player0Score;
        public int Player1Score;
        public int Player0Status;
        public int Player1Status;
        public string[] Map;
    }
}
