/*
 * A parameter member that has no children and supports only a summary.
 */
namespace EvteRio.Utils
{
	using System.Collections;
	using System.Xml;

	internal class MemberParam : Member
	{
		public MemberParam(XmlNode node, Project proj, System.Collections.ArrayList existingMembers) : base(node, proj, existingMembers) {}

		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberParam(node, proj, existingMembers);
		}

		#region Public members
		public override IMember[] Members { get { return null; } }
		/// <summary>
		/// CoreName is Name passed through ManagerLabel.GetParamName. MemberMethod.Params builds
		/// its name list from it.
		/// </summary>
		public string CoreName { get { return ManagerLabel.GetParamName(Name); } }
		public override MemberProperties SupportedProperties
		{
			get
			{
				return MemberProperties.Summary;
			}
		}
		#endregion Public members
	}
}
