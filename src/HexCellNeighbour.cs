/*
 * Slot numbers in a cell's neighbourCells list, running clockwise from Up in the order
 * CalculateNeighbourCells adds them, with six slots in all.
 */
namespace TimeManagerEngine
{
    public class HexCellNeighbour
    {
        public static int kNeighbour_Up = 0;
        public static int kNeighbour_RightUp = 1;
        public static int kNeighbour_RightDown = 2;
        public static int kNeighbour_Down = 3;
        public static int kNeighbour_LeftDown = 4;
        public static int kNeighbour_LeftUp = 5;

        public static int kNeighbourNum = 6;
    }
}
