/*
 * Produces a see tag whose cref points to either a member or a namespace chosen in a
 * ControlTagSee. At most one of fMember and fNamespace is set at a time, and IsValid is true when
 * either is set. IsValidChanged fires only when validity actually changes. A double click raises
 * ValueEntered only when the tag is valid.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace EvteRio.Utils
{
	internal class TagSee : ITag
	{
		Assembly[] fAssemblies;
		const string cName = "See";
		private const string cFormat = "<see cref=\"{0}\" />";
		private ControlTagSee fControl;
		private MemberInfo fMember;
		private string fNamespace;

		public TagSee(Assembly[] assemblies)
		{
			// The tag needs a non-empty array with no null entries. Otherwise it throws.
			if (assemblies == null)
				throw new System.ArgumentNullException();
			if (assemblies.Length == 0)
				throw new System.ArgumentException();
			foreach (Assembly assembly in assemblies)
				if (assembly == null)
					throw new System.ArgumentException();

			fAssemblies = assemblies;
		}

		public override string ToString()
		{
			// A selected member takes precedence over a namespace. With neither set, the result is
			// an empty string.
			if (fMember != null)
				return String.Format(cFormat, ManagerXmlName.Get(fMember));
			else if (fNamespace != null)
				return String.Format(cFormat, ManagerXmlName.Get(fNamespace));
			else
				return String.Empty;
		}

		private void fControl_NamespaceSelected(string @namespace)
		{
			bool result = IsValid;
			// An empty namespace string clears the selection, and choosing a namespace drops any
			// member.
			if (@namespace == String.Empty)
				fNamespace = null;
			else
				fNamespace = @namespace;
			fMember = null;
			if (result != IsValid)
				OnIsValidChanged();
		}

		private void fControl_MemberSelected(MemberInfo member)
		{
			bool result = IsValid;
			fMember = member;
			fNamespace = null;
			if (result != IsValid)
				OnIsValidChanged();
		}

		private void fControl_ItemDobleClicked()
		{
			if (IsValid && ValueEntered != null)
				ValueEntered();
		}

		private void OnIsValidChanged()
		{
			if (IsValidChanged != null)
				IsValidChanged();
		}

		#region ITag Members

		public void SetMember(IMember member)
		{
		}

		public string Name
		{
			get
			{
				return cName;
			}
		}

		public Control Control
		{
			get
			{
				// The control is created and its events are wired only once, on first access.
				if (fControl == null)
				{
					fControl = new ControlTagSee(fAssemblies);
					fControl.NamespaceSelected += new ControlTagSee.DelegateNamespaceSelected(fControl_NamespaceSelected);
					fControl.MemberSelected += new ControlTagSee.DelegateMemberSelected(fControl_MemberSelected);
					fControl.ItemDobleClicked += new MethodInvoker(fControl_ItemDobleClicked);
				}

				return fControl;
			}
		}

		public bool IsValid
		{
			get 
			{
				return ( fMember != null || fNamespace != null);
			}
		}

		public event DelegateIsValidChanged IsValidChanged;

		public event MethodInvoker ValueEntered;

		#endregion
	}
}
