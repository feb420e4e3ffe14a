/*
 * Holds the tiles of a MetroMenu in a list, guarded by a lock on the list itself. Adding tiles
 * makes the menu their parent and gives them the collection's fixed TileSize. Each Add or AddRange
 * call then raises TilesChanged once, after the lock is released.
 */
namespace CT7x.Shell.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class TileCollection
    {
        private List<MetroTile> m_tiles;
        private MetroMenu m_parent;

        /// <summary>
        /// Raised once per Add or AddRange call, even when AddRange receives no tiles.
        /// </summary>
        public event EventHandler TilesChanged;

        /// <summary>
        /// Set only by the constructor; every added tile is resized to it.
        /// </summary>
        public Size TileSize
        {
            get;
            private set;
        }

        public TileCollection(MetroMenu parent, Size tileSize)
        {
            m_tiles = new List<MetroTile>();
            this.TileSize = tileSize;
            m_parent = parent;
        }

        public void Add(MetroTile tile)
        {
            lock (m_tiles)
            {
                tile.Parent = m_parent;
                m_tiles.Add(tile);
                tile.Size = TileSize;
            }
            TilesChanged.Fire(this, EventArgs.Empty);
        }

        public void AddRange(params MetroTile[] tiles)
        {
            lock (m_tiles)
            {
                foreach (var tile in tiles)
                {
                    tile.Parent = m_parent;
                    tile.Size = TileSize;
                    m_tiles.Add(tile);
                }
            }
            
            TilesChanged.Fire(this, EventArgs.Empty);
        }

        public void AddRange(IEnumerable<MetroTile> tiles)
        {
            lock (m_tiles)
            {
                foreach (var tile in tiles)
                {
                    tile.Parent = m_parent;
                    tile.Size = TileSize;
                    m_tiles.Add(tile);
                }
            }
            TilesChanged.Fire(this, EventArgs.Empty);
        }

        public MetroTile this[int index]
        {
            get
            {
                MetroTile retVal;

                lock (m_tiles)
                {
                    // An out-of-range index throws ArgumentOutOfRangeException from the list.
                    retVal = m_tiles[index];
                }

                return retVal;
            }
        }

        public int Count
        {
            get
            {
                int retVal = 0;

                lock (m_tiles)
                {
                    // The returned count can be outdated as soon as the lock is released if
                    // another thread adds tiles.
                    retVal = m_tiles.Count;
                }

                return retVal;
            }
        }
    }
}
