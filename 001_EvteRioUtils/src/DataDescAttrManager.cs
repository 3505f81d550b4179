namespace EvteRio.Utils
{
	/// <summary>
	/// Holds the callbacks ManagerDescAttr reports descriptions to; any of them may be null, which
	/// turns off that member kind.
	/// </summary>
	internal class DataDescAttrManager
	{
		public readonly DelegatePropDesc PropDescDelegate;
		public readonly DelegateEventDesc DelegateEventDesc;
		public readonly DelegateFieldDesc DelegateFieldDesc;
		/// <summary>
		/// Creats a object as dataholder
		/// </summary>
		/// <param name="delegatePropDesc">See mDynaProperity.PropDescDelegate</param>
		/// <param name="delegateEventDesc">See mDynaProperity.EventDescDelegate</param>
		/// <param name="delegateFieldDesc">See mDynaProperity.FieldDescfDelegate</param>
		public DataDescAttrManager(DelegatePropDesc delegatePropDesc, DelegateEventDesc delegateEventDesc, DelegateFieldDesc delegateFieldDesc)
		{
			PropDescDelegate = delegatePropDesc;
			DelegateEventDesc = delegateEventDesc;
			DelegateFieldDesc = delegateFieldDesc;
		}
	}
}
