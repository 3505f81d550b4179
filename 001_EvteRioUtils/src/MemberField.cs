/*
 * A field member read from XML, with no child members and one static MemberProps instance shared
 * by all fields.
 */
namespace EvteRio.Utils
{
	using System;
	using System.Xml;
	using System.Collections;

	internal class MemberField : Member
	{
		public MemberField(XmlNode node, Project proj, System.Collections.ArrayList existingMembers) : base(node, proj, existingMembers) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberField(node, proj, existingMembers);
		}

		#region Public Members
		/// <summary>
		/// Each read repoints the shared instance at this field.
		/// </summary>
		public override IMemberProps Props { get { fMemberProps.Member = this; return fMemberProps; } }
		public override IMember[] Members { get { return null; } }
		public override MemberProperties SupportedProperties
		{
			get
			{
				// Only a member whose Type is MemberTypes.Field gets code, syntax, summary and
				// see-also. Any other Type in this class gets the summary alone.
				if (Type == MemberTypes.Field)
				{
					return MemberProperties.Code | MemberProperties.Syntax | MemberProperties.Summary | MemberProperties.SeeAlso;
				}
				else
				{
					return MemberProperties.Summary;
				}
			}
		}
		#endregion Public Members

		private static MemberProps		fMemberProps = new MemberProps();
	}
}
