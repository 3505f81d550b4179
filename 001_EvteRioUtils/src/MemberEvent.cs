/*
 * An event member read from its XML node. It has no child members, supports code, syntax, summary
 * and see-also properties, and shares one static MemberProps across all events.
 */
namespace EvteRio.Utils
{
	using System.Collections;
	using System.Xml;

	internal class MemberEvent : Member
	{
		public MemberEvent(XmlNode node, Project proj, System.Collections.ArrayList existingMembers) : base(node, proj, existingMembers) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberEvent(node, proj, existingMembers);
		}
	

		#region Public Members
		/// <summary>
		/// The shared MemberProps is repointed at this event on every read, so a reference kept
		/// from an earlier read follows whichever event read Props last.
		/// </summary>
		public override IMemberProps Props { get { fMemberProps.Member = this; return fMemberProps; } }
		public override IMember[] Members { get { return null; } }
		public override MemberProperties SupportedProperties
		{
			get
			{
				return MemberProperties.Code | MemberProperties.Syntax | MemberProperties.Summary | MemberProperties.SeeAlso;
			}
		}
		#endregion Public Members

		private static MemberProps		fMemberProps = new MemberProps();
	}
}
