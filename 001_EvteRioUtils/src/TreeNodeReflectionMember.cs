/*
 * Declares the member kinds, the optional documentation sections, and the two interfaces through
 * which a tree node reaches a documented member and its editable properties. IMember models a node
 * in the member tree that can be renamed, removed, reordered among its siblings and given
 * sub-members, while IMemberProps exposes an editing control, text insertion and a commit step.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace EvteRio.Utils
{
    /// <summary>
    /// Each kind is its own bit, so a set of kinds combines with bitwise OR, which is the form
    /// AllowedToAddMemberTypes returns; for example, Method | Prop is 0x600.
    /// </summary>
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true, StripAfterObfuscation = true)]
    [System.Flags]
    internal enum MemberTypes
    {
        Assembly = 0x1,
        Namespace = 0x2,
        ObjectType = 0x4,
        ValueType = 0x8,
        Interface = 0x10,
        Enum = 0x20,
        Delegate = 0x40,
        Field = 0x80,
        EnumField = 0x100,
        Method = 0x200,
        Prop = 0x400,
        Event = 0x800,
        Param = 0x1000,
        Exception = 0x2000,
        SeeAlso = 0x4000,
        Topic = 0x8000
    }

    /// <summary>
    /// Each value is a distinct bit, so BlankProps can report several sections at once; for
    /// example, Summary | Remarks is 0x3.
    /// </summary>
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true, StripAfterObfuscation = true)]
    internal enum MemberProperties
    {
        None = 0x0,
        Summary = 0x1,
        Remarks = 0x2,
        Example = 0x4,
        SeeAlso = 0x8,
        Exceptions = 0x10,
    }

    internal delegate bool DelegateAcceptBtnEnabled(TreeNodeReflectionMember member);

    //
    // Interface for a member
    //

    internal interface IMember
    {
        void Remove();
        void AddSubMember(IMember member);
        void Rename(string newName);
        string GetNameToEdit();
        /// <summary>
        /// The CanPlace methods pair with PlaceBefore and PlaceAfter, so a caller can test a
        /// position before changing the order.
        /// </summary>
        bool CanPlaceBefore(IMember member, IMember prevSiblingMember);
        bool CanPlaceAfter(IMember member, IMember nextSiblingMember);
        void PlaceBefore(IMember member, IMember prevSiblingMember);
        void PlaceAfter(IMember member, IMember nextSiblingMember);

        IMemberProps Props
        {
            get;
        }
        string DisplayName
        {
            get;
        }
        IMember[] Members
        {
            get;
        }
        MemberTypes Type
        {
            get;
        }
        Project Project
        {
            get;
        }
        bool IsObsolete
        {
            get;
        }

        string[] Params
        {
            get;
        }

        MemberProperties BlankProps
        {
            get;
        }
        bool CanRemove { get; }
        MemberTypes AllowedToAddMemberTypes { get; }
        bool CanRename { get; }
        bool CanMove { get; }
    }

    /// <summary>
    /// Signature of CanInsertChanged, which passes the props raising it and the current insert
    /// state.
    /// </summary>
    internal delegate void DelegateCanInsertChanged(IMemberProps props, bool currentState);

    //
    // Member properties.
    // It provides an interface to make TreeNode of TreeViewReflection mediate
    // between Project and Direct Editor.
    //

    internal interface IMemberProps
    {
        void Commit();
        Control Control
        {
            get;
        }
        bool CanInsert
        {
            get;
        }

        void Insert(string text);

        event DelegateCanInsertChanged CanInsertChanged;
    }
}
