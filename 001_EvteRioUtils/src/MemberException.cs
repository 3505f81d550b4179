/*
 * An exception entry read from XML that has no props, no child members and no supported
 * properties.
 */
namespace EvteRio.Utils
{
	using System.Collections;
	using System.Xml;

	internal class MemberException : Member
	{
		/// <summary>
		/// The existingMembers list given to CreateFromXmlNode is dropped, and null is passed to
		/// the base instead.
		/// </summary>
		protected MemberException(XmlNode node, Project proj) : base(node, proj, null) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberException(node, proj);
		}


		#region Public Members

		public override IMemberProps Props { get { return null; } }
		public override IMember[] Members { get { return null; } }
		public override MemberProperties SupportedProperties
		{
			get
			{
				return MemberProperties.None;
			}
		}
		#endregion Public Members
	}
}
