/*
 * Wraps the XML nodes of a documentation project as editable members. Each Member holds its node
 * and Project and sends every read and write of summary, remarks, example, exception and see-also
 * data through Project methods that act on that node. GetMembers turns a group/item XPath into a
 * typed array of members through a factory delegate. The exception and see-also arrays are cached
 * until an append or remove clears them. A member matched in the existing-members list is current,
 * and one without a match is obsolete. MemberTopic is a topic that can hold nested topics, be
 * renamed and be moved before or after other topics.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;

namespace EvteRio.Utils
{
	/// <summary>
	/// By default this class refuses structural edits: adding sub-members, renaming and placing
	/// either throw or report false, and subclasses override the ones they support.
	/// </summary>
	internal abstract class Member: IMember
	{
		/// <summary>
		/// Member classes pass their static CreateFromXmlNode methods as this delegate so that
		/// GetMembers can build them without knowing their types.
		/// </summary>
		internal delegate Member CreateFromXmlNodeDelegate(XmlNode node, Project proj, ArrayList existingMembers);

		private XmlNode						fNode;
		private Project						fProj;
		private MemberException[]			fExceptions;
		private MemberSeeAlso[]				fSeeAlsos;
		/// <summary>
		/// The match found in the existing-members list at construction. It is null when there is
		/// no match or no list was given, and that makes IsObsolete true.
		/// </summary>
		private Project.ExistingMember		fExistingMember;
		/// <summary>
		/// Maps each concrete member type to one MemberProps object that all instances of that type
		/// share; Props rebinds it to the caller on every access.
		/// </summary>
		private static Hashtable			fMemberProps = new Hashtable();
		public abstract IMember[]				Members { get; }
		public abstract MemberProperties		SupportedProperties { get; }

		protected Member(XmlNode node, Project proj, ArrayList existingMembers)
		{
			#region Check params
			if(node == null || proj == null) { throw new ArgumentNullException("Member.#ctor(node, proj)"); }
			#endregion

			fNode = node;
			fProj = proj;
			if(existingMembers != null)
			{
				// Name and Type read the stored node, so fNode must be assigned before this
				// lookup.
				fExistingMember = proj.FindExistingMember(existingMembers, Name, Type);
			}
		}

		/// <summary>
		/// Selects the membersGroupName/membersName children, for example "Topics/Topic", and
		/// creates each one through the factory. Any exception, including one thrown by the
		/// factory, gives an empty array instead.
		/// </summary>
		internal static Member[] GetMembers(XmlNode node, string membersGroupName, string membersName, CreateFromXmlNodeDelegate createFromXmlNode, System.Type memberType, Project proj, ArrayList existingMembers)
		{
			try
			{
				XmlNodeList xnList = node.SelectNodes(membersGroupName + "/" + membersName);
				// CreateInstance builds an array whose element type is memberType, so callers can
				// cast the result to MemberTopic[] and similar; memberType must derive from Member
				// or the as-cast yields null.
				Member[] result = System.Array.CreateInstance(memberType, xnList.Count) as Member[];
				for(int i = 0; i < result.Length; i++)
				{
					XmlNode xn = xnList[i] as XmlNode;
					result[i] = createFromXmlNode(xn, proj, existingMembers);
				}
				return result;
			}
			catch(System.Exception)
			{
				return System.Array.CreateInstance(memberType, 0) as Member[];
			}
		}

		public void AppendException(System.Type name)
		{
			#region Check params
			if(name == null) { throw new ArgumentNullException("Member.AppendException(name)"); }
			#endregion

			// The Project supplies the node that holds this member's exception entries and writes
			// the new type into it.
			XmlNode xnExceptions = fProj.GetNodeExceptions(fNode);
			fProj.AppendException(xnExceptions, name);
			// make the member collection emty, to make sure the memer will be recreated next time
			fExceptions = null;
		}

		public void RemoveException(string name)
		{
			#region Check params
			if(name == null || name.Length == 0) { throw new ArgumentNullException("Member.RemoveException(name)"); }
			#endregion

			XmlNode xnExceptions = fProj.GetNodeExceptions(fNode);
			fProj.RemoveException(xnExceptions, name);
			// make the member collection emty, to make sure the memer will be recreated next time
			fExceptions = null;
		}

		/// <summary>
		/// The three AppendSeeAlso overloads accept an existing see-also entry, a reflected member
		/// or a namespace label, and leave the XML format to the matching Project.AppendSeeAlso
		/// overload.
		/// </summary>
		public void AppendSeeAlso(MemberSeeAlso member)
		{
			#region Check params
			if(member == null) { throw new ArgumentNullException("Member.AppendSeeAlso(member)"); }
			#endregion

			XmlNode xn = fProj.GetNodeSeeAlsos(fNode);
			fProj.AppendSeeAlso(xn, member);
			// make the member collection emty, to make sure the memer will be recreated next time
			fSeeAlsos = null;
		}
		public void AppendSeeAlso(MemberInfo member)
		{
			#region Check params
			if(member == null) { throw new ArgumentNullException("Member.AppendSeeAlso(member)"); }
			#endregion

			XmlNode xn = fProj.GetNodeSeeAlsos(fNode);
			fProj.AppendSeeAlso(xn, member);
			// make the member collection emty, to make sure the memer will be recreated next time
			fSeeAlsos = null;
		}
		public void AppendSeeAlso(string namespaceLabel)
		{
			#region Check params
			if(namespaceLabel == null) { throw new ArgumentNullException("Member.AppendSeeAlso(namespaceLabel)"); }
			#endregion

			XmlNode xn = fProj.GetNodeSeeAlsos(fNode);
			fProj.AppendSeeAlso(xn, namespaceLabel);
			// make the member collection emty, to make sure the memer will be recreated next time
			fSeeAlsos = null;
		}

		public void RemoveSeeAlso(string name)
		{
			#region Check params
			if(name == null || name.Length == 0) { throw new ArgumentNullException("Member.RemoveSeeAlso(name)"); }
			#endregion

			XmlNode xnSeeAlsos = fProj.GetNodeSeeAlsos(fNode);
			fProj.RemoveSeeAlso(xnSeeAlsos, name);
			// make the member collection emty, to make sure the memer will be recreated next time
			fSeeAlsos = null;
		}

		public void Remove()
		{
			#region Check paramas
			// In this base class CanRemove means the member is obsolete, so only members without
			// an existing match can be removed; MemberTopic always allows removal.
			if(!CanRemove) { throw new System.InvalidOperationException("Member.Remove: Cannot remove this member"); }
			#endregion
			
			fProj.RemoveMember(fNode);
		}

		public virtual void AddSubMember(IMember member)
		{
			throw new System.InvalidOperationException("Member.AddSubMember: Not supported");
		}
		
		public virtual string GetNameToEdit()
		{
			throw new System.NotSupportedException("Member.GetNameToEdit: Not supported");
		}

		public virtual void Rename(string newName)
		{
			throw new System.NotSupportedException("Member.Rename: Not supported");
		}

		public virtual bool CanPlaceBefore(IMember member, IMember prevSiblingMember)
		{
			return false;
		}

		public virtual void PlaceBefore(IMember member, IMember prevSiblingMember)
		{
			throw new System.NotSupportedException("Member.PlaceBefore: Not supported");
		}

		public virtual bool CanPlaceAfter(IMember member, IMember prevSiblingMember)
		{
			return false;
		}

		public virtual void PlaceAfter(IMember member, IMember prevSiblingMember)
		{
			throw new System.NotSupportedException("Member.PlaceAfter: Not supported");
		}


		public virtual IMemberProps Props
		{
			get
			{
				// Because the lookup is keyed by runtime type and Member is reset on each get, a
				// props object fetched earlier follows whichever instance read Props most
				// recently.
				System.Type type = this.GetType();
				if(!fMemberProps.ContainsKey(type))
				{
					fMemberProps.Add(type, new MemberProps());
				}
				MemberProps props = fMemberProps[type] as MemberProps;
				props.Member = this;
				return props;
			}
		}
		public string Name
		{
			get
			{
				// The node must carry a Name attribute; without one the indexer returns null and
				// reading Value throws.
				return fNode.Attributes["Name"].Value;
			}
		}
		public virtual string DisplayName
		{
			get
			{
				return fNode.Attributes["DisplayName"].Value;
			}
		}
		public MemberTypes Type
		{
			get
			{
				// Parsing ignores case, so "topic" and "Topic" map to the same value; an unknown
				// name throws ArgumentException.
				return (MemberTypes)System.Enum.Parse(typeof(MemberTypes), fNode.Attributes["Type"].Value, true); 
			}
		}
		public string Summary
		{
			get
			{
				return fProj.GetSummary(fNode);
			}
			set
			{
				fProj.SetSummary(fNode, value);
			}
		}
		public string Remarks
		{
			get
			{
				return fProj.GetRemarks(fNode);
			}
			set
			{
				fProj.SetRemarks(fNode, value);
			}
		}
		public string Example
		{
			get
			{
				return fProj.GetExample(fNode);
			}
			set
			{
				fProj.SetExample(fNode, value);
			}
		}
		public Project Project
		{
			get
			{
				return fProj;
			}
		}
		public MemberSeeAlso[] SeeAlso
		{
			get
			{
				if(fSeeAlsos == null)
				{
					// The array is built once and reused until a see-also append or remove clears
					// it; the factory receives no existing-members list.
					fSeeAlsos = GetMembers(fNode, "SeeAlsos", "SeeAlso", new CreateFromXmlNodeDelegate(MemberSeeAlso.CreateFromXmlNode), typeof(MemberSeeAlso), fProj, null) as MemberSeeAlso[];
				}

				return fSeeAlsos;
			}
		}
		public MemberException[] Exceptions
		{
			get
			{
				if(fExceptions == null)
				{
					fExceptions = GetMembers(fNode, "Exceptions", "Exception", new CreateFromXmlNodeDelegate(MemberException.CreateFromXmlNode), typeof(MemberException), fProj, null) as MemberException[];
				}

				return fExceptions;
			}
		}
		public virtual bool IsObsolete
		{
			get
			{
				// A member counts as obsolete whenever no existing member was matched, including
				// when the constructor received no list.
				return fExistingMember == null;
			}
		}
		/// <summary>
		/// Gives subclasses the sub-members of the matched existing member so they can match their
		/// own children; it is null for obsolete members.
		/// </summary>
		protected ArrayList ExistingSubMembers
		{
			get
			{
				if(fExistingMember != null)
				{
					return fExistingMember.SubMembers;
				}
				else
				{
					return null;
				}
			}
		}
		public virtual string[] Params
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Flags each supported property that is empty. Null text and empty text count the same,
		/// and unsupported properties are never flagged. Example: with Summary and SeeAlso
		/// supported, an empty summary and one see-also entry give just Summary.
		/// </summary>
		public MemberProperties BlankProps
		{
			get
			{
				MemberProperties mp = MemberProperties.None;
				MemberProperties smp = this.SupportedProperties;
				string t;

				if((smp & MemberProperties.Summary) > 0)
				{
					t = this.Summary;
					if(t == null || t.Length == 0)
					{
						mp |= MemberProperties.Summary;
					}
				}

				if((smp & MemberProperties.Remarks) > 0)
				{
					t = this.Remarks;
					if(t == null || t.Length == 0)
					{
						mp |= MemberProperties.Remarks;
					}
				}

				if((smp & MemberProperties.Example) > 0)
				{
					t = this.Example;
					if(t == null || t.Length == 0)
					{
						mp |= MemberProperties.Example;
					}
				}

				if((smp & MemberProperties.SeeAlso) > 0)
				{
					if(this.SeeAlso.Length == 0)
					{
						mp |= MemberProperties.SeeAlso;
					}
				}

				if((smp & MemberProperties.Exceptions) > 0)
				{
					if(this.Exceptions.Length == 0)
					{
						mp |= MemberProperties.Exceptions;
					}
				}

				return mp;
			}
		}

		public XmlNode Node
		{
			get
			{
				return fNode;
			}
		}
		public virtual bool CanRemove
		{
			get
			{
				return IsObsolete;
			}
		}
		public virtual MemberTypes AllowedToAddMemberTypes
		{
			get
			{
				return MemberTypes.None;
			}
		}
		public virtual bool CanRename
		{
			get
			{
				return false;
			}
		}
		public virtual bool CanMove
		{
			get
			{
				return false;
			}
		}
	}
	// Simple implementation of IMember interfaces
	internal class MemberTopic: Member
	{
		/// <summary>
		/// Topics are not matched against existing members, so the constructor skips the lookup.
		/// </summary>
		public MemberTopic(XmlNode node, Project proj): base(node, proj, null)
		{
		}
		internal static Member CreateFromXmlNode(XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberTopic(node, proj);
		}
		public override void AddSubMember(IMember member)
		{
			#region Check params
			// The added member must come from this project, must be a topic, and must be detached,
			// which means its node has no parent yet.
			if(member == null) { throw new ArgumentNullException("member"); }
			if(member.Project != this.Project) { throw new ArgumentException("The member is created with another project."); }
			if(!(member is MemberTopic)) { throw new ArgumentException("This type of member cannot be added to the project"); }
			if((member as Member).Node.ParentNode != null) { throw new ArgumentException("The member is already added to this project."); }
			#endregion

			// The Topics container is created on first use, so a topic without subtopics has no
			// Topics element.
			XmlNode nodeTopics = this.Node.SelectSingleNode("Topics");
			if(nodeTopics == null)
			{
				nodeTopics = this.Node.OwnerDocument.CreateElement("Topics");
				this.Node.AppendChild(nodeTopics);
			}
			MemberTopic mt = member as MemberTopic;
			XmlNode newNode = mt.Node;
			this.Project.AddMember(nodeTopics, newNode);

		}

		public override string GetNameToEdit()
		{
			return this.Name;
		}

		public override void Rename(string newName)
		{
			this.Project.SetTopicNameAndDisplayName(this.Node, newName);
		}

		/// <summary>
		/// Returns false when neither argument is a topic or when either argument is this topic. It
		/// also returns false when member lies inside this topic, found by walking up member's
		/// ancestors, because placing a topic next to its own descendant would nest it inside
		/// itself.
		/// </summary>
		public override bool CanPlaceBefore(IMember member, IMember prevSiblingMember)
		{
			#region Check params
			if(member == null) { throw new ArgumentNullException("member"); }
			#endregion

			MemberTopic mt = member as MemberTopic;
			MemberTopic mtPrevSib = prevSiblingMember as MemberTopic;
			if(mt == null && mtPrevSib == null) { return false; }

			// && binds tighter than ||, so each null check is paired with its own node comparison.
			if(mt != null && this.Node == mt.Node || mtPrevSib != null && this.Node == mtPrevSib.Node) { return false; } // Can't place something befor yourself
			if(mt != null)
			{
				for(System.Xml.XmlNode parent = mt.Node.ParentNode; parent != null; parent = parent.ParentNode)
				{
					if(parent == this.Node) { return false; } // Can't place something befor your sons
				}
			}
			return true;
		}

		/// <summary>
		/// Uses the same rules as CanPlaceBefore, with the second argument named as the next
		/// sibling.
		/// </summary>
		public override bool CanPlaceAfter(IMember member, IMember nextSiblingMember)
		{
			#region Check params
			if(member == null) { throw new ArgumentNullException("MemberTopic.CanPlaceAfter(member)"); }
			#endregion

			MemberTopic mtSource = member as MemberTopic;
			MemberTopic mtPrevTrg = nextSiblingMember as MemberTopic;
			if(mtSource == null && mtPrevTrg == null) { return false; }

			if(mtSource != null && this.Node == mtSource.Node || mtPrevTrg != null && this.Node == mtPrevTrg.Node) { return false; } // Can't place something befor yourself
			if(mtSource != null)
			{
				for(System.Xml.XmlNode parent = mtSource.Node.ParentNode; parent != null; parent = parent.ParentNode)
				{
					if(parent == this.Node) { return false; } // Can't place something befor your sons
				}
			}
			return true;
		}

		public override void PlaceAfter(IMember member, IMember nextSiblingMember)
		{
			#region Check params
			if(!CanPlaceAfter(member, nextSiblingMember)) { throw new System.ArgumentException(); }
			#endregion

			MemberTopic mt = member as MemberTopic;
			// This topic's node is detached first. It is then reinserted through
			// InsertMemberAfterNode relative to member's node, or, when member is not a topic,
			// through InsertMemberBeforeNode relative to nextSiblingMember's node.
			this.Project.RemoveMember(this.Node);
			if(mt != null)
			{
				this.Project.InsertMemberAfterNode(mt.Node, this.Node);
			}
			else
			{
				this.Project.InsertMemberBeforeNode((nextSiblingMember as MemberTopic).Node, this.Node);
			}
		}

		public override void PlaceBefore(IMember member, IMember prevSiblingMember)
		{
			#region Check params
			if(!CanPlaceBefore(member, prevSiblingMember)) { throw new System.ArgumentException(); }
			#endregion

			MemberTopic mt = member as MemberTopic;
			// Mirrors PlaceAfter: the node is detached and then reinserted before member's node,
			// or after prevSiblingMember's node when member is not a topic.
			this.Project.RemoveMember(this.Node);
			if(mt != null)
			{
				this.Project.InsertMemberBeforeNode(mt.Node, this.Node);
			}
			else
			{
				this.Project.InsertMemberAfterNode((prevSiblingMember as MemberTopic).Node, this.Node);
			}
		}
		
		public override IMember[] Members
		{
			get
			{
				// Child topics are read from the XML again on every access rather than cached, so
				// each get returns new MemberTopic objects.
				IMember[] members = Member.GetMembers(this.Node, "Topics", "Topic", new CreateFromXmlNodeDelegate(CreateFromXmlNode), typeof(MemberTopic), this.Project, null) as MemberTopic[];
				return members;
			}
		}
		public override MemberProperties SupportedProperties
		{
			get
			{
				return MemberProperties.Summary;
			}
		}
		/// <summary>
		/// Overridden because topics never receive an existing member, and the base rule would
		/// otherwise mark every topic obsolete.
		/// </summary>
		public override bool IsObsolete
		{
			get
			{
				return false;
			}
		}
		public override bool CanRemove
		{
			get
			{
				return true;
			}
		}
		public override MemberTypes AllowedToAddMemberTypes
		{
			get
			{
				return MemberTypes.Topic;
			}
		}
		public override bool CanRename
		{
			get
			{
				return true;
			}
		}
		public override bool CanMove
		{
			get
			{
				return true;
			}
		}
	}
}
