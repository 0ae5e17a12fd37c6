// Stand-in for DevExpress (DevExpress.XtraGrid): the grid's level tree (which view shows the child rows of which data relation).
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public GridLevelNode()
        {
            Nodes = new GridLevelNodeCollection();
        }

        /// <summary>The view that shows the rows of the relation.</summary>
        public BaseView LevelTemplate { get; set; }

        /// <summary>The DataRelation whose child rows the level shows.</summary>
        public string RelationName { get; set; }

        public GridLevelNodeCollection Nodes { get; private set; }
    }

    public class GridLevelTree : GridLevelNode
    {
    }

    public class GridLevelNodeCollection : IEnumerable<GridLevelNode>
    {
        private readonly List<GridLevelNode> nodes = new List<GridLevelNode>();

        public int Count
        {
            get { return nodes.Count; }
        }

        public GridLevelNode this[int index]
        {
            get { return nodes[index]; }
        }

        public void AddRange(GridLevelNode[] range)
        {
            nodes.AddRange(range);
        }

        public IEnumerator<GridLevelNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }
}
