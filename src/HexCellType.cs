/*
 * Integer cell types stored in HexCell.CellType and in level data. Type 0, grass, has no tile
 * sprite name, so grass cells are hidden, and HexGrid.ClearAll resets cells to it.
 */
namespace TimeManagerEngine
{
    public class HexCellType
    {
        public const int kCell_Grass = 0;
        public const int kCell_Road = 1;
        public const int kCell_Water = 2;
        public const int kCell_Ground = 3;
        public const int kCell_Limestone = 4;

        public const int kCell_Grbase = 5;
        public const int kCell_Grsnow = 6;
        public const int kCell_Riverbase = 7;
        public const int kCell_Riverfrozen = 8;
        public const int kCell_Rdbase = 9;
        public const int kCell_Rdfrozen = 10;

        public const int kCellTypesNum = 11;
    }
}
