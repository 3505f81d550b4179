/*
 * A see-also entry read from XML with no props, no children and no supported properties.
 */
namespace EvteRio.Utils
{
	using System.Xml;

	internal class MemberSeeAlso : Member
	{
		protected MemberSeeAlso(XmlNode node, Project proj) : base(node, proj, null) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberSeeAlso(node, proj);
		}

	
		#region Public Members
		/// <summary>
		/// CloneNode(true) deep-copies the XML node, and the copy is wrapped in a new MemberSeeAlso
		/// for the same project, so edits to the copy leave the original node alone.
		/// </summary>
		public MemberSeeAlso Clone() { return new MemberSeeAlso(Node.CloneNode(true) as XmlNode, this.Project); }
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
