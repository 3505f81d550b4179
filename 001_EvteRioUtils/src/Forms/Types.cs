/*
 * Declares a predicate that decides, from a reflection tree node, whether an accept button is
 * enabled.
 */
using System.Windows.Forms;

using EvteRio.Utils;

namespace EvteRio.Utils.Forms
{
#region  делегаты

    internal delegate bool DelegateAcceptBtnEnabled(TreeNodeReflectionMember member);

#endregion
}
