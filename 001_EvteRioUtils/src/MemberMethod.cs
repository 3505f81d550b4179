/*
 * A method member whose children are its parameters, read from the Parameters/Parameter XML nodes
 * on first access and cached in fParams.
 */
namespace EvteRio.Utils
{
	using System.Collections;
	using System.Xml;

	internal class MemberMethod : Member
	{
		private MemberParam[] fParams;

		public MemberMethod(XmlNode node, Project proj, System.Collections.ArrayList existingMembers) : base(node, proj, existingMembers) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberMethod(node, proj, existingMembers);
		}

		#region Public Members

		public override IMember[] Members
		{ 
			get 
			{ 
				if (fParams == null)
				{
					// The XML is parsed on first access only. Callers receive a clone of the
					// array, so changing it leaves the cache intact.
					fParams = GetMembers(Node, "Parameters", "Parameter", new CreateFromXmlNodeDelegate(MemberParam.CreateFromXmlNode), typeof(MemberParam), this.Project, ExistingSubMembers) as MemberParam[];
				}
				return (IMember[])fParams.Clone();
			}
		}

		public override string[] Params
		{
			get
			{
				IMember[]	members = this.Members;
				// A method with no parameters yields null, not an empty array. Otherwise each name
				// comes from MemberParam.CoreName, in the order of Members.
				if (members.Length == 0) return null;

				string[]	pnames = new string[members.Length];
				for (int i = 0 ; i < members.Length ; i++)
				{
					pnames[i] = (members[i] as MemberParam).CoreName;
				}
				return pnames;
			}
		}
		public override MemberProperties SupportedProperties 
		{
			get
			{
				return MemberProperties.Code | MemberProperties.Syntax | MemberProperties.Summary | MemberProperties.SeeAlso | MemberProperties.Param;
			}
		}
		#endregion Public Members
	}
}
