/*
 * Represents one hexagon of the map and draws its tile. The tile index uses one decimal digit per
 * side to record which of the six neighbours has a different cell type, and SetCellTile turns the
 * type and index into a sprite name such as road001001. SetCellType recomputes the index and, when
 * it changes, asks the neighbours to recompute theirs. Neighbours come from HexGrid and must be
 * filled once by CalculateNeighbourCells before any recompute, because UpdateCellTile reads all
 * six slots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    public class HexCell : MonoBehaviour
    {
        /// <summary>
        /// The sprite drawn for this cell; its collection supplies the tile sprites.
        /// </summary>
        [SerializeField]
        tk2dBaseSprite spriteTile;
        [HideInInspector]
        public int row;
        [HideInInspector]
        public int column;

        /// <summary>
        /// Set directly through CellTileIndex, as HexGrid does from level data, or computed by
        /// UpdateCellTile.
        /// </summary>
        int cellTileIndex;
        public int CellTileIndex
        {
            get
            {
                return cellTileIndex;
            }
            // Redraws at once but neither recomputes the index nor touches neighbours.
            set
            {
                cellTileIndex = value;
                SetCellTile();
            }
        }

        int cellType;
        public int CellType
        {
            get
            {
                return cellType;
            }
            // Changes the type without redrawing; SetCellType is the path that redraws and spreads
            // to neighbours.
            set
            {
                cellType = value;
            }
        }

        /// <summary>
        /// Six slots in HexCellNeighbour order. A slot is null at the grid edge or where the level
        /// gave no cell.
        /// </summary>
        public List<HexCell> neighbourCells = new List<HexCell>();
        
        public List<HexCell> NeighbourCells
        {
            get
            {
                return neighbourCells;
            }
        }

        /// <summary>
        /// Appends, so a second call grows the list past six. Offsets follow the HexCellNeighbour
        /// order; for example, Up is row+1 and LeftUp is row+1, column-1.
        /// </summary>
        public void CalculateNeighbourCells()
        {
            neighbourCells.Add(HexGrid.I.GetCellByIndex(row + 1, column));
            neighbourCells.Add(HexGrid.I.GetCellByIndex(row, column + 1));
            neighbourCells.Add(HexGrid.I.GetCellByIndex(row - 1, column + 1 ));
            neighbourCells.Add(HexGrid.I.GetCellByIndex(row - 1, column));
            neighbourCells.Add(HexGrid.I.GetCellByIndex(row, column - 1));
            neighbourCells.Add(HexGrid.I.GetCellByIndex(row + 1, column - 1));
        }

       public void SetCellType(int val)
        {
            cellType = val;
            UpdateCellTile();
        }

        /// <summary>
        /// Example: if only the Up and Down neighbours differ in type, the index is 1 + 1000 = 1001
        /// and a road cell shows road001001. Null neighbours add nothing.
        /// </summary>
        void UpdateCellTile(HexCell excludeNeighbour = null)
        {
            int oldTileIndex = cellTileIndex;
            int newTileIndex = 0;

            if (neighbourCells[HexCellNeighbour.kNeighbour_Up] != null && neighbourCells[HexCellNeighbour.kNeighbour_Up].CellType != CellType)
            {
                newTileIndex += HexCellTileIndex.kIndex_Up;
            }

            if (neighbourCells[HexCellNeighbour.kNeighbour_RightUp] != null && neighbourCells[HexCellNeighbour.kNeighbour_RightUp].CellType != CellType)
            {
                newTileIndex += HexCellTileIndex.kIndex_RightUp;
            }

            if (neighbourCells[HexCellNeighbour.kNeighbour_RightDown] != null && neighbourCells[HexCellNeighbour.kNeighbour_RightDown].CellType != CellType)
            {
                newTileIndex += HexCellTileIndex.kIndex_RightDown;
            }

            if (neighbourCells[HexCellNeighbour.kNeighbour_Down] != null && neighbourCells[HexCellNeighbour.kNeighbour_Down].CellType != CellType)
            {
                newTileIndex += HexCellTileIndex.kIndex_Down;
            }

            if (neighbourCells[HexCellNeighbour.kNeighbour_LeftDown] != null && neighbourCells[HexCellNeighbour.kNeighbour_LeftDown].CellType != CellType)
            {
                newTileIndex += HexCellTileIndex.kIndex_LeftDown;
            }

            if (neighbourCells[HexCellNeighbour.kNeighbour_LeftUp] != null && neighbourCells[HexCellNeighbour.kNeighbour_LeftUp].CellType != CellType)
            {
                newTileIndex += HexCellTileIndex.kIndex_LeftUp;
            }

            cellTileIndex = newTileIndex;
            SetCellTile();

            // Neighbours recompute only when this index changed, and each one skips the cell that
            // called it. The indices depend only on neighbour types, which this spread does not
            // change.
            if (newTileIndex != oldTileIndex)
            {
                foreach (HexCell nCell in neighbourCells)
                {
                    if (nCell != null && nCell != excludeNeighbour)
                        nCell.UpdateCellTile(this);
                }
            }
        }

        void SetCellTile()
        {
            string tileName = string.Empty;

            // kCell_Grass has no case, so grass and any unlisted type get an empty name, which
            // hides the tile. D6 pads the index to six digits, so 1001 becomes 001001.
            switch (cellType)
            {
                case HexCellType.kCell_Road: tileName = "road" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Water: tileName = "water" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Ground: tileName = "ground" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Limestone: tileName = "limestone" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Grbase: tileName = "grbase" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Grsnow: tileName = "grsnow" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Riverbase: tileName = "riverbase" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Riverfrozen: tileName = "riverfrozen" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Rdbase: tileName = "rdbase" + cellTileIndex.ToString("D6"); break;
                case HexCellType.kCell_Rdfrozen: tileName = "rdfrozen" + cellTileIndex.ToString("D6"); break;
            }
            SetCellTileSprite(tileName);
        }

        private void SetCellTileSprite(string spriteName)
        {
            if (!string.IsNullOrEmpty(spriteName))
            {
                spriteTile.GetComponent<Renderer>().enabled = true;

                int foundSpriteId = -1;
                int searchSpriteId = spriteTile.Collection.GetSpriteIdByName(spriteName);
                // When a neighbour already shows the same sprite, the _2 variant is tried so that
                // adjacent tiles differ. During HexGrid.LoadData neighbours are not yet filled, so
                // this finds none and the plain sprite is used.
                bool alreadyHasSprites = 
                    neighbourCells.Any(a => a != null && a.spriteTile != null && a.spriteTile.spriteId == searchSpriteId);
                
                if(alreadyHasSprites)
                {
                    string duplicateSpriteName = spriteName + "_2";
                    foundSpriteId = spriteTile.Collection.GetSpriteIdByName(duplicateSpriteName);
                }

                // The plain name is used when no neighbour shared the sprite; otherwise the id
                // looked up for the _2 name is used.
                if(foundSpriteId!=-1) 
                {
                    spriteTile.SetSprite(foundSpriteId);
                }
                else
                {
                    spriteTile.SetSprite(spriteName);
                }
            }
            else
            {
                spriteTile.GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
