/*
 * A namespace member whose children are the types under its Types/Type XML nodes, parsed on first
 * access to Members and cached in fTypes.
 */
namespace EvteRio.Utils
{
	using System;
	using System.Collections;
	using System.Xml;

	internal class MemberNamespace : Member
	{
		private MemberType[] fTypes;
		public MemberNamespace(XmlNode node, Project proj, System.Collections.ArrayList existingMembers) : base(node, proj, existingMembers) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberNamespace(node, proj, existingMembers);
		}


		#region Public Members

		/// <summary>
		/// Namespaces expose no props and support no properties.
		/// </summary>
		public override IMemberProps Props { get { return null; } }
		public override IMember[] Members
		{ 
			get 
			{ 
				if (fTypes == null)
				{
					fTypes = GetMembers(Node, "Types", "Type", new CreateFromXmlNodeDelegate(MemberType.CreateFromXmlNode), typeof(MemberType), this.Project, ExistingSubMembers) as MemberType[];
				}
				// A clone is returned so callers cannot change the cached array.
				return (IMember[])fTypes.Clone();
			}
		}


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
