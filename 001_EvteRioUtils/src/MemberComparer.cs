/*
 * Orders IMember objects by DisplayName using culture-sensitive string comparison, for sorting
 * non-generic collections; a null or non-member argument throws ArgumentNullException.
 */
using System;
using System.Collections;

namespace EvteRio.Utils
{
	internal class MemberComparer: IComparer
	{
		public MemberComparer()
		{
		}

		#region IComparer Members

		public int Compare(object x, object y)
		{
			IMember iMemberX = x as IMember;
			IMember iMemberY = y as IMember;
			if(iMemberX == null || iMemberY == null) { throw new ArgumentNullException("MemberComparer.Compare(myX, myY)"); }

			return iMemberX.DisplayName.CompareTo(iMemberY.DisplayName);
		}

		#endregion
	}
}
