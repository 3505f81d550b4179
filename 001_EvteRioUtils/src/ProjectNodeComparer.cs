/*
 * Sorts IProjectNode items with TypeParam nodes ahead of nodes of any other type, and otherwise
 * orders them by DisplayName using string CompareTo.
 */
using System;
using System.Collections;

namespace EvteRio.Utils
{
    internal class ProjectNodeComparer : IComparer
    {
        public ProjectNodeComparer()
        {
        }
        public int Compare(object x, object y)
        {
            IProjectNode myX = x as IProjectNode;
            IProjectNode myY = y as IProjectNode;
            // Both arguments must be IProjectNode; anything else, including null, throws.
            if (myX == null || myY == null)
                throw new ArgumentNullException("MemberComparer.Compare(myX, myY)");
            // Nodes of equal type, including two TypeParam nodes, fall through to the name
            // comparison.
            if ((myX.Type != myY.Type))
            {
                if (myX.Type == ProjectNodeTypes.TypeParam)
                    return -1;
                if (myY.Type == ProjectNodeTypes.TypeParam)
                    return 1;
            }
            return myX.DisplayName.CompareTo(myY.DisplayName);
        }
    }
}
