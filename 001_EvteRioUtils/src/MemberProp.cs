/*
 * A property member whose children are its parameters, read from the Parameters/Parameter XML
 * nodes. It supports the same properties as a method, including Param, but does not override
 * Params.
 */
namespace EvteRio.Utils
{
	using System.Collections;
	using System.Xml;

	internal class MemberProp : Member
	{
		private MemberParam[] fParams;

		public MemberProp(XmlNode node, Project proj, System.Collections.ArrayList existingMembers) : base(node, proj, existingMembers) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberProp(node, proj, existingMembers);
		}

		#region Public Members

		public override IMember[] Members
		{ 
			get 
			{ 
				if (fParams == null)
				{
					// The XML is parsed once and cached in fParams. Each read returns a clone, so
					// callers cannot alter the cache.
					fParams = GetMembers(Node, "Parameters", "Parameter", new CreateFromXmlNodeDelegate(MemberParam.CreateFromXmlNode), typeof(MemberParam), this.Project, ExistingSubMembers) as MemberParam[];
				}
				return (IMember[])fParams.Clone();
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
