/*
 * A type member whose children are gathered from four XML groups: Fields, Methods, Properties and
 * Events. On first access to Members they are parsed, cached in four arrays and counted into
 * fMemberCount. On every read they are then copied into one array in that order. A delegate type
 * is handled separately: its children are the parameters under Parameters/Parameter, parsed anew
 * on each read and never cached.
 */
namespace EvteRio.Utils
{
	using System;
	using System.Collections;
	using System.Xml;

	internal class MemberType : Member
	{
		private MemberField[] fFields;
		private MemberMethod[] fMethods;
		private MemberProp[] fProps;
		private MemberEvent[] fEvents;

		/// <summary>
		/// -1 marks that the four arrays are not loaded yet. A value of 0 or more is their total
		/// length.
		/// </summary>
		private int fMemberCount = -1;

		public MemberType(XmlNode node, Project proj, System.Collections.ArrayList existingMembers) : base(node, proj, existingMembers) {}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberType(node, proj, existingMembers);
		}


		#region Public Members

		public override IMember[] Members
		{ 
			get 
			{ 
				if (Type == MemberTypes.Delegate)
				{
					return GetMembers(Node, "Parameters", "Parameter", new CreateFromXmlNodeDelegate(MemberParam.CreateFromXmlNode), typeof(MemberParam), this.Project, ExistingSubMembers);
				}

				if (fMemberCount == -1)
				{
					fMemberCount = 0;

					fFields = GetMembers(Node, "Fields", "Field", new CreateFromXmlNodeDelegate(MemberField.CreateFromXmlNode), typeof(MemberField), this.Project, ExistingSubMembers) as MemberField[];
					fMethods = GetMembers(Node, "Methods", "Method", new CreateFromXmlNodeDelegate(MemberMethod.CreateFromXmlNode), typeof(MemberMethod), this.Project, ExistingSubMembers) as MemberMethod[];
					fProps = GetMembers(Node, "Properties", "Property", new CreateFromXmlNodeDelegate(MemberProp.CreateFromXmlNode), typeof(MemberProp), this.Project, ExistingSubMembers) as MemberProp[];
					fEvents = GetMembers(Node, "Events", "Event", new CreateFromXmlNodeDelegate(MemberEvent.CreateFromXmlNode), typeof(MemberEvent), this.Project, ExistingSubMembers) as MemberEvent[];

					fMemberCount += fFields.Length;
					fMemberCount += fMethods.Length;
					fMemberCount += fProps.Length;
					fMemberCount += fEvents.Length;
				}

				// A type with no fields, methods, properties or events returns null, not an empty
				// array. For example, 2 fields, 3 methods, 0 properties and 1 event give a
				// six-slot array with the methods at indexes 2 to 4 and the event at index 5.
				if (fMemberCount == 0) return null;

				IMember[] members = new IMember[fMemberCount];

				int		index = 0;
				fFields.CopyTo(members, index);
				index += fFields.Length;
				fMethods.CopyTo(members, index);
				index += fMethods.Length;
				fProps.CopyTo(members, index);
				index += fProps.Length;
				fEvents.CopyTo(members, index);
				index += fEvents.Length;
				
				return members;

			}
		}

		public override MemberProperties SupportedProperties
		{
			get
			{
				return MemberProperties.Code | MemberProperties.Syntax | MemberProperties.Summary | MemberProperties.SeeAlso;
			}
		}
		#endregion Public Members
	}
}
