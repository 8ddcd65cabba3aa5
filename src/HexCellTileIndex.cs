/*
 * Per-side values summed into a cell's tile index, one decimal digit per neighbour slot. A sum
 * such as 1001 (Up plus Down) therefore never carries and formats as six digits.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class HexCellTileIndex
    {
        public static int kIndex_Up = 1;
        public static int kIndex_RightUp = 10;
        public static int kIndex_RightDown = 100;
        public static int kIndex_Down = 1000;
        public static int kIndex_LeftDown = 10000;
        public static int kIndex_LeftUp = 100000;

        public static List<int> IndicesWithMultipleSprites = new List<int>
    {
        11011,
        101101,
        110110,
    };
    }
}
