/*
 * Holds the map's hexagon cells in a rows-by-columns table and lays them out. LoadData builds the
 * table and spawns one cell per level record at a position derived from its row and column. It
 * computes every cell's neighbours once all cells exist, then centres the grid. GetCellByIndex
 * returns null off the table, which HexCell treats as a missing neighbour; ClearAll resets cells
 * in place, while RemoveGrid destroys them and empties the table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class HexGrid : wqLocalSingletonBehaviour<HexGrid>
    {
        [SerializeField]
        int rowsCount = 34;
        [SerializeField]
        int columnsCount = 45;

        /// <summary>
        /// Offsets per row and per column: the cell at row i, column j sits at i*rowsOffset +
        /// j*columnsOffset before centring.
        /// </summary>
        [SerializeField]
        Vector3 rowsOffset = new Vector3(18, 78, 0);
        [SerializeField]
        Vector3 columnsOffset = new Vector3(76, 24, 0);

        [SerializeField]
        HexCell cellPrefab;

        List<List<HexCell>> cells = new List<List<HexCell>>();

        /// <summary>
        /// Shared loop counters, reset by each loop that uses them.
        /// </summary>
        int i = 0;
        int j = 0;

        public void BuildGrid()
        {
        }

        void CalculateNeighbours()
        {
            for (i = 0; i < rowsCount; i++)
            {
                for (j = 0; j < columnsCount; j++)
                {
                    if (cells[i][j] != null)
                        cells[i][j].CalculateNeighbourCells();
                }
            }
        }

        /// <summary>
        /// Out-of-range indices give null rather than an exception, so edge cells simply get null
        /// neighbours.
        /// </summary>
        public HexCell GetCellByIndex(int row, int column)
        {
            if (row < 0 || row >= rowsCount || column < 0 || column >= columnsCount)
            {
                return null;
            }
            return cells[row][column];
        }

        public void RemoveGrid()
        {
            HexCell[] childsCells = gameObject.GetComponentsInChildren<HexCell>();
            for (i = 0; i < childsCells.Length; i++)
            {
                DestroyImmediate(childsCells[i].gameObject);
            }
            cells.Clear();
            // Puts the grid back at the origin in x and y, at the z depth LoadData also uses.
            transform.position = new Vector3(0, 0, 900);
        }

        public void ClearAll()
        {
            // Returns when there are no cells yet. Otherwise it assumes a full rowsCount by
            // columnsCount table, where a place the level gave no cell holds null.
            if (cells.Count <= 0)
                return;
            for (i = 0; i < rowsCount; i++)
            {
                for (j = 0; j < columnsCount; j++)
                {
                    if (cells[i][j] == null)
                        continue;
                    cells[i][j].CellType = 0;
                    // The type is already 0, so this redraw finds no sprite name and hides the
                    // tile.
                    cells[i][j].CellTileIndex = 0;
                }
            }
        }

        /// <summary>
        /// Rows are appended rather than replaced, so the table must be empty first, as RemoveGrid
        /// leaves it. Each record's indices must lie inside rowsCount and columnsCount, or the
        /// table store throws.
        /// </summary>
        public void LoadData(List<LDGridCell> grid_cells)
        {
            if (cellPrefab == null)
            {
                return;
            }

            // Every place of the table starts empty (null, a missing neighbour) until its cell loads.
            for (i = 0; i < rowsCount; i++)
            {
                cells.Add(new List<HexCell>(new HexCell[columnsCount]));
            }

            LDGridCell lCell;
            Vector3 position;
            for (int ind = 0; ind < grid_cells.Count; ind++)
            {
                lCell = grid_cells[ind];
                // Example: row 2, column 3 gives 2*(18,78) + 3*(76,24) = (264,228).
                position = lCell.index_i * rowsOffset + lCell.index_j * columnsOffset;
                position.z = 900;

                HexCell newCell = Instantiate(cellPrefab) as HexCell;
                newCell.transform.parent = gameObject.transform;
                newCell.transform.position = position;

                newCell.row = lCell.index_i;
                newCell.column = lCell.index_j;

                newCell.CellType = lCell.cell_type;
                newCell.CellTileIndex = lCell.cell_index;
                cells[lCell.index_i][lCell.index_j] = newCell;
            }
            // Runs only after every cell exists, so each lookup finds its final neighbour.
            CalculateNeighbours();

            // Moves the grid so the middle of the full table sits at the origin. With the
            // defaults, (33*(18,78) + 44*(76,24)) / -2 = (-1969,-1815). The cells are children, so
            // they move with the grid.
            Vector3 gridPosition = ((rowsCount - 1) * rowsOffset + (columnsCount - 1) * columnsOffset) / -2;
            gridPosition.z = 900;
            transform.position = gridPosition;
        }
    }
}
